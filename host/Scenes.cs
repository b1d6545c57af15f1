/*
 * Builds each scene in code from its index in Names: Build picks a builder, and MainMenu,
 * MapSelect, Comics and Boot each start with Camera, then create GameObjects through the small
 * helpers below and wire them into the public fields of the scene's scripts. Windows the scripts
 * instantiate are made through Prefab, which parents them under one inactive holder kept in a
 * static field across scenes. Camera picks its music by Application.loadedLevel, so a scene must
 * be built only once that index names it.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes the game loads, built as the engine would load them from the scene files, which are not
/// in the repo: each with the objects and links its scripts use, and no more.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// A scene's position here is its index for Build and Application.loadedLevel: Map01 to Map04
    /// are 4 to 7, so the level maps Map01 and Map03 are 4 and 6 and the boss maps Map02 and Map04
    /// are 5 and 7.
    /// </summary>
    public static readonly string[] Names = { "boot", "mainmenu", "mapselect", "comics", "Map01", "Map02", "Map03", "Map04" };
    /// <summary>The layer of the buttons: a tap on a button looks for colliders of its own layer only.</summary>
    const int UILayer = 5;

    /// <summary>
    /// Array.IndexOf compares exactly and gives -1 for a name not listed, which Build would send to
    /// its default case, where Names[-1] throws.
    /// </summary>
    public static int IndexOf(string name) { return Array.IndexOf(Names, name); }

    public static void Build(int index)
    {
        // Indices 5 and 7, the boss maps Map02 and Map04, pass true to Map; 4 and 6 take Map's
        // default; an index past 7 throws at Names[index].
        switch (index)
        {
            case 0: Boot(); break;
            case 1: MainMenu(); break;
            case 2: MapSelect(); break;
            case 3: Comics(); break;
            case 5: case 7: Map(Names[index], true); break;
            default: Map(Names[index]); break;
        }
    }

    // Building blocks.
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // Parenting before setting localPosition makes x and y offsets from the parent; with no
        // parent they are world coordinates, and z is always 0.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }
    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
    static TextMesh Text(string name, GameObject parent, float x = 0, float y = 0) { return Add<TextMesh>(Obj(name, parent, x, y)); }
    static Animator Anim(GameObject go, AnimatorController controller = null)
    {
        Animator a = Add<Animator>(go);
        a.controller = controller;
        return a;
    }
    /// <summary>
    /// Every button gets the UI layer, a 1.2 by 0.8 box collider for taps to hit and an Animator
    /// with no controller; defaultState and myState start equal, so a button begins in the state it
    /// was built with.
    /// </summary>
    static T Btn<T>(string name, GameObject parent, float x, float y, Button.State state = Button.State.IDLE) where T : Button
    {
        GameObject go = Obj(name, parent, x, y);
        go.layer = UILayer;
        Add<BoxCollider2D>(go).size = new Vector2(1.2f, 0.8f);
        Anim(go);
        T b = Add<T>(go);
        b.defaultState = state;
        b.myState = state;
        return b;
    }
    static Button Btn(string name, GameObject parent, float x, float y) { return Btn<Button>(name, parent, x, y); }

    /// <summary>Objects the scripts instantiate: kept under an inactive holder, as assets outside the scene.</summary>
    static GameObject prefabs;
    static GameObject Prefab(string name)
    {
        if (prefabs == null) { prefabs = Obj("(prefabs)"); prefabs.SetActive(false); } // == null: also once destroyed with its scene
        // Under the inactive holder these objects do not run in the scene themselves.
        return Obj(name, prefabs);
    }

    static Sprite Art(string name) { return Resources.Load<Sprite>(name); }

    static void Camera()
    {
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        Add<Camera>(cam);
        // The clip name joins music_ and the scene's name, so loadedLevel 4 gives music_Map01; the
        // as cast leaves clip null when nothing of that name loads as an AudioClip.
        Add<AudioSource>(cam).clip = Resources.Load("music_" + Names[Application.loadedLevel]) as AudioClip;
    }

    /// <summary>The screen tint: FADE IN BLACK ends covering the screen, FADE OUT BLACK clears it.</summary>
    static Animator ScreenTint(GameObject parent = null)
    {
        // The tint starts INVISIBLE; the two fade-ins end in covering states, while both fade-outs
        // and FLASH ONCE go back to INVISIBLE.
        AnimatorController c = new AnimatorController { entry = "INVISIBLE" }
            .Then("FADE IN BLACK", "COVER SCREEN BLACK", 0.5f)
            .Then("FADE OUT BLACK", "INVISIBLE", 0.5f)
            .Then("FADE IN WHITE", "COVER SCREEN WHITE", 0.5f)
            .Then("FADE OUT WHITE", "INVISIBLE", 0.5f)
            .Then("FLASH ONCE", "INVISIBLE", 0.3f);
        return Anim(Obj("Screen Tint", parent), c);
    }

    static void MainMenu()
    {
        Camera();
        GameObject player = Obj("Player", null, -3, -1);
        player.tag = "Player";
        Add<SpriteRenderer>(player).sprite = Art("bird");
        Add<PlayerCharacter>(player).enabled = false; // the title's bird does not fly
        MainScreen main = Add<MainScreen>(Obj("MainScreen"));
        main.buttonPlay = Btn("Button Play", null, 0, -3);
        // The poacher is placed at its spawn marker, 6 units left of its target marker on the same
        // line, and keeps both markers.
        main.poacher = Poacher(Obj("Poacher Target", null, -5, -2), Obj("Poacher Spawn", null, -11, -2));
    }

    static Poacher Poacher(GameObject target, GameObject spawn)
    {
        GameObject go = Obj("Poacher", null, spawn.transform.position.x, spawn.transform.position.y);
        Add<SpriteRenderer>(go).sprite = Art("poacher");
        Anim(go, new AnimatorController { entry = "RUN" }.Then("READY CATCH", "CATCH END", 1f));
        Add<AudioSource>(go);
        Poacher p = Add<Poacher>(go);
        p.targetMarker = target;
        p.spawnMarker = spawn;
        p.eye = Obj("Eye", go, 0.2f, 0.5f).transform;
        // The net is a child 1 unit ahead along x, with a box collider left at its default size.
        GameObject net = Obj("Net", go, 1, 0);
        Add<BoxCollider2D>(net);
        p.myNet = Add<PoacherNet>(net);
        return p;
    }

    static UIMapPage MapPage(GameObject parent, int page, string levelMap, string bossMap)
    {
        UIMapPage m = Add<UIMapPage>(Obj("Map Page " + (page + 1), parent));
        GameObject go = m.gameObject;
        m.buttonLevel = Btn<ButtonMapSelect>("Button Level " + (page + 1), go, -3, 0);
        m.buttonBoss = Btn<ButtonMapSelect>("Button Boss " + (page + 1), go, 3, 0);
        m.buttonComicLevel = Btn("Button Comic Level " + (page + 1), go, -3, -2);
        m.buttonComicBoss = Btn("Button Comic Boss " + (page + 1), go, 3, -2);
        foreach (ButtonMapSelect b in new[] { m.buttonLevel, m.buttonBoss })
        {
            // Padlocks start hidden under both select buttons.
            b.padlock = Obj("Padlock", b.gameObject);
            b.padlock.SetActive(false);
        }
        // Map indices count level and boss maps in pairs from 1: page 0 gives 1 and 2, page 1
        // gives 3 and 4; they are not scene indices, which mapToLoad carries by name instead
        // (Map01 is scene 4).
        m.buttonLevel.mapIndex = page * 2 + 1;
        m.buttonBoss.mapIndex = page * 2 + 2;
        // Page 0 is special-cased since page * 10 would ask for level 0; the levels needed are 1
        // and 5 on page 0, then 10 and 15 on page 1, the boss always 5 above page * 10.
        m.buttonLevel.reqLevel = page == 0 ? 1 : page * 10;
        m.buttonBoss.reqLevel = page * 10 + 5;
        m.buttonLevel.mapToLoad = levelMap;
        m.buttonBoss.mapToLoad = bossMap;
        m.levelStats = Obj("Level Stats", go, -3, 1.5f);
        m.bossStats = Obj("Boss Stats", go, 3, 1.5f);
        m.levelHighscore = Text("Level Highscore", m.levelStats, 0, 0.4f);
        m.levelQuest = Text("Level Quests", m.levelStats, 0, -0.4f);
        m.bossHighscore = Text("Boss Highscore", m.bossStats, 0, 0.4f);
        m.bossQuest = Text("Boss Quests", m.bossStats, 0, -0.4f);
        return m;
    }

    /// <summary>
    /// Each window is a prefab with an Animator, a TextMesh child named Message and one button
    /// whose name and x the caller picks, returned through first; MapSelect finds the text again by
    /// that name, so renaming it here breaks its transform.Find calls.
    /// </summary>
    static GameObject Window(string name, out Button first, string firstName, float x = 0)
    {
        GameObject go = Prefab(name);
        Anim(go);
        Text("Message", go, 0, 1.5f);
        first = Btn(firstName, go, x, -3.5f);
        return go;
    }

    static void MapSelect()
    {
        Camera();
        MapSelection ms = Add<MapSelection>(Obj("MapSelection"));
        ms.screenTint = ScreenTint();
        ms.buttonHome = Btn("Button Home", null, -7.5f, 4);
        ms.buttonPrev = Btn("Button Prev", null, -7.5f, 0);
        ms.buttonNext = Btn("Button Next", null, 7.5f, 0);
        ms.buttonDailyChallenge = Btn("Button Daily Challenge", null, 7.5f, 4);
        ms.textCoin = Text("Coins", null, -3, 4.5f);
        ms.textGem = Text("Gems", null, 0, 4.5f);
        ms.uiLevel = Add<UILevel>(Obj("UI Level", null, 3, 4.5f));
        ms.uiLevel.levelText = Text("Level", ms.uiLevel.gameObject);
        ms.uiLevel.expText = Text("Exp", ms.uiLevel.gameObject, 1, 0);
        ms.uiLevel.expFrame = Obj("Exp Frame", ms.uiLevel.gameObject);
        ms.uiLevel.expBar = Obj("Exp Bar", ms.uiLevel.expFrame).transform;
        ms.uiLevel.starObject = Obj("Star", ms.uiLevel.gameObject);
        Add<SpriteRenderer>(ms.uiLevel.starObject);
        ms.mapPages = new System.Collections.Generic.List<UIMapPage>
        {
            MapPage(ms.gameObject, 0, "Map01", "Map02"),
            MapPage(ms.gameObject, 1, "Map03", "Map04"),
        };

        Button first;
        GameObject locked = Window("Window Map Locked", out first, "Button Close", -2);
        WindowMapLocked wml = Add<WindowMapLocked>(locked);
        wml.buttonClose = first;
        wml.buttonUnlock = Btn("Button Unlock", locked, 2, -3.5f);
        wml.message = locked.transform.Find("Message").GetComponent<TextMesh>();
        wml.messageId = StringTable.STRING_ID.TXT_MSG_MAP_LOCKED;
        ms.windowMapLockedPrefab = locked;

        GameObject beta = Window("Window Beta Rewards", out first, "Button Close");
        WindowBetaRewards wbr = Add<WindowBetaRewards>(beta);
        wbr.buttonClose = first;
        wbr.message = beta.transform.Find("Message").GetComponent<TextMesh>();
        wbr.messageId = StringTable.STRING_ID.TXT_MSG_BETA_REWARDS;
        ms.windowBetaRewardsPrefab = beta;

        GameObject daily = Window("Window Daily Challenge", out first, "Button OK");
        WindowDailyChallenge wdc = Add<WindowDailyChallenge>(daily);
        wdc.buttonOK = first;
        wdc.instructionText = daily.transform.Find("Message").GetComponent<TextMesh>();
        wdc.challengeTimer = Text("Time Left", daily, 0, 2.5f);
        wdc.challengePoints = Text("Target Score", daily, 0, 0.5f);
        wdc.rewardTextCoins = Text("Reward Coins", daily, -1.5f, -1);
        wdc.rewardTextGems = Text("Reward Gems", daily, 1.5f, -1);
        ms.windowDailyChallengePrefab = daily;
    }

    static void Comics()
    {
        Camera();
        ComicsScene cs = Add<ComicsScene>(Obj("ComicsScene"));
        cs.screenTint = ScreenTint();
        // Four comics of three pages each; sprite paths count from 1, so comic index 1, page index
        // 2 loads comics/comic2_page3.
        cs.comics = new ComicsManager[4];
        for (int i = 0; i < cs.comics.Length; i++)
        {
            GameObject go = Obj("Comic " + (i + 1));
            ComicsManager cm = Add<ComicsManager>(go);
            cm.buttonPrevious = Btn("Button Previous Page", go, -7.5f, -4);
            cm.buttonNext = Btn("Button Next Page", go, 7.5f, -4);
            cm.pages = new Animator[3];
            for (int p = 0; p < cm.pages.Length; p++)
            {
                GameObject page = Obj("Comic " + (i + 1) + " Page " + (p + 1), go);
                Add<SpriteRenderer>(page).sprite = Art("comics/comic" + (i + 1) + "_page" + (p + 1));
                cm.pages[p] = Anim(page);
                // Pages and whole comics start inactive; nothing in this builder switches one on.
                page.SetActive(false);
            }
            go.SetActive(false);
            cs.comics[i] = cm;
        }
    }

    static void Boot()
    {
        Camera();
        GameInit init = Add<GameInit>(Obj("GameInit"));
        init.CynerelGames = Obj("Splash Logo");
        init.loadingScreen = Obj("Loading Screen");
        init.monkeyFace = Obj("Monkey Face", init.loadingScreen);
        // The face gets a SpriteRenderer with no sprite; the three smile sprites go to GameInit
        // instead.
        Add<SpriteRenderer>(init.monkeyFace);
        init.nowLoadingText = Text("Now Loading", init.loadingScreen, 0, -2);
        init.monkeySmile1 = Art("monkey_smile1");
        init.monkeySmile2 = Art("monkey_smile2");
        init.monkeySmile3 = Art("monkey_smile3");
        init.screenTint = ScreenTint();
        Add<PokketDemo>(Obj("VideoOfferwallProvider"));
    }
}
