/*
 * Completes when a shield damage count exceeds reqNoUse, with consecutive choosing the consecutive
 * counter over the running total.
 */
using UnityEngine;

public class QuestPowShieldDamage : Quest
{
    public int reqNoUse;
    public bool consecutive = false;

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
                if (consecutive)
                {
                    // The test is strictly greater than, so reqNoUse 3 needs a count of 4.
                    if (PlayerCharacter.shieldDmgConsec > reqNoUse)
                        status = true;
                }
                else
                {
                    if (PlayerCharacter.PowShieldDamageCount > reqNoUse)
                        status = true;
                }
            }
        }
    }
}
