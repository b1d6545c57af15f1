using UnityEngine;

/// <summary>
/// Completes when an ability use count reaches reqNoUse. The ability is picked by requiredLevel, so
/// that field also acts as the unlock level.
/// </summary>
public class QuestAbilityTrain : Quest
{
    public int reqNoUse;
    public bool consecutive = false;

    private int AbilityCount;

    // Use this for initialization
    void Start()
    {
        AbilityCount = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if (GameManager.myState == GameManager.State.NORMAL && !GameManager.Paused)
        {
            // A requiredLevel outside 2 to 5 leaves AbilityCount at 0, so the quest completes only
            // if reqNoUse is 0 or less.
            switch (requiredLevel)
            {
                case 4: //Dashers luck -Quest Penguin
                    // consecutive reads the streak count instead of the run total.
                    if (consecutive)
                    {
                        AbilityCount = PlayerCharacter.DashConsecCount;
                    }
                    else
                    {
                        AbilityCount = PlayerCharacter.DashCount;
                    }
                    break;
                case 3: //Scenic view -Quest Panda
                    AbilityCount = PlayerCharacter.LiftCount;
                    break;
                case 2: //Air walk -Quest Ostrich
                    AbilityCount = PlayerCharacter.GlideCount;
                    break;
                case 5: //Dive in -Quest Eagle
                    AbilityCount = PlayerCharacter.DiveCount;
                    break;
                default:
                    break;
            }

            if (AbilityCount >= reqNoUse)
                status = true;
        }
    }
}
