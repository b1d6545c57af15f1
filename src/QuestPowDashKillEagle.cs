using UnityEngine;

/// <summary>
/// Needs the kill count to equal requiredEagle exactly; passing it between reads means no
/// completion.
/// </summary>
public class QuestPowDashKillEagle : Quest
{
    public int requiredEagle;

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
                if (PlayerCharacter.questpowDashKillEagle == requiredEagle)
                {
                    status = true;
                }
            }
        }
    }
}
