/*
 * Holds the scene references for one map page: comic and map-select buttons, plus stats panels and
 * text for a level and a boss. It has no behaviour of its own.
 */
using UnityEngine;

public class UIMapPage : MonoBehaviour {

	public Button buttonComicLevel;
	public Button buttonComicBoss;

	public ButtonMapSelect buttonLevel;
	public ButtonMapSelect buttonBoss;

	public GameObject levelStats;
	public GameObject bossStats;

	public TextMesh levelHighscore;
	public TextMesh levelQuest;

	public TextMesh bossHighscore;
	public TextMesh bossQuest;

}
