/*
 * Applies the sorting layer name and order to the object's renderer every frame, so changes made
 * at runtime take effect.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour 
{
	public string sortingLayer;
	public int sortOrder;
	public Renderer myRenderer;
	
	void Start () 
	{
		// This replaces any renderer assigned in the inspector.
		myRenderer = renderer;
	}
	
	void Update () 
	{
		myRenderer.sortingLayerName = sortingLayer;
		myRenderer.sortingOrder = sortOrder;
	}
	
}
