/*
 * Each unpaused normal frame, copies one static flag into status, chosen by the Type set on the
 * instance: a net dodge, a tree dodge or a spike dash. Status follows the flag, so unlike the
 * count quests it can turn false again.
 */
using UnityEngine;
using System;

public class QuestDodgeOnPowDash : Quest
{
    public enum dodgeType
    {
        DODGE_NET,
        DODGE_POACHERTREE,
        DODGE_SPIKE
    }

    public dodgeType Type;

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
                if (Type == dodgeType.DODGE_NET)
                {
                    status = Poacher.QuestPowDashAvoid;
                }
                else if (Type == dodgeType.DODGE_POACHERTREE)
                {
                    status = Poacher2.QuestPowDashAvoid;
                }
                else if (Type == dodgeType.DODGE_SPIKE)
                {
                    status = PlayerCharacter.PowDashOnSpike;
                }
                else
                {
                    // A Type value outside the three members clears status.
                    status = false;
                }
            }
        }
    }
}
