using UnityEngine;

/// <summary>
/// Copies the flag each frame, so status can drop back to false before it is read.
/// </summary>
public class QuestPowDashWhileEagle : Quest
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.myState == GameManager.State.NORMAL)
        {
            if (!GameManager.Paused)
            {
                status = ObstacleRunAcrossScreen.questpowDashWhileEagle;
            }
        }
    }
}
