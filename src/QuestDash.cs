using UnityEngine;

/// <summary>
/// Its status is never set, so this quest completes only from saved progress.
/// </summary>
public class QuestDash : Quest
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
                if (GameManager.Level >= requiredLevel)
                {

                }
            }

        }
    }
}
