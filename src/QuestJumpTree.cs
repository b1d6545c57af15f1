using UnityEngine;

/// <summary>
/// Completes once the jump count reaches requiredTree.
/// </summary>
public class QuestJumpTree : Quest
{
    public int requiredTree;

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
                if (PlayerCharacter.JumpCount >= requiredTree)
                    status = true;
            }
        }
    }
}
