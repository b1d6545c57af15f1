/*
 * Completes the share quest when a stored share flag equals 1, and the sign-in quest when the
 * social platform reports online. Both latch to true.
 */
using UnityEngine;

public class QuestSocial : Quest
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
                if (QuestID == QuestManager.QUEST_ID.SHAREONFB)
                {
                    if (PlayerPrefs.GetInt(GameConstants.FB_SHARE, 0) == 1)
                    {
                        // status only updated on share success
                        status = true;
                        // The flag is reset to 0 at once, so one share success completes the quest
                        // once and is not read again on the next frame.
                        PlayerPrefs.SetInt(GameConstants.FB_SHARE, 0);
                    }
                }
                else if (QuestID == QuestManager.QUEST_ID.SIGNINACCT)
                {
                    if (SocialPlatform.IsOnline)
                    {
                        status = true;
                    }


                }
            }
        }
    }
}
