using UnityEngine;

/// <summary>
/// Completes once the glide time reaches minimumTime, in the units of glideTime.
/// </summary>
public class QuestGlideTime : Quest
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
                if(PlayerCharacter.glideTime >= minimumTime)
                        status = true;
            }
        }
    }
}
