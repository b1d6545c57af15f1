/*
 * Scrolls a fixed set of objects left and recycles them to a spawn marker once they pass a vanish
 * marker. The scroll speed is the game's scroll speed times a modifier, unless scrollSelf is set.
 */
using UnityEngine;

public class ParallaxManager : MonoBehaviour {
	public bool scrollSelf;
	public GameObject spawnMarker;
	public GameObject vanishMarker;
	public float scrollSpeedModifier;
	public GameObject[] objectsList;

	int listIndex = 0;
	float timerStart;
	float timerInterval;
	float scrollSpeed;

	public bool StartScroll {
		set;
		get;

	}

	/// <summary>
	/// Objects are reused in list order: each call moves objectsList[listIndex] and then advances
	/// the index, wrapping to 0 after the last item.
	/// </summary>
	public void SpawnObject(Vector3 spawnPos) {
		if (objectsList == null) {
			return;
		}

		GameObject spawnedObject = objectsList[listIndex];
		spawnedObject.transform.position = spawnPos;

		if (listIndex < objectsList.Length - 1) {
			listIndex++;
		} else {
			listIndex = 0;
		}
	}

	void Start () {
		listIndex = 0;
	}

	/// <summary>
	/// Returns its input unchanged, so movement is not snapped to pixels.
	/// </summary>
	float RoundToNearestPixel(float unityUnits, Camera viewingCamera)
	{
		return unityUnits;
	}

	void Update () {
		if (objectsList.Length <= 0) {
			return;
		}
		if (GameManager.Paused) {
			return;
		}

		if (!scrollSelf) {
			scrollSpeed = GameManager.ScrollSpeed * scrollSpeedModifier;
		}

		if (scrollSpeed > 0.0f) {
			foreach (GameObject onescene in objectsList) {
				onescene.transform.Translate(Vector3.left * RoundToNearestPixel((Time.deltaTime * scrollSpeed), Camera.main));

				// Any object at or past the marker triggers SpawnObject, which moves the next
				// object in rotation, not necessarily this one.
				if (onescene.transform.position.x <= vanishMarker.transform.position.x) {
					SpawnObject(spawnMarker.transform.position);
				}
			}
		}

	}
}
