/*
 * Moves the object to viewport point (x, y) of the main camera once, in Start. It multiplies the
 * original x and y scale by scale only when the camera aspect, rounded to two decimals, is 1.33,
 * 1.25 or 1.5.
 */
using UnityEngine;
using System;

public class SnapToScreenEdges : MonoBehaviour 
{
	public float x;
	public float y;

	private Vector3 origScale;

	public float scale = 1f;

	private Vector3 pos;

	void Awake () 
	{
	}

	void Start () 
	{
		this.origScale = transform.localScale;

		var camera = Camera.main;
		
		// x and y are viewport fractions, running from 0 to 1 from the bottom-left corner.
		pos = camera.ViewportToWorldPoint(new Vector3(x,y));
		transform.position = pos;


		// Rounding lets a 4:3 aspect of 1.3333 match 1.33. In the scaled branch, z scale is set to
		// 1 rather than kept.
		float aspect = (float) Math.Round(camera.aspect, 2);

		if((aspect == 1.33f || aspect == 1.25f || aspect == 1.50f)
		   && this.scale != 1f)
		{
			transform.localScale = new Vector3(this.origScale.x * scale, this.origScale.y * scale, 1f);
		}
		else
		{
			transform.localScale = this.origScale;
		}
	}
	
	void Update () 
	{

	}

	void FixedUpdate () 
	{
	}
}
