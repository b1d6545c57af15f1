/*
 * Title screen: Start resets the pause flag and the shared game timer, and each frame adds the
 * frame time to that timer. Pressing play loads "mapselect". Once two seconds have passed, the
 * poacher appears whenever it reports itself available. Escape quits the application.
 */
using UnityEngine;

public class MainScreen : MonoBehaviour {
    public Button buttonPlay;
    public Poacher poacher;
    float timer;

    void Start() {
        timer = 0.0f;
        GameManager.Paused = false;
        GameManager.GameTimer = 0.0f;
    }

    void Update() {
        GameManager.GameTimer += Time.deltaTime;
        if (buttonPlay.GetStatus()) {
            Application.LoadLevel("mapselect");
        }
        if (GameManager.GameTimer >= 2.0f) {
            if (poacher.IsAvailable) {
                poacher.Appear();
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }
}
