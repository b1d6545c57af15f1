/*
 * Maps each boss-fight quest ID to a game flag or counter, read only when the game is unpaused and
 * the level has been reached. Quests about acting during attacks (dash, dive, damage, deflect,
 * shield use) are checked in NORMAL state, while avoid-attack quests are checked only in
 * ESCAPE_SPECIAL. Flag quests copy the flag into status and can turn false again; counter quests
 * latch to true once the threshold is met.
 */
using UnityEngine;

public class QuestRazorWingsSkill : Quest
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The outer test admits both states so the inner branches can split them; in any other
        // state status is left untouched.
        if (GameManager.myState == GameManager.State.NORMAL || GameManager.myState == GameManager.State.ESCAPE_SPECIAL)
        {
            if (!GameManager.Paused)
            {
                if (GameManager.Level >= requiredLevel)
                {
                    if(GameManager.myState == GameManager.State.NORMAL)
                    {
                        // Quest IDs not listed in the branch for the current state leave status
                        // unchanged.
                        if (QuestID == QuestManager.QUEST_ID.DASH_DURINGCLAW)
                        {
                            status = GameManager.questIsDashDuringClaw;
                        }
                        else if (QuestID == QuestManager.QUEST_ID.DAMAGEBOSS_USINGBLACKFEATHERBLADE)
                        {
                            status = GameManager.questIsDamageBossWithBlackFeatherblade;
                        }
                        else if (QuestID == QuestManager.QUEST_ID.DAMAGEBOSS_DURINGCLAW)
                        {
                            status = GameManager.questIsDamageBossDuringClaw;
                        }
                        else if (QuestID == QuestManager.QUEST_ID.DIVE_DURINGCLAW)
                        {
                            status = GameManager.questIsDiveDuringClaw;
                        }
                        else if (QuestID == QuestManager.QUEST_ID.DEFLECT_BLACKFEATHERBLADES)
                        {
                            // Needs at least 5 deflections. Once true it stays true, even if the
                            // counter later drops.
                            if (GameManager.questCounterDeflectBlackFeatherblades >= 5)
                            {
                                status = true;
                            }
                        }
                        else if (QuestID == QuestManager.QUEST_ID.SHIELD_USE_ONWHIRLPOOL)
                        {
                            status = GameManager.questIsShieldUsedOnWhirlpool;
                        }
                        else if (QuestID == QuestManager.QUEST_ID.SHIELD_USE_ONCLAW)
                        {
                            status = GameManager.questIsShieldUsedOnClaw;
                        }
                        else if (QuestID == QuestManager.QUEST_ID.SHIELD_USE_ONWHITEFEATHERBLADES_3TIMES)
                        {
                            // Needs three or more shield uses on white feather blades, and latches
                            // like the deflect test.
                            if (GameManager.questCounterShieldUsedOnWhiteFeatherblades >= 3)
                            {
                                status = true;
                            }
                        }
                    }
                    else if(GameManager.myState == GameManager.State.ESCAPE_SPECIAL)
                    {
                        // Each avoid quest counts only after the boss has actually performed that
                        // attack. Until then status is not touched, so never facing the attack
                        // cannot complete the quest.
                        if (QuestID == QuestManager.QUEST_ID.AVOIDATTACK_CLAW)
                        {
                            if (GameManager.questIsBossPerformedClaw == true)
                            {
                                // After the attack has been performed, status follows the avoid
                                // flag, so it turns false if the flag clears while still in
                                // ESCAPE_SPECIAL.
                                status = GameManager.questIsAvoidClaw;
                            }
                        }
                        else if (QuestID == QuestManager.QUEST_ID.AVOIDATTACK_RAINOFBLADES)
                        {
                            if (GameManager.questIsBossPerformedRainOfBlades == true)
                            {
                                status = GameManager.questIsAvoidRainOfBlades;
                            }
                        }
                        else if (QuestID == QuestManager.QUEST_ID.AVOIDATTACK_WHIRLPOOL)
                        {
                            if (GameManager.questIsBossPerformedWhirlpool == true)
                            {
                                status = GameManager.questIsAvoidWhirlpool;
                            }
                        }
                        else if (QuestID == QuestManager.QUEST_ID.AVOIDATTACK_BLACKFEATHERBLADES)
                        {
                            if (GameManager.questIsBossPerformedBlackFeatherblades == true)
                            {
                                status = GameManager.questIsAvoidBlackFeatherblades;
                            }
                        }
                        else if (QuestID == QuestManager.QUEST_ID.AVOIDATTACK_WHITEFEATHERBLADES)
                        {
                            if (GameManager.questIsBossPerformedWhiteFeatherblades == true)
                            {
                                status = GameManager.questIsAvoidWhiteFeatherblades;
                            }
                        }
                    }
                }
            }
        }
    }
}
