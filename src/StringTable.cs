/*
 * Loads localized text from the Strings XML resource and caches one string per STRING_ID so later
 * lookups are plain array reads. Initialize parses the document, then resolves every enum name
 * through StringFromSource using the language active at that moment; StringById serves the cached
 * copy and can word-wrap it through Wrap. Initialize has to run before StringById, since the cache
 * array is null until then, and SetActiveLanguage afterward does not rebuild the cache.
 */
using System;
using UnityEngine;
using System.Xml;


public class StringTable
{
    public enum LANGUAGES
    {
        EN,
        DE,
        FR,
        COUNT
    }
    // string identifiers
    public enum STRING_ID
    {
        /// <summary>
        /// Enum.GetNames lists these in value order, so the name at position i is looked up as the
        /// id attribute of a string element in the XML and cached at index i; every name before
        /// COUNT needs a matching entry for the active language, and COUNT must stay last because
        /// it sizes the cache.
        /// </summary>
        TXT_MESSAGE,
        TXT_UNLOCK_DASH,
        TXT_UNLOCK_RISE,
        TXT_UNLOCK_GLIDE,
        TXT_UNLOCK_DIVE,
        TXT_UNLOCK_POWER_DASH,
        TXT_UNLOCK_SHIELD,
        TXT_FB_CAPTION,
        TXT_FB_HEADER,
        TXT_LOADING_SCREEN,
        TXT_GAME_OVER,
        TXT_CONGRATULATIONS,
        TXT_ACTIVE,
        TXT_LOCKED,
        TXT_COMPLETED,
        TXT_REWARDS,
        TXT_PURSE,
        TXT_QUEST_JUMPTREES20,
        TXT_QUEST_JUMPTREES50,
        TXT_QUEST_JUMPTREES100,
        TXT_QUEST_LOGIN,
        TXT_QUEST_FBSHARE,
        TXT_QUEST_DASHTIMES5,
        TXT_QUEST_DASHTIMES10,
        TXT_QUEST_DASH_CONSEC,
        TXT_QUEST_LIFTTIMES5,
        TXT_QUEST_LIFTTIMES10,
        TXT_QUEST_GLIDETIMES5,
        TXT_QUEST_GLIDETIMES10,
        TXT_QUEST_DIVETIMES5,
        TXT_QUEST_DIVETIMES10,
        TXT_QUEST_OUTRUNPOACHER,
        TXT_QUEST_DODGEPOACHERNET,
        TXT_QUEST_DODGEPOACHERTREE,
        TXT_QUEST_TOUCHBUSH,
        TXT_QUEST_TOUCHBUSHTIMES5,
        TXT_QUEST_FLYPASTTREES5,
        TXT_QUEST_FLYPASTTREES10,
        TXT_QUEST_DODGECOLLECTIBLE_TREES30,
        TXT_QUEST_DODGECOLLECTIBLE_TREES50,
        TXT_QUEST_REACHTREES_SPIKES10,
        TXT_QUEST_REACHTREES_SPIKES20,
        TXT_QUEST_FLYPASTTREES_SPIKES20,
        TXT_QUEST_DODGEPOACHERNET_POWDASH,
        TXT_QUEST_DODGEPOACHERTREE_POWDASH,
        TXT_QUEST_POWDASHTIMES3,
        TXT_QUEST_POWDASH_SPIKE,
        TXT_QUEST_SHIELDTIMES3,
        TXT_QUEST_POACHERCATCH_SHIELDACTIVE,
        TXT_QUEST_SHIELDDAMAGE1,
        TXT_QUEST_SHIELDDAMAGE3,
        TXT_QUEST_SIGNINACCNT,
        TXT_QUEST_SHAREONFB,
        TXT_LIST_IS_EMPTY,
        TXT_NAME_SHIELD,
        TXT_DESC_SHIELD,
        TXT_NAME_POWERDASH,
        TXT_DESC_POWERDASH,
        TXT_PURCHASED,
        TXT_UPGRADES,
        TXT_MISCELLANEOUS,
        TXT_NAME_GLIDE,
        TXT_DESC_GLIDE,
        TXT_NAME_DASH,
        TXT_DESC_DASH,
        TXT_INFO,
        TXT_UNLOCK_UPGRADE_LVL2,
        TXT_UNLOCK_UPGRADE_LVL34,
        TXT_UNLOCK_UPGRADE_LVL5,
        TXT_CONTINUE,
        TXT_QUEST_SHIELD_UPGRADE,
        TXT_QUEST_POWDASH_UPGRADE,
        TXT_QUEST_TAIL_UPGRADE,
        TXT_QUEST_FEET_UPGRADE,
        TXT_QUEST_SHIELD_EXPIRE_NODMG,
        TXT_QUEST_REVIVE_BUTTERFLY,
        TXT_QUEST_AVOID_EAGLE,
        TXT_QUEST_AVOID_EAGLE3,
        TXT_QUEST_SHIELD_DMG_BY_EAGLE,
        TXT_QUEST_POWDASH_WHILE_EAGLEFLY,
        TXT_QUEST_SHIELD_DMG_CONSEC5,
        TXT_QUEST_SHIELD_SEC7,
        TXT_QUEST_POWDASH_KILL_EAGLE,
        TXT_QUEST_SHIELD_SEC10,
        TXT_QUEST_POWDASH_KILL_EAGLE3,
        TXT_QUEST_GLIDE_SEC4,
        TXT_SHOP_DESCRIPTION_BUTTERFLY,
        TXT_SHOP_NAME_BUTTERFLY_1,
        TXT_SHOP_NAME_BUTTERFLY_2,
        TXT_SHOP_NAME_BUTTERFLY_3,
        TXT_SHOP_NAME_BUTTERFLY_4,
        TXT_SHOP_NAME_BUTTERFLY_5,
        TXT_SHOP_NAME_BUTTERFLY,
        TXT_SHOP_DESCRIPTION_COIN,
        TXT_SHOP_NAME_COIN_1,
        TXT_SHOP_NAME_COIN_2,
        TXT_ASSISTANT_TAP,
        TXT_ASSISTANT_SWIPE_RIGHT,
        TXT_ASSISTANT_D1_1,
        TXT_ASSISTANT_D1_2,
        TXT_ASSISTANT_D1_3,
        TXT_ASSISTANT_D1_4,
        TXT_ASSISTANT_D1_5,
        TXT_ASSISTANT_D1_6,
        TXT_ASSISTANT_REVIVE,
        TXT_ASSISTANT_REMIND,
        TXT_ASSISTANT_D2_1,
        TXT_ASSISTANT_D2_2,
        TXT_ASSISTANT_D2_3,
        TXT_ASSISTANT_D2_4,
        TXT_ASSISTANT_D2_5,
        TXT_ASSISTANT_D2_6,
        TXT_ASSISTANT_D2_7,
        TXT_ASSISTANT_D2_8,
        TXT_ASSISTANT_D2_9,
        TXT_ASSISTANT_D2_10,
        TXT_ASSISTANT_D3_1,
        TXT_ASSISTANT_D3_2,
        TXT_ASSISTANT_D3_3,
        TXT_ASSISTANT_D3_4,
        TXT_ASSISTANT_AIRLIFT,
        TXT_ASSISTANT_D4_1,
        TXT_ASSISTANT_D4_2,
        TXT_ASSISTANT_D4_3,
        TXT_ASSISTANT_D4_4,
        TXT_ASSISTANT_D4_5,
        TXT_ASSISTANT_D5_1,
        TXT_ASSISTANT_D5_2,
        TXT_ASSISTANT_D5_3,
        TXT_ASSISTANT_D5_4,
        TXT_ASSISTANT_D5_5,
        TXT_ASSISTANT_D6_1,
        TXT_ASSISTANT_D6_2,
        TXT_ASSISTANT_D6_3,
        TXT_ASSISTANT_D6_4,
        TXT_ASSISTANT_D7_1,
        TXT_ASSISTANT_D7_2,
        TXT_ASSISTANT_D7_3,
        TXT_ASSISTANT_D7_4,
        TXT_QUEST_BEATTHEBOSS_TIMES1,
        TXT_QUEST_BEATTHEBOSS_TIMES5,
        TXT_QUEST_BEATTHEBOSS_TIMES10,
        TXT_QUEST_DODGECOLLECTIBLE_UNTILGAMEOVER,
        TXT_QUEST_BEATTHEBOSS_IN2MINUTES,
        TXT_QUEST_BEATTHEBOSS_WITHOUTREVIVE,
        TXT_QUEST_BEATTHEBOSS_WITH5HEARTSREMAINING,
        TXT_QUEST_COMBO3,
        TXT_QUEST_COMBO6,
        TXT_QUEST_COMBO9,
        TXT_QUEST_AVOIDATTACK_RAINOFBLADES,
        TXT_QUEST_AVOIDATTACK_WHIRLPOOL,
        TXT_QUEST_AVOIDATTACK_BLACKFEATHERBLADES,
        TXT_QUEST_AVOIDATTACK_WHITEFEATHERBLADES,
        TXT_QUEST_AVOIDATTACK_CLAW,
        TXT_QUEST_SHIELD_DONOTUSEINAGAME,
        TXT_QUEST_SHIELD_USE_ONWHIRLPOOL,
        TXT_QUEST_SHIELD_USE_ONCLAW,
        TXT_QUEST_SHIELD_USE_ONWHITEFEATHERBLADES_3TIMES,
        TXT_QUEST_DASH_DURINGCLAW,
        TXT_QUEST_DAMAGEBOSS_DURINGCLAW,
        TXT_QUEST_DIVE_DURINGCLAW,
        TXT_QUEST_BOSS_LANDFIRSTBLOW,
        TXT_QUEST_RATING_2STAR,
        TXT_QUEST_RATING_3STAR,
        TXT_QUEST_DEFLECT_BLACKFEATHERBLADES,
        TXT_NAME_SPITOON,
        TXT_DESC_SPITOON,
        TXT_ASSISTANT_D8_1,
        TXT_ASSISTANT_D8_2,
        TXT_ASSISTANT_D8_3,
        TXT_ASSISTANT_D8_4,
        TXT_ASSISTANT_D8_5,
        TXT_UNLOCK_SPITOON,
        TXT_MSG_MAP_LOCKED,
        TXT_MSG_MAP_UNLOCK,
        TXT_ASSISTANT_D10_1,
        TXT_ASSISTANT_D10_2,
        TXT_ASSISTANT_D10_3,
        TXT_ASSISTANT_D10_4,
        TXT_ASSISTANT_D10_5,
        TXT_ASSISTANT_D10_6,
        TXT_QUEST_DAMAGEBOSS_USINGBLACKFEATHERBLADE,
        TXT_QUEST_DAMAGEBOSS_WITHSPITOON,
        TXT_QUEST_SHIELD_SEC5,
        TXT_FREE,
        TXT_MSG_EARNED,
        TXT_COINS,
        TXT_GEMS,
        TXT_MSG_BETA_REWARDS,
        TXT_MSG_TARGET_SCORE,
        TXT_MSG_NEXT_CHALLENGE,
        COUNT
    }
    
