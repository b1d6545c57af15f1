/*
 * Once the level is reached, reads a stored rating value from PlayerPrefs in each unpaused normal
 * frame and completes the 2-star or 3-star quest only on an exact match.
 */
using UnityEngine;

public class QuestRating : Quest
{
    public Boss boss;
    public PlayerCharacter player;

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
                    // A missing key reads as 0, which matches neither quest. A stored 3 completes
                    // only the 3-star quest, not the 2-star one.
                    int questRatingCond = PlayerPrefs.GetInt(GameConstants.QUEST_RATING, 0);

                    if (QuestID == QuestManager.QUEST_ID.RATING_2STAR)
                    {
                        if (questRatingCond == 2)
                        {
                            status = true;
                        }
                    }
                    else if (QuestID == QuestManager.QUEST_ID.RATING_3STAR)
                    {
                        if (questRatingCond == 3)
                        {
                            status = true;
                        }
                    }
                }
            }
        }
    }
}
