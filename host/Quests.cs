using UnityEngine;
using ID = QuestManager.QUEST_ID;
using TXT = StringTable.STRING_ID;

/// <summary>The level map's quests: one of each kind its play can reach, each unlocked at the level
/// that first makes it reachable, all with the same reward. They start inactive, as in the scene file;
/// QuestManager wakes the unlocked, unfinished ones. Their order is their slot in the saved quest string.</summary>
public static partial class Scenes
{
    static T Quest<T>(GameObject parent, ID id, TXT text, int level = 1) where T : Quest
    {
        GameObject go = Obj(id.ToString(), parent);
        go.SetActive(false);
        T q = Add<T>(go);
        q.QuestID = id;
        q.missionDesc = text;
        q.requiredLevel = level;
        q.rewardExp = 10;
        q.rewardCoins = 10;
        q.rewardGems = 1;
        return q;
    }

    static void Quests(GameObject quests)
    {
        Quest<QuestJumpTree>(quests, ID.JUMPTREES20, TXT.TXT_QUEST_JUMPTREES20).requiredTree = 20;
        Quest<QuestSocial>(quests, ID.SHAREONFB, TXT.TXT_QUEST_SHAREONFB);
        Quest<QuestOutrunPoacher>(quests, ID.OUTRUNPOACHER, TXT.TXT_QUEST_OUTRUNPOACHER);
        Quest<QuestDodgePoacher>(quests, ID.DODGEPOACHERNET, TXT.TXT_QUEST_DODGEPOACHERNET);
        Quest<QuestTouchBush>(quests, ID.TOUCHBUSH, TXT.TXT_QUEST_TOUCHBUSH).requiredTouch = 1;
        Quest<QuestAbilityTrain>(quests, ID.GLIDETIMES5, TXT.TXT_QUEST_GLIDETIMES5, 2).reqNoUse = 5; // its level picks the glide
        Quest<QuestFlyPastTrees>(quests, ID.FLYPASTTREES5, TXT.TXT_QUEST_FLYPASTTREES5, 7).requiredTree = 5; // a power dash's flight
        Quest<QuestNoCollectible>(quests, ID.NOBUGS30, TXT.TXT_QUEST_DODGECOLLECTIBLE_TREES30).requiredTree = 30;
        Quest<QuestReachTreeSpikes>(quests, ID.TREESPIKE10, TXT.TXT_QUEST_REACHTREES_SPIKES10, 5).requiredTree = 10;
        Quest<QuestDodgeOnPowDash>(quests, ID.DODGEPOACHERNETPOWDASH, TXT.TXT_QUEST_DODGEPOACHERNET_POWDASH, 7).Type = QuestDodgeOnPowDash.dodgeType.DODGE_NET;
        Quest<QuestPowerUpTrain>(quests, ID.POWSHIELDTIMES3, TXT.TXT_QUEST_SHIELDTIMES3, 6).reqNoUse = 3;
        Quest<QuestPowShieldCatch>(quests, ID.POACHER2CATCHWITHSHIELD, TXT.TXT_QUEST_POACHERCATCH_SHIELDACTIVE, 6);
        Quest<QuestPowShieldDamage>(quests, ID.SHIELDDAMAGETIMES1, TXT.TXT_QUEST_SHIELDDAMAGE1, 6).reqNoUse = 0; // more hits than this
        Quest<QuestReviveButterfly>(quests, ID.REVIVE, TXT.TXT_QUEST_REVIVE_BUTTERFLY);
        Quest<QuestAvoidEagle>(quests, ID.DODGEEAGLE, TXT.TXT_QUEST_AVOID_EAGLE).requiredEagle = 1;
        Quest<QuestShieldUpgrade>(quests, ID.POWSHIELDUPGRADE, TXT.TXT_QUEST_SHIELD_UPGRADE, 10); // a skill's second level
        Quest<QuestPowDashUpgrade>(quests, ID.POWEDASHUPGRADE, TXT.TXT_QUEST_POWDASH_UPGRADE, 10);
        Quest<QuestTailUpgrade>(quests, ID.TAILUPGRADE, TXT.TXT_QUEST_TAIL_UPGRADE, 10);
        Quest<QuestFeetUpgrade>(quests, ID.FEETUPGRADE, TXT.TXT_QUEST_FEET_UPGRADE, 10);
        Quest<QuestShieldExpireNoDmg>(quests, ID.EXPIRESHIELDNODMG, TXT.TXT_QUEST_SHIELD_EXPIRE_NODMG, 6);
        Quest<QuestShieldDmgEagle>(quests, ID.SHIELDEAGLE, TXT.TXT_QUEST_SHIELD_DMG_BY_EAGLE, 6);
        Quest<QuestPowDashWhileEagle>(quests, ID.POWDASHWHILEEAGLEFLY, TXT.TXT_QUEST_POWDASH_WHILE_EAGLEFLY, 7);
        Quest<QuestPowDashKillEagle>(quests, ID.POWDASHKILLEAGLE, TXT.TXT_QUEST_POWDASH_KILL_EAGLE, 7).requiredEagle = 1;
        Quest<QuestGlideTime>(quests, ID.GLIDESEC4, TXT.TXT_QUEST_GLIDE_SEC4, 12).minimumTime = 4; // the tail's third level glides 4 s
        Quest<QuestShield>(quests, ID.SHIELD_DONOTUSE_INAGAME, TXT.TXT_QUEST_SHIELD_DONOTUSEINAGAME, 6); // judged as the bird escapes
        Quest<QuestRating>(quests, ID.RATING_2STAR, TXT.TXT_QUEST_RATING_2STAR);
        Quest<QuestShieldUpTime>(quests, ID.SHIELDUPSEC5, TXT.TXT_QUEST_SHIELD_SEC5, 6).minimumTime = 5;
    }

    /// <summary>The boss map's quests, judged from the eagle's fight.</summary>
    static void BossQuests(GameObject quests, Boss boss, PlayerCharacter pc)
    {
        QuestBeatTheBoss beat = Quest<QuestBeatTheBoss>(quests, ID.BEATTHEBOSS, TXT.TXT_QUEST_BEATTHEBOSS_TIMES1, 5);
        beat.boss = boss; beat.player = pc; beat.numOfKills = 1;
        QuestBeatTheBoss quick = Quest<QuestBeatTheBoss>(quests, ID.BEATTHEBOSS_IN2MINS, TXT.TXT_QUEST_BEATTHEBOSS_IN2MINUTES, 5);
        quick.boss = boss; quick.player = pc; quick.requiredTimeToKill = 120;
        QuestCombo combo = Quest<QuestCombo>(quests, ID.COMBO3, TXT.TXT_QUEST_COMBO3, 5);
        combo.boss = boss; combo.numOfCombos = 3;
        Quest<QuestRazorWingsSkill>(quests, ID.AVOIDATTACK_CLAW, TXT.TXT_QUEST_AVOIDATTACK_CLAW, 5);
    }
}
