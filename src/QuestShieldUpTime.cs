using UnityEngine;

/// <summary>
/// Zero is skipped, so minimumTime 0 still needs some shield time.
/// </summary>
public class QuestShieldUpTime : Quest
{
    public int minimumTime;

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
                if (PlayerCharacter.shieldUpTime != 0)
                    if (PlayerCharacter.shieldUpTime >= minimumTime)
                        status = true;
            }

        }
    }
}
