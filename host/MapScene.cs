/*
 * Builds a map scene in code, in a fixed order. Map resets the button slot counter, then creates
 * the music, the bird with its power-ups, the tree, coin, poacher, eagle and parallax generators,
 * the overlay, menu and power-up buttons, the quests and the game assistant. Last it creates the
 * camera's GameManager and hands it references to all of these. MapWindows then builds the window
 * and menu prefabs the manager instantiates, and a boss map ends with BossBattle. The static slot
 * counter is shared by every SlotBtn call from Map, MapWindows and Toggle, so each tappable button
 * gets its own place on screen. NetSwing keeps the poacher's net collider in step with its
 * animation.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The map scenes: the run, with every object GameManager and its scripts link, and the
/// window and menu prefabs they instantiate.</summary>
public static partial class Scenes
{
    // Every button of a map scene has a slot of its own, so no two tappable colliders overlap
    // whatever windows are open; the middle of the screen stays free for the bird's taps.
    static int slot;
    /// <summary>
    /// Buttons go in rows of 12, columns 1.4 apart starting at x -7.7, so column 11 is at x 7.7.
    /// Rows cycle through the six heights, outer ones first. For example, slot 13 is row 1, column
    /// 1, which gives (-6.3, 3.6). The six heights give 72 distinct places; from slot 72 on, places
    /// repeat.
    /// </summary>
    static Vector2 Slot()
    {
        int row = slot / 12, col = slot % 12;
        slot++;
        float[] ys = { 4.5f, 3.6f, -3.6f, -4.5f, 2.7f, -2.7f };
        return new Vector2(-7.7f + col * 1.4f, ys[row % ys.Length]);
    }
    /// <summary>
    /// Btn gets the slot's x and y, then transform.position sets the slot again in world space, so
    /// the button lands on its slot even when its parent is offset.
    /// </summary>
    static T SlotBtn<T>(string name, GameObject parent, Button.State state = Button.State.IDLE) where T : Button
    {
        Vector2 p = Slot();
        T b = Btn<T>(name, parent, p.x, p.y, state);
        b.transform.position = p;
        return b;
    }
    static Button SlotBtn(string name, GameObject parent) { return SlotBtn<Button>(name, parent); }

    /// <summary>
    /// Obj at (x, y) under the parent, plus a w × h box collider, trigger or solid, and the tag.
    /// Only Tree's "Tree Top" keeps the default Untagged among the calls in this document.
    /// </summary>
    static GameObject Box(string name, GameObject parent, float x, float y, float w, float h, bool trigger, string tag = "Untagged")
    {
        GameObject go = Obj(name, parent, x, y);
        BoxCollider2D c = Add<BoxCollider2D>(go);
        c.size = new Vector2(w, h);
        c.isTrigger = trigger;
        go.tag = tag;
        return go;
    }

    /// <summary>Windows and menus: APPEAR plays into IDLE, DISAPPEAR into INVISIBLE.</summary>
    static AnimatorController WindowClips()
    {
        // The two TOP clips settle in their own IDLE TOP state, but both disappear clips end in
        // the same INVISIBLE state.
        return new AnimatorController { entry = "INVISIBLE" }
            .Then("APPEAR", "IDLE", 0.3f).Then("DISAPPEAR", "INVISIBLE", 0.3f)
            .Then("APPEAR TOP", "IDLE TOP", 0.3f).Then("DISAPPEAR TOP", "INVISIBLE", 0.3f);
    }
    /// <summary>
    /// The shared start of every window and menu prefab in MapWindows and of the assistant window:
    /// the WindowClips animator plus an audio source.
    /// </summary>
    static GameObject WindowPrefab(string name)
    {
        GameObject go = Prefab(name);
        Anim(go, WindowClips());
        Add<AudioSource>(go);
        return go;
    }

    /// <summary>
    /// mapId sets the quests' MapID and, lowercased, the music resource name and the leaderboard
    /// id. bossBattle turns off the eagle generator, skips the normal quests and ends the build
    /// with BossBattle.
    /// </summary>
    static void Map(string mapId, bool bossBattle = false)
    {
        // The counter is static, so it keeps its value across scene builds. Resetting it here
        // makes every build lay its buttons out from slot 0 again.
        slot = 0;
        GameObject music = Obj("Music");
        Add<AudioSource>(music).loop = true;
        Add<MusicManager>(music);

        // The bird.
        GameObject markerPlayer = Obj("Player Marker", null, -4, -0.6f);
        // The Player Marker at the bird's start (-4, -0.6) is a separate object. It, not the bird,
        // is the playerMarker given to the tree and coin generators and the game manager.
        GameObject player = Obj("Player", null, -4, -0.6f);
        player.tag = "Player";
        Add<SpriteRenderer>(player).sprite = Art("bird");
        Rigidbody2D body = Add<Rigidbody2D>(player);
        // With gravity scale 0, no gravity acts on the bird; its motion comes only from what its
        // scripts apply.
        body.gravityScale = 0;
        body.mass = 1.65f; // a jump reaches the next tree at the first level's spacing
        Add<BoxCollider2D>(player).size = new Vector2(0.6f, 0.6f);
        Anim(player, new AnimatorController()
            .Then("ALERTED", "READY JUMP", 0.3f).Then("BLOW", "FALL", 0.5f).Then("DIE START", "DIE", 0.5f));
        PlayerCharacter pc = Add<PlayerCharacter>(player);
        pc.haloMarker = Obj("Halo Marker", player).transform;
        pc.bulletMarker = Obj("Bullet Marker", player, 0.5f, 0).transform;
        GameObject shield = Obj("Shield", player);
        // The shield starts INVISIBLE; a DAMAGE clip returns to the SHIELD state after 0.3 s.
        Anim(shield, new AnimatorController { entry = "INVISIBLE" }.Then("DAMAGE", "SHIELD", 0.3f).Then("DISAPPEAR", "INVISIBLE", 0.3f));
        Add<AudioSource>(shield);
        pc.Shield = Add<ShieldPowerUp>(shield);
        GameObject dash = Obj("Power Dash", player);
        Anim(dash, new AnimatorController { entry = "INVISIBLE" });
        Add<AudioSource>(dash);
        pc.powDash = Add<DashPowerUp>(dash);
        GameObject halo = Prefab("Halo");
        Anim(halo, new AnimatorController { entry = "INVISIBLE" }.Then("APPEAR", "IDLE", 0.3f).Then("DISAPPEAR", "INVISIBLE", 0.3f));
        Add<AudioSource>(halo);
        Add<Halo>(halo).duration = 3f;
        pc.haloPrefab = halo;
        GameObject bullet = Prefab("Spitoon Bullet");
        bullet.tag = "PlayerBullet";
        Add<SpriteRenderer>(bullet).sprite = Art("spitoon");
        Add<CircleCollider2D>(bullet).isTrigger = true;
        Add<Rigidbody2D>(bullet).isKinematic = true;
        // The bullet gets ProjectileStraight with its defaults; only the boss blades set
        // bounceOnShield and damage.
        Add<ProjectileStraight>(bullet);
        pc.bulletPrefab = bullet;

        // Trees: four in place ahead of the bird, the rest pooled.
        TreeGenerator tg = Add<TreeGenerator>(Obj("Trees"));
        tg.spawnMarker = Obj("Tree Spawn", null, 10, 0);
        tg.vanishMarker = Obj("Tree Vanish", null, -10, 0);
        tg.playerMarker = markerPlayer;
        tg.treesList = new List<GameObject>();
        tg.treeBatch = new List<GameObject>();
        tg.treeSpecialBatch = new List<GameObject>();
        tg.treeWithPoacherBatch = new List<GameObject>();
        // Eight trees stand 0.75 × NORMAL_TREE_DISTANCE apart from x -4. Tree 1 stands under the
        // bird, so trees 2–5 are the four ahead. Trees 6–8 wait inactive outside treesList, and
        // treeBatchIndex 5 points at tree 6, the first of them.
        for (int i = 0; i < 8; i++)
        {
            GameObject tree = Tree("Tree " + (i + 1), tg.gameObject, -4 + i * GameConstants.NORMAL_TREE_DISTANCE * 0.75f, false);
            tg.treeBatch.Add(tree);
            if (i < 5) tg.treesList.Add(tree); else tree.SetActive(false);
        }
        tg.treeBatchIndex = 5;
        for (int i = 0; i < 3; i++)
        {
            // The three poacher trees are built at x 30 and left inactive, reached only through
            // treeWithPoacherBatch.
            GameObject tree = Tree("Poacher Tree " + (i + 1), tg.gameObject, 30, true);
            tree.SetActive(false);
            tg.treeWithPoacherBatch.Add(tree);
        }

        // Coins.
        CollectibleGenerator cg = Add<CollectibleGenerator>(Obj("Collectibles"));
        GameObject coin = Prefab("Coin");
        Add<SpriteRenderer>(coin).sprite = Art("coin");
        Add<CircleCollider2D>(coin).isTrigger = true;
        Anim(coin, new AnimatorController().Then("DISSIPATE", "INVISIBLE", 0.3f));
        Add<CollectibleCurrency>(coin);
        cg.coinPrefab = coin;
        cg.spawnMarker = Obj("Coin Spawn", null, 10, 0);
        // Coins are bounded by the roof at y 3 and the ground at y -2; only the ground marker gets
        // a tag.
        cg.roofMarker = Obj("Roof", null, 0, 3);
        cg.groundMarker = Obj("Ground", null, 0, -2);
        cg.groundMarker.tag = "GroundMarker";
        cg.vanishMarker = Obj("Coin Vanish", null, -10, 0);
        cg.playerMarker = markerPlayer;

        // The poacher with the net, and the eagles. The net reaches only while the catch clip plays: it
        // swings out over the bird's place on its tree (from where the poacher stops, at level 1 1.8 short
        // of its mark) and is back once the clip has ended or was cut short.
        Poacher poacher = Poacher(Obj("Poacher Target", null, -6, -2.5f), Obj("Poacher Spawn", null, -11, -2.5f));
        // The animator the Poacher helper sets up is changed to start INVISIBLE. The target at x
        // -6 and the spawn at x -11 are both on the left.
        poacher.GetComponent<Animator>().controller.entry = "INVISIBLE";
        Add<NetSwing>(poacher.gameObject);
        // The net is tagged CapturesPlayer and made a 3 × 0.2 trigger, 3 to the right of the
        // poacher and 1.6 above it. NetSwing switches its collider on and off.
        poacher.myNet.gameObject.tag = "CapturesPlayer";
        poacher.myNet.transform.localPosition = new Vector3(3, 1.6f, 0);
        poacher.myNet.GetComponent<BoxCollider2D>().isTrigger = true;
        poacher.myNet.GetComponent<BoxCollider2D>().size = new Vector2(3, 0.2f);
        GameObject obstacles = Box("Obstacle Area", null, 0, -0.9f, 17.8f, 0.2f, true, "ObstacleArea"); // the eagles' lane: the bird's row
        ObstacleGenerator og = Add<ObstacleGenerator>(obstacles);
        og.obsPrefabs = new List<GameObject> { Eagle() };
        // Eagles start only once the score reaches 25 and the level reaches 1; the one prefab is
        // the ObsEagle from Eagle.
        og.startsAtScore = 25;
        og.startsAtLevel = 1;
        og.enabled = !bossBattle; // no eagles in the boss battle

        GameObject background = Obj("Parallax Background");
        ParallaxManager parallax = Add<ParallaxManager>(background);
        parallax.spawnMarker = Obj("Parallax Spawn", background, 18, 0);
        parallax.vanishMarker = Obj("Parallax Vanish", background, -18, 0);
        parallax.scrollSpeedModifier = 0.2f;
        // Two hills layers 18 apart, with spawn and vanish at x ±18, scrolling at 0.2 of the
        // modified speed.
        parallax.objectsList = new[] { Obj("Hills 1", background, 0, 0), Obj("Hills 2", background, 18, 0) };

        // The overlay: score, purse, level, power-ups, pause menu.
        GameObject ui = Obj("UI");
        UIOverlay overlay = Add<UIOverlay>(Obj("UI Overlay", ui));
        Anim(overlay.gameObject);
        overlay.uiTap = Obj("Hint Tap", overlay.gameObject);
        overlay.uiSwipeUp = Obj("Hint Swipe Up", overlay.gameObject);
        overlay.uiSwipeDown = Obj("Hint Swipe Down", overlay.gameObject);
        overlay.uiSwipeRight = Obj("Hint Swipe Right", overlay.gameObject);
        UILevel uiLevel = Add<UILevel>(Obj("UI Level", ui, 5, 4.5f));
        uiLevel.levelText = Text("Level", uiLevel.gameObject);
        uiLevel.expText = Text("Exp", uiLevel.gameObject, 1, 0);
        uiLevel.expFrame = Obj("Exp Frame", uiLevel.gameObject);
        uiLevel.expBar = Obj("Exp Bar", uiLevel.expFrame).transform;
        uiLevel.starObject = Obj("Star", uiLevel.gameObject);
        Add<SpriteRenderer>(uiLevel.starObject);
        GameObject powerUps = Obj("Power Ups", ui);
        // The power-up container starts INVISIBLE; its Animator becomes gm.powerUpUI, and its
        // children are the three power-up buttons.
        Anim(powerUps, new AnimatorController { entry = "INVISIBLE" }.Then("APPEAR", "IDLE", 0.3f).Then("DISAPPEAR", "INVISIBLE", 0.3f));

        MenuMain menu = Add<MenuMain>(Obj("Main Menu", ui));
        Anim(menu.gameObject, new AnimatorController { entry = "PARTIAL" }
            .Then("APPEAR", "FULL", 0.3f).Then("GO PARTIAL", "PARTIAL", 0.3f).Then("DISAPPEAR", "HIDDEN", 0.3f));
        // These nine take slots 0–8, the top row at y 4.5 from x -7.7 to 3.5. The object names,
        // such as Button-Pause for buttonHelp and Button Resume for buttonPlay, are what Host's
        // tap command matches.
        menu.buttonHelp = SlotBtn("Button-Pause", menu.gameObject);
        menu.buttonUpgrade = SlotBtn("Button-Upgrade", menu.gameObject);
        menu.buttonShop = SlotBtn("Button Shop", menu.gameObject);
        menu.buttonQuest = SlotBtn("Button Quests", menu.gameObject);
        menu.buttonOptions = SlotBtn("Button Options", menu.gameObject);
        menu.buttonAbout = SlotBtn("Button About", menu.gameObject);
        menu.buttonLeaderboard = SlotBtn("Button Leaderboard", menu.gameObject);
        menu.buttonQuit = SlotBtn("Button Quit", menu.gameObject);
        menu.buttonPlay = SlotBtn("Button Resume", menu.gameObject);

        ButtonPowerUp[] powers = new ButtonPowerUp[3];
        string[] powerNames = { "Button-Shield", "Button-Dash", "Button-Spitoon" };
        for (int i = 0; i < 3; i++)
        {
            powers[i] = SlotBtn<ButtonPowerUp>(powerNames[i], powerUps);
            // Each power-up button gets its own GLOW → GLOW END controller in place of the one it
            // was built with. The three take slots 9–11, at x 4.9, 6.3 and 7.7 on the top row.
            powers[i].GetComponent<Animator>().controller = new AnimatorController().Then("GLOW", "GLOW END", 0.5f);
            powers[i].cooldownMeter = Obj("Cooldown", powers[i].gameObject);
            Add<SpriteRenderer>(powers[i].cooldownMeter);
        }
        // Slot 12 starts the second row, so this button sits at (-7.7, 3.6).
        ButtonQuestNotification qnotify = SlotBtn<ButtonQuestNotification>("Button Quest Notification", ui);

        QuestManager quests = Add<QuestManager>(Obj("Quests"));
        quests.MapID = mapId;
        // A boss map leaves the Quests object without the normal quests; BossBattle later finds it
        // by name and passes it to BossQuests.
        if (!bossBattle) Quests(quests.gameObject);
        quests.screenNotification = Anim(Obj("Quest Notification", ui), new AnimatorController { entry = "INVISIBLE" }
            .Then("APPEAR", "IDLE", 0.3f).Then("DISAPPEAR", "INVISIBLE", 0.3f).Then("BOUNCE", "IDLE", 0.3f));
        quests.completedQText = Text("Quests Completed", ui, 7, 3.6f);
        quests.audioNotification = Add<AudioSource>(quests.gameObject);

        Add<InApp>(Obj("InApp"));

        // The assistant starts before the game manager: it finds the power-up buttons while they are active.
        GameAssistant assistant = Add<GameAssistant>(Obj("Game Assistant", null, 0, -4.2f));
        GameObject wga = WindowPrefab("Window Game Assistant");
        WindowGameAssistant wgaScript = Add<WindowGameAssistant>(wga);
        wgaScript.textDisplay = Text("Assistant Text", wga, 0, 1);
        // The assistant's two buttons take slots 13 and 14, the last used before MapWindows.
        wgaScript.buttonNext = SlotBtn("Button Assistant Next", wga);
        wgaScript.buttonAvatar = SlotBtn("Button Assistant", wga);
        assistant.windowPrefab = wga;
        assistant.playerCharacter = pc;
        assistant.buttonQNotification = qnotify;

        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        Add<Camera>(cam);
        // The camera's clip is loaded by name, so "Map02" asks for music_map02. The as cast yields
        // null when no AudioClip of that name exists.
        Add<AudioSource>(cam).clip = Resources.Load("music_" + mapId.ToLower()) as AudioClip;
        Add<FPS>(cam);
        // GameManager is added after every object it links exists, and the assistant gets it
        // straight away.
        GameManager gm = Add<GameManager>(cam);
        assistant.gameManager = gm;
        gm.leaderboardID = "leaderboard_" + mapId.ToLower();
        gm.playerCharacter = pc;
        gm.treeGenerator = tg;
        gm.playerMarker = markerPlayer;
        gm.scoreText = Text("Score", ui, 0, 4.5f);
        gm.coinsCountText = Text("Coin Count", ui, -3, 4.5f);
        gm.parallaxBackgroundLayer = background;
        // The tint starts in COVER SCREEN BLACK. Each fade settles in 0.5 s into a covered or
        // INVISIBLE state, and a flash returns to INVISIBLE after 0.3 s.
        gm.screenTint = Anim(Obj("Screen Tint"), new AnimatorController { entry = "COVER SCREEN BLACK" }
            .Then("FADE IN BLACK", "COVER SCREEN BLACK", 0.5f).Then("FADE OUT BLACK", "INVISIBLE", 0.5f)
            .Then("FADE IN WHITE", "COVER SCREEN WHITE", 0.5f).Then("FADE OUT WHITE", "INVISIBLE", 0.5f)
            .Then("FLASH ONCE", "INVISIBLE", 0.3f));
        gm.poacher = poacher;
        gm.collectibleGenerator = cg;
        gm.powerUpUI = powerUps.GetComponent<Animator>();
        gm.gameStartEffect = Add<ParticleSystem>(Obj("Start Effect"));
        gm.gameplayGroup = Obj("Gameplay");
        gm.mainMenu = menu;
        gm.uiOverlay = overlay;
        gm.uiLevel = uiLevel;
        gm.ShieldButton = powers[0];
        gm.DashButton = powers[1];
        gm.SpitoonButton = powers[2];
        gm.QNotifyButton = qnotify;
        gm.starSprite = Art("star");
        gm.crownSprite = Art("crown");
        // The windows come after the manager exists because MapWindows writes its prefab fields.
        // BossBattle runs last because it finds UI and Quests by name and adds to the manager.
        MapWindows(gm);
        if (bossBattle) BossBattle(gm, pc);
    }

    /// <summary>
    /// A tree at (x, 0). The solid Tree Top spans y -1.4 to -1.0 relative to the tree, and the Jump
    /// Platform trigger spans -1.0 to -0.2 right above it, so the bird's start at (-4, -0.6) is the
    /// middle of Tree 1's platform.
    /// </summary>
    static GameObject Tree(string name, GameObject parent, float x, bool withPoacher)
    {
        GameObject tree = Obj(name, parent, x, 0);
        Add<SpriteRenderer>(tree).sprite = Art("tree");
        GameTree gt = Add<GameTree>(tree);
        Box("Tree Top", tree, 0, -1.2f, 2f, 0.4f, false);
        Box("Jump Platform", tree, 0, -0.6f, 2f, 0.8f, true, "JumpPlatform");
        // Both spikes are built inactive, one and two units above the tree's centre, between the
        // spike markers at y 0 and 3.
        gt.treeSpike = Box("Spike", tree, 0, 1, 0.4f, 0.4f, true, "KillsPlayer");
        gt.treeSpike.SetActive(false);
        gt.treeSpike2 = Box("Spike 2", tree, 0, 2, 0.4f, 0.4f, true, "KillsPlayer");
        gt.treeSpike2.SetActive(false);
        gt.TreeObjectSpawnMarkerTop = Obj("Spike Top", tree, 0, 3);
        gt.TreeObjectSpawnMarkerBottom = Obj("Spike Bottom", tree, 0, 0);
        // The bush below (y -2.2) and the leaves above (y 3.5) are 3 wide, wider than the 2-wide
        // top and platform.
        gt.TreeBush = Box("Bush", tree, 0, -2.2f, 3f, 0.6f, true, "TreeBush");
        Anim(gt.TreeBush, new AnimatorController().Then("RUSTLE", "IDLE", 0.5f));
        gt.TreeLeaves = Box("Leaves", tree, 0, 3.5f, 3f, 1f, true, "TreeLeaves");
        Anim(gt.TreeLeaves, new AnimatorController().Then("RUSTLE", "IDLE", 0.5f));
        if (withPoacher)
        {
            GameObject p2 = Box("Tree Poacher", tree, 0, -3.2f, 1f, 1f, true);
            Add<SpriteRenderer>(p2).sprite = Art("poacher2");
            Anim(p2, new AnimatorController { entry = "INVISIBLE" }.Then("APPEAR", "IDLE", 0.5f)
                .Then("CAPTURE", "CAPTURE END", 1f).Then("FAIL", "IDLE", 1f));
            Add<AudioSource>(p2);
            gt.Poacher = Add<Poacher2>(p2);
            // The hands sit 1.5 above the tree poacher, at y -1.7 on the tree, either side of
            // centre, and are tagged HoldsPlayer.
            gt.Poacher.LeftHand = Add<PoacherCatch>(Box("Left Hand", p2, -0.6f, 1.5f, 0.5f, 0.8f, true, "HoldsPlayer"));
            gt.Poacher.RightHand = Add<PoacherCatch>(Box("Right Hand", p2, 0.6f, 1.5f, 0.5f, 0.8f, true, "HoldsPlayer"));
        }
        return tree;
    }

    /// <summary>
    /// The eagle box is parented under a "(eagles)" prefab, but the returned object is the eagle
    /// itself, not that container.
    /// </summary>
    static GameObject Eagle()
    {
        GameObject eagle = Box("ObsEagle", null, 0, 0, 1.2f, 0.6f, true, "KillsPlayer");
        eagle.transform.parent = Prefab("(eagles)").transform;
        Add<SpriteRenderer>(eagle).sprite = Art("eagle");
        Add<Rigidbody2D>(eagle).isKinematic = true;
        Anim(eagle);
        Add<AudioSource>(eagle);
        ObstacleRunAcrossScreen o = Add<ObstacleRunAcrossScreen>(eagle);
        o.speed = 6f;
        o.myDirection = ObstacleRunAcrossScreen.Direction.WEST; // from the right, across the screen
        // Resources.Load with as yields null for a missing or non-audio resource, so either sound
        // can end up unset.
        o.defaultAudio = Resources.Load("eagle") as AudioClip;
        o.deathAudio = Resources.Load("hit") as AudioClip;
        o.notifierPrefab = Effect("Eagle Warning");
        o.hitPrefab = Effect("Hit");
        return eagle;
    }

    /// <summary>A one-shot effect: plays once, then goes invisible and removes itself.</summary>
    static GameObject Effect(string name)
    {
        // The sprite name comes from the effect's name: "Eagle Warning" loads eagle_warning, and
        // "Boss Hit" loads boss_hit.
        GameObject go = Prefab(name);
        Add<SpriteRenderer>(go).sprite = Art(name.ToLower().Replace(' ', '_'));
        Anim(go, new AnimatorController { entry = "PLAY" }.Then("PLAY", "INVISIBLE", 0.5f));
        Add<OneShotEffect>(go);
        return go;
    }
}

public static partial class Scenes
{
    /// <summary>
    /// A ButtonToggle in the next slot, with an "Off" child whose sprite renderer it holds.
    /// </summary>
    static ButtonToggle Toggle(string name, GameObject parent)
    {
        ButtonToggle t = SlotBtn<ButtonToggle>(name, parent);
        t.off = Add<SpriteRenderer>(Obj("Off", t.gameObject));
        return t;
    }

    /// <summary>
    /// The list item prefab goes on UILayer with a 4 × 1 collider. The item script comes back
    /// through the out parameter, so the caller can fill its fields, and the GameObject comes back
    /// as the return value.
    /// </summary>
    static GameObject ListItem<T>(string name, out T item) where T : UIWindowListItem
    {
        GameObject go = Prefab(name);
        go.layer = UILayer;
        Add<BoxCollider2D>(go).size = new Vector2(4, 1);
        item = Add<T>(go);
        item.darkTint = Obj("Dark Tint", go);
        Add<SpriteRenderer>(item.darkTint);
        return go;
    }

    static UIScrollableList List(string name, GameObject parent)
    {
        // The list sits 2 above its parent. Its increment of 1.2 is a little more than the 1-unit
        // height of the list items' colliders.
        UIScrollableList list = Add<UIScrollableList>(Obj(name, parent, 0, 2));
        list.scrollItemPosIncrement = 1.2f;
        return list;
    }

    /// <summary>
    /// Map has used slots 0–14, so the window buttons continue from 15 through 41. Button Retry is
    /// slot 15: row 1, column 3, at (-3.5, 3.6). The quest log's close button is slot 41, at (-0.7,
    /// -4.5). All of these stay inside the 72 distinct places.
    /// </summary>
    static void MapWindows(GameManager gm)
    {
        GameObject gow = WindowPrefab("Window Game Over");
        WindowGameOver wgo = Add<WindowGameOver>(gow);
        wgo.retryButton = SlotBtn("Button Retry", gow);
        wgo.nextButton = SlotBtn("Button Next", gow);
        wgo.leaderboardsButton = SlotBtn("Button Leaderboards", gow);
        wgo.facebookShareButton = SlotBtn("Button Share", gow);
        wgo.GameOverText = Text("Game Over", gow, 0, 2.5f);
        wgo.scoreText = Text("Final Score", gow, 0, 1.5f);
        wgo.highscoreText = Text("Best Score", gow, 0, 0.5f);
        Anim(wgo.highscoreText.gameObject, new AnimatorController().Then("HIGHLIGHT", "IDLE", 0.5f));
        wgo.highscoreLabel = Text("Best Score Label", gow, -2, 0.5f);
        Anim(wgo.highscoreLabel.gameObject, new AnimatorController().Then("HIGHLIGHT", "IDLE", 0.5f));
        Animator[] stars = new Animator[3];
        for (int i = 0; i < 3; i++)
        {
            // The three stars sit at x -1, 0 and 1 and start EMPTY; ENTRY fills each in 0.3 s.
            GameObject star = Obj("Star " + (i + 1), gow, -1 + i, -0.5f);
            Add<SpriteRenderer>(star).sprite = Art("star");
            stars[i] = Anim(star, new AnimatorController { entry = "EMPTY" }.Then("ENTRY", "FULL", 0.3f));
        }
        wgo.Star1 = stars[0]; wgo.Star2 = stars[1]; wgo.Star3 = stars[2];
        gm.gameOverWindowPrefab = gow;

        GameObject cw = WindowPrefab("Window Continue");
        WindowContinue wc = Add<WindowContinue>(cw);
        // The continue text is built but kept in no field.
        Text("ContinueText", cw, 0, 2);
        wc.gemCount = Text("Gem Count", cw, 0, 1);
        wc.countdownTimer = Obj("Continue Timer", cw, 0, 0).transform;
        wc.buttonContinue = SlotBtn("Button Continue", cw);
        wc.buttonSkip = SlotBtn("Button Skip", cw);
        gm.continueGameWindowPrefab = cw;

        GameObject countdown = Prefab("Countdown");
        Add<TextMesh>(countdown);
        gm.countDownPrefab = countdown;

        GameObject butterfly = Prefab("Butterfly");
        Add<SpriteRenderer>(butterfly).sprite = Art("butterfly");
        Add<AudioSource>(butterfly);
        Add<Butterfly>(butterfly);
        gm.butterflyPrefab = butterfly;

        GameObject saving = Prefab("Data Save Indicator");
        Add<SpriteRenderer>(saving).sprite = Art("saving");
        gm.DataSaveIndicatorPrefab = saving;

        GameObject help = WindowPrefab("Window Tutorial");
        WindowTutorial wt = Add<WindowTutorial>(help);
        wt.nextPageButton = SlotBtn("Button Next Page", help);
        wt.prevPageButton = SlotBtn("Button Previous Page", help);
        wt.exitButton = SlotBtn("Button Close Help", help);
        wt.pageIndicator = Text("Page", help, 0, 3);
        wt.buttonFreeCoins = SlotBtn<ButtonVideoOfferwall>("Button Free Coins", help);
        wt.buttonFreeCoins.label = Text("Label", wt.buttonFreeCoins.gameObject);
        wt.buttonFreeGems = SlotBtn<ButtonVideoOfferwall>("Button Free Gems", help);
        wt.buttonFreeGems.label = Text("Label", wt.buttonFreeGems.gameObject);
        // Only the gems button has its reward set here; the coins button keeps its default reward.
        wt.buttonFreeGems.clickReward = ButtonVideoOfferwall.Reward.GEMS;
        // One page per name, with the sprite name derived from it: "POWER DASH" loads
        // help_power_dash. The controls overlay below reuses these same eight names.
        string[] helpPages = { "JUMP", "GLIDE", "LIFT", "DASH", "DIVE", "SHIELD", "POWER DASH", "SPITOON" };
        wt.pages = new GameObject[helpPages.Length];
        for (int i = 0; i < helpPages.Length; i++)
        {
            wt.pages[i] = Obj("Help Page " + helpPages[i], help);
            Add<SpriteRenderer>(wt.pages[i]).sprite = Art("help_" + helpPages[i].ToLower().Replace(' ', '_'));
        }
        gm.helpWindowPrefab = help;

        GameObject options = WindowPrefab("Window Options");
        WindowOptions wo = Add<WindowOptions>(options);
        wo.exitButton = SlotBtn("Button Close Options", options);
        wo.audioButton = Toggle("Button Sound", options);
        wo.visualButton = Toggle("Button Background", options);
        // The options prefab is set to ACTIVE before it is ever instantiated.
        wo.myState = WindowOptions.State.ACTIVE;
        gm.optionsWindowPrefab = options;

        GameObject about = WindowPrefab("About Screen");
        Text("About", about, 0, 1);
        Add<AboutScreen>(about).closeButton = SlotBtn("Button Close About", about);
        gm.aboutScreenPrefab = about;

        GameObject nw = WindowPrefab("Window Notification");
        WindowNotification wn = Add<WindowNotification>(nw);
        wn.myText = Text("Notice", nw, 0, 1);
        wn.hintButton = SlotBtn("Button Hint", nw);
        wn.nextButton = SlotBtn("Button Notice Next", nw);
        gm.notificationWindowPrefab = nw;

        GameObject qc = WindowPrefab("Window Quest Complete");
        WindowQuestComplete wqc = Add<WindowQuestComplete>(qc);
        wqc.questDescription = Text("Quest", qc, 0, 2);
        wqc.rewardExp = Text("Reward Exp", qc, -2, 0);
        wqc.rewardCoin = Text("Reward Coins", qc, 0, 0);
        wqc.rewardGem = Text("Reward Gems", qc, 2, 0);
        wqc.buttonNext = SlotBtn("Button Quest Next", qc);
        wqc.checkBox = Anim(Obj("Check Box", qc, -3, 2), new AnimatorController { entry = "INVISIBLE" }.Then("APPEAR", "IDLE", 0.3f));
        gm.questCompletePrefab = qc;

        GameObject cc = WindowPrefab("Window Challenge Complete");
        WindowChallengeComplete wcc = Add<WindowChallengeComplete>(cc);
        wcc.challengePoints = Text("Challenge Score", cc, 0, 1);
        wcc.rewardTextCoins = Text("Challenge Coins", cc, -1.5f, 0);
        wcc.rewardTextGems = Text("Challenge Gems", cc, 1.5f, 0);
        wcc.buttonOK = SlotBtn("Button Claim", cc);
        gm.ChallengeCompleteWindowPrefab = cc;

        GameObject lu = WindowPrefab("Level Up");
        Add<UILevelUp>(lu).newLeveltext = Text("New Level", lu, 0, 1);
        gm.uiLevelUpPrefab = lu;

        GameObject overlay = Prefab("Controls Overlay");
        UIControlsOverlay co = Add<UIControlsOverlay>(overlay);
        co.page = new GameObject[8];
        // The fixed 8 matches the eight entries of helpPages; each page loads its art the same
        // way, for example controls_power_dash.
        for (int i = 0; i < 8; i++)
        {
            co.page[i] = Obj("Controls " + helpPages[i], overlay);
            Add<SpriteRenderer>(co.page[i]).sprite = Art("controls_" + helpPages[i].ToLower().Replace(' ', '_'));
        }
        gm.controlsOverlayPrefab = overlay;

        GameObject shop = WindowPrefab("Menu Shop");
        MenuShop ms = Add<MenuShop>(shop);
        ms.textItemDescription = Text("Item Description", shop, 0, -1);
        ms.textCoinPurse = Text("Shop Coins", shop, -2, 3);
        ms.textGemPurse = Text("Shop Gems", shop, 2, 3);
        ms.buttonClose = SlotBtn("Button Close Shop", shop);
        ms.buttonBuyWithCoin = SlotBtn("Button Buy", shop);
        ms.shopItemsListContainer = List("Shop Items", shop);
        MenuShopListItem si;
        GameObject shopItem = ListItem("Shop Item", out si);
        si.textName = Text("Name", shopItem, -1, 0);
        si.textCost = Text("Price", shopItem, 1, 0);
        si.spriteIcon = Add<SpriteRenderer>(Obj("Icon", shopItem, -2, 0));
        ms.shopListItemPrefab = shopItem;
        gm.shopMenuPrefab = shop;

        GameObject upgrades = WindowPrefab("Menu Upgrade");
        MenuUpgrade mu = Add<MenuUpgrade>(upgrades);
        mu.textItemDescription = Text("Skill Description", upgrades, 0, -1);
        mu.statsContainer = Obj("Stats", upgrades);
        mu.textStatDuration = Text("Duration", mu.statsContainer, -2, 1);
        mu.textStatStrength = Text("Strength", mu.statsContainer, -2, 0.5f);
        mu.textStatEndurance = Text("Endurance", mu.statsContainer, -2, 0);
        mu.textStatDurationNext = Text("Next Duration", mu.statsContainer, 2, 1);
        mu.textStatStrengthNext = Text("Next Strength", mu.statsContainer, 2, 0.5f);
        mu.textStatEnduranceNext = Text("Next Endurance", mu.statsContainer, 2, 0);
        mu.textCoinPurse = Text("Upgrade Coins", upgrades, -2, 3);
        mu.textGemPurse = Text("Upgrade Gems", upgrades, 2, 3);
        mu.textPurse = Text("Purse", upgrades, 0, 3);
        mu.textInfo = Text("Info", upgrades, 0, -1.5f);
        mu.buttonClose = SlotBtn("Button Close", upgrades);
        mu.buttonBuyWithCoin = SlotBtn("Button Buy Coin", upgrades);
        mu.upgradeListContainer = List("Skills", upgrades);
        // This local ui is the upgrade list item, not Map's UI object.
        MenuUpgradeListItem ui;
        GameObject upgradeItem = ListItem("Skill Item", out ui);
        ui.textName = Text("Name", upgradeItem, -1, 0);
        ui.textCost = Text("Cost", upgradeItem, 1, 0);
        ui.textCurrentLevel = Text("Skill Level", upgradeItem, 2, 0);
        ui.spriteIcon = Add<SpriteRenderer>(Obj("Icon", upgradeItem, -2, 0));
        ui.skillIndicatorPos = Obj("Indicators", upgradeItem, 0, -0.3f).transform;
        // The indicator prefab has three children: a locked renderer, an on renderer and a sparkle
        // particle system. The upgrade list item holds it together with the Indicators position
        // 0.3 below its centre.
        GameObject indicator = Prefab("Skill Level Indicator");
        SkillLevelIndicator sli = Add<SkillLevelIndicator>(indicator);
        sli.renderLocked = Add<SpriteRenderer>(Obj("Locked", indicator));
        sli.renderOn = Add<SpriteRenderer>(Obj("On", indicator));
        sli.myParticleSystem = Add<ParticleSystem>(Obj("Sparkle", indicator));
        ui.skillIndicatorPrefab = indicator;
        mu.upgradeListItemPrefab = upgradeItem;
        gm.upgradeMenuPrefab = upgrades;

        GameObject log = WindowPrefab("Menu Quest Log");
        MenuQuestLog ml = Add<MenuQuestLog>(log);
        ml.textSection = Text("Section", log, 0, 3.5f);
        ml.rewardsContainer = Obj("Rewards", log);
        ml.textRewards = Text("Rewards Label", ml.rewardsContainer, -3, -1);
        ml.textRewardCoin = Text("Quest Reward Coins", ml.rewardsContainer, -1, -1);
        ml.textRewardExp = Text("Quest Reward Exp", ml.rewardsContainer, 1, -1);
        ml.textRewardGem = Text("Quest Reward Gems", ml.rewardsContainer, 3, -1);
        ml.textCoinPurse = Text("Log Coins", log, -2, 3);
        ml.textGemPurse = Text("Log Gems", log, 2, 3);
        ml.textPurse = Text("Log Purse", log, 0, 3);
        ml.listIsEmptyContainer = Obj("Empty List", log);
        ml.textListIsEmpty = Text("Empty List Text", ml.listIsEmptyContainer, 0, 1);
        ml.buttonActive = SlotBtn("Button Active Quests", log);
        ml.buttonLocked = SlotBtn("Button Locked Quests", log);
        ml.buttonCompleted = SlotBtn("Button Completed Quests", log);
        ml.buttonClose = SlotBtn("Button Close Quests", log);
        // The quest log keeps the list's GameObject, not its UIScrollableList component.
        ml.questsContainer = List("Quest List", log).gameObject;
        WindowQuestDescription qd;
        GameObject questItem = ListItem("Quest Item", out qd);
        qd.textDescription = Text("Description", questItem, 0, 0);
        qd.textLevel = Text("Required Level", questItem, 2, 0);
        qd.indicatorIcon = Add<SpriteRenderer>(Obj("Indicator", questItem, -2, 0));
        qd.indicatorBackground = Add<SpriteRenderer>(Obj("Indicator Background", questItem, -2, 0));
        qd.spriteLock = Art("lock");
        qd.spriteCheck = Art("check");
        ml.questLogPrefab = questItem;
        gm.questLogMenuPrefab = log;
    }
}

/// <summary>What the map poacher's catch clip does to its net: out while the clip plays.</summary>
public class NetSwing : MonoBehaviour
{
    /// <summary>
    /// Each frame, the net's collider is on only while the Animator is in READY CATCH, and it is
    /// off again from the first frame after. Poacher and Animator must be on the same object, as
    /// Map arranges for the map poacher.
    /// </summary>
    void Update() { GetComponent<Poacher>().myNet.collider2D.enabled = GetComponent<Animator>().State == "READY CATCH"; }
}
