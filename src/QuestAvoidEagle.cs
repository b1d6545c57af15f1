using UnityEngine;

/// <summary>
/// Completes only while the avoided-eagle count equals requiredEagle exactly.
/// </summary>
public class QuestAvoidEagle : Quest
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
                // Equality is checked rather than >=, so status drops back to false once the count
                // goes past the target before the manager reads it.
                status = requiredEagle == ObstacleRunAcrossScreen.countAvoidedEagle;
            }
        }
    }
}
