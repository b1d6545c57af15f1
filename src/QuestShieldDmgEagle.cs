using UnityEngine;

/// <summary>
/// Copies the shield-eagle flag each frame.
/// </summary>
public class QuestShieldDmgEagle : Quest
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
                status = PlayerCharacter.shielddamageEagle;
            }
        }
    }
}
