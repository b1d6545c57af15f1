using UnityEngine;

/// <summary>
/// Completes once the saved tail upgrade level is above 1.
/// </summary>
public class QuestTailUpgrade : Quest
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
                if (GameManager.myGameSaveData.GetTailUpgradeLvl() > 1)
                    status = true;
            }
        }
    }
}
