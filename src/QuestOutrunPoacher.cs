using UnityEngine;

/// <summary>
/// Copies the outrun flag each frame, so status follows it while play is normal.
/// </summary>
public class QuestOutrunPoacher : Quest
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
                status = Poacher.QuestOutrun;
            }
        }
    }
}
