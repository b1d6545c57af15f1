using UnityEngine;

/// <summary>
/// Latches true once the shield expires unused.
/// </summary>
public class QuestShieldExpireNoDmg : Quest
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
                if(PlayerCharacter.shieldPowerNotUsed == true)
                status = true;
            }

        }
    }
}