    private static TextAsset xmlData;
    private static XmlDocument xmlDoc;
    /// <summary>
    /// Language code inserted into the lang attribute filter of every XML lookup.
    /// </summary>
    private static string activeLanguage;	
	private static bool initialized = false;
	private static System.Collections.IEnumerator enu;
    /// <summary>
    /// Filled by Initialize and indexed by (int)STRING_ID; holds empty strings when the resource
    /// could not be loaded.
    /// </summary>
    private static string[] stringCollection;
    private static int count;
        
    public static void Initialize()
    {
        // Only a successful load sets initialized, so while the resource is missing each call
        // retries the load and refills the cache.
        if (initialized) return;
        
        xmlData = (TextAsset)Resources.Load("Strings");
        // When the resource is absent, initialized stays false and StringFromSource returns empty
        // text, so every cached entry becomes an empty string instead of throwing.
        if (xmlData != null)
        {
            xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlData.text);
            initialized = true;    
            enu = xmlDoc.DocumentElement.GetEnumerator();
        }
        activeLanguage = "en"; // default is English
        
        // copy the strings collection for easy access
        count = (int)STRING_ID.COUNT;
        stringCollection = new string[count];
        String[] arrStr = Enum.GetNames(typeof(STRING_ID));
        
        // Every XML lookup happens here once; a name with no matching node makes StringFromSource
        // throw, which stops this loop partway with initialized already true, so later calls
        // return early.
        for(int i = 0; i < count; i++)
        {
            stringCollection[i] = StringFromSource( arrStr[i] );
        }
    }
    
    public static void SetActiveLanguage(LANGUAGES lang)
    {
        // Ignored before a successful Initialize. Every branch assigns en, and since StringById
        // reads the cache built in Initialize, a change here would only reach direct
        // StringFromSource calls.
        if (!initialized) return;
        switch (lang)
        {
            case LANGUAGES.DE:
                activeLanguage = "en";
                break;
            case LANGUAGES.FR:
                activeLanguage = "en";
                break;
            default:
                activeLanguage = "en";
                break;
        }
    }
    
    /// <summary>
    /// Returns empty for ids at or beyond COUNT; a charsPerLine of zero or less returns the cached
    /// text unwrapped.
    /// </summary>
    public static string StringById(STRING_ID id, int charsPerLine = 0)
    {
        if ((int)id >= (int)STRING_ID.COUNT) return string.Empty;
        string txt = stringCollection[(int)id];
        // This one entry gets a fixed suffix appended on every call, after the cache read and
        // before wrapping.
        if (id == STRING_ID.TXT_QUEST_SIGNINACCNT)
            txt += " Google Play";
         // if maximum length per line is greater than zero
        if (charsPerLine > 0 && txt.Length > 0)
        {
            return Wrap(txt, charsPerLine);
        }
        return txt;
    }
    
    public static string StringFromSource(string id)
    {
		if (!initialized) return string.Empty;
		
        // Logs every id looked up, so Initialize writes one log line per STRING_ID member.
        Debug.Log(id);
        return xmlDoc.SelectSingleNode("localized/string[@id='" + id + "']/text[@lang='" + activeLanguage +"']").InnerText;
    }
    /// <summary>
    /// Greedy wrap: splits on single spaces and starts a new line whenever the current line plus
    /// the next word and a space would exceed charsPerLine. With 10 and "the quick brown fox": the
    /// (0+3+1=4) and quick (4+5+1=10) fit, brown gives 10+5+1=16 and opens a new line, fox gives
    /// 6+3+1=10 and fits, producing "the quick ", newline, "brown fox ".
    /// </summary>
    public static string Wrap(string str, int charsPerLine)
    {
        string txt = str;
        // if maximum length per line is greater than zero
        if (charsPerLine > 0 && txt.Length > 0)
        {
            string[] words = txt.Split(' ');
            string currLine = string.Empty;
            txt = string.Empty;
            for (int i = 0; i < words.Length; ++i)
            {
                // The +1 counts the space appended after each word, so every output line ends in a
                // space, the last one included.
                if ((currLine.Length + words[i].Length + 1) <= charsPerLine)
                {
                    txt += (words[i] + " ");
                    currLine += (words[i] + " ");
                }
                else
                {
                    // A word longer than charsPerLine still goes on its own line unbroken; if it
                    // is the first word, the result begins with a newline because the empty
                    // current line fails the test too.
                    txt += (Environment.NewLine + words[i] + " ");
                    currLine = words[i] + " ";
                }
            }
        }
        return txt;
    }    
}
