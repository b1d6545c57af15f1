/*
 * Completes once the player's fly-past tree count reaches requiredTree, with withSpikes choosing
 * which of two static counters is read.
 */
using UnityEngine;

public class QuestFlyPastTrees : Quest
{
    public int requiredTree;
    public bool withSpikes;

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
                int flyPastTreeCount = 0;

                if (withSpikes)
                {
                    flyPastTreeCount = PlayerCharacter.FlyPastTreeSpikeCount;
                }
                else
                {
                    flyPastTreeCount = PlayerCharacter.FlyPastTreeCount;
                }

                // Reaching the count latches status to true; a later drop in the counter does not
                // clear it.
                if (flyPastTreeCount >= requiredTree)
                    status = true;
            }

        }
    }
}
