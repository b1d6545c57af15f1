using UnityEngine;

public class FitToScreen : MonoBehaviour {

	private SpriteRenderer sr;

	private void Start() {
		// Get a sprite renderer.
		sr = GetComponent<SpriteRenderer>();
	}

	private void Update() {
		if(sr == null) return;

		// Restore the object's scale.
		transform.localScale = new Vector3(1, 1, 1);

		// Calc world-space sprite size.
		var width  = sr.sprite.bounds.size.x;
		var height = sr.sprite.bounds.size.y;

		// Calc world-space screen size.
		var worldScreenHeight = Camera.main.orthographicSize * 2f;
		// For orthographic size 5 on 1920x1080: height 10, width 10/1080*1920 ≈ 17.78 units.
		var worldScreenWidth  = worldScreenHeight / Screen.height * Screen.width;

		// Calc game object's local scale.
		transform.localScale = new Vector3(
			worldScreenWidth  / width * 1.25f,
			worldScreenHeight / height * 1.25f);
	}
}
