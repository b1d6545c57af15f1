/*
 * Main-menu panel: each frame it turns the first pressed button into a pending Message, and the
 * owner collects it through GetMessage. The panel's animator moves between a full and a partial
 * layout. Partial, Hide and Show turn the animator on, and Update turns it off again once it
 * settles in a full or partial state. Start also initializes the string, shop-item and skill
 * tables.
 */
using UnityEngine;

public class MenuMain : MonoBehaviour {
    public enum Message {
        NONE,
        UPGRADE,
        SHOP,
        QUEST,
        LEADERBOARD,
        ABOUT,
        OPTIONS,
        HELP,
        CLOSE,
        QUIT
    }

    public Button buttonUpgrade;
    public Button buttonShop;
    public Button buttonQuest;
    public Button buttonHelp;
    public Button buttonOptions;
    public Button buttonAbout;
    public Button buttonLeaderboard;
    public Button buttonQuit;
    public Button buttonPlay;
    private Message Value;
    private Animator myAnim;
    private bool checkVisibility;

    /// <summary>
    /// Returns true only when the pending message matches, and then resets it to NONE, so each
    /// message is collected once. A call that does not match leaves the message pending.
    /// </summary>
    public bool GetMessage(Message compare) {
        if (compare == Value) {
            Value = Message.NONE;
            return true;
        }
        return false;
    }

    void Start() {
        myAnim = GetComponent<Animator>();
        buttonQuit.SetActive(false);
        // The animator stays off until Partial, Hide or Show turns it on.
        myAnim.enabled = false;
        StringTable.Initialize();
        ShopItemTable.Initialize();
        SkillTable.Initialize();
    }

    public void Partial() {
        myAnim.enabled = true;
        myAnim.SetTrigger(GameConstants.ANIM_STRING_GO_PARTIAL);
        buttonHelp.SetActive(true);
        buttonQuit.SetActive(false);
    }

    public void Hide() {
        myAnim.enabled = true;
        myAnim.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_DISAPPEAR);
    }

    public void Show() {
        myAnim.enabled = true;
        myAnim.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_APPEAR);
        buttonHelp.SetActive(false);
        buttonQuit.SetActive(true);
    }

    public void LockAllButtons() {
        buttonUpgrade.Lock(false, false);
        buttonShop.Lock(false, false);
        buttonQuest.Lock(false, false);
        buttonHelp.Lock(false, false);
        buttonOptions.Lock(false, false);
        buttonAbout.Lock(false, false);
        buttonLeaderboard.Lock(false, false);
        buttonQuit.Lock(false, false);
        buttonPlay.Lock(false, false);
    }

    public void UnlockAllButtons() {
        buttonUpgrade.Unlock();
        buttonShop.Unlock();
        buttonQuest.Unlock();
        buttonHelp.Unlock();
        buttonOptions.Unlock();
        buttonAbout.Unlock();
        buttonLeaderboard.Unlock();
        buttonQuit.Unlock();
        buttonPlay.Unlock();
    }

    void Update() {
        AnimatorStateInfo animatorInfo = myAnim.GetCurrentAnimatorStateInfo(0);

        // Only the first pressed button counts each frame. Help acts only while the panel is
        // tagged partial, and Play only while it is tagged full; at other times those presses are
        // ignored.
        if (buttonUpgrade.GetStatus()) {
            Value = Message.UPGRADE;
        } else if (buttonShop.GetStatus()) {
            Value = Message.SHOP;
        } else if (buttonQuest.GetStatus()) {
            Value = Message.QUEST;
        } else if (buttonHelp.GetStatus()) {
            if (animatorInfo.IsTag(GameConstants.ANIM_STRING_PARTIAL)) {
                Show();
                Value = Message.HELP;
            }
        } else if (buttonPlay.GetStatus()) {
            if (animatorInfo.IsTag(GameConstants.ANIM_STRING_FULL)) {
                Partial();
                Value = Message.CLOSE;
            }
        } else if (buttonOptions.GetStatus()) {
            Value = Message.OPTIONS;
        } else if (buttonAbout.GetStatus()) {
            Value = Message.ABOUT;
        } else if (buttonLeaderboard.GetStatus()) {
            Value = Message.LEADERBOARD;
        } else if (buttonQuit.GetStatus()) {
            Value = Message.QUIT;
        }

        // Once an appear or disappear animation is playing, the panel watches for the animator to
        // reach a partial or full state, then turns the animator off again, so it runs only during
        // transitions.
        if (animatorInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_DISAPPEAR) || animatorInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_APPEAR)) {
            checkVisibility = true;
        }
        if (checkVisibility) {
            if (animatorInfo.IsTag(GameConstants.ANIM_STRING_PARTIAL) || animatorInfo.IsTag(GameConstants.ANIM_STRING_FULL)) {
                checkVisibility = false;
                myAnim.enabled = false;
            }
        }
    }
}
