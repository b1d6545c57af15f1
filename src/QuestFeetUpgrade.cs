using UnityEngine;

/// <summary>
/// Completes once the saved feet upgrade level is above the starting level 1.
/// </summary>
public class QuestFeetUpgrade : Quest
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
                if(GameManager.myGameSaveData.GetFeetUpgradeLvl() > 1)
                    status = true;
            }

        }
    }
}
