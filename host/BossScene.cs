/*
 * Builds the boss fight on top of a map scene that Map has already built, since BossBattle is the
 * last step of Map for a boss map. It sets the game manager's boss flag, builds the eagle and its
 * child hitbox and claw, and gives the BossBird script its attack points, fixed waypoints,
 * projectile prefabs, HP bar and combo counter. It also builds the heart display. Blade and
 * Whirlpool both start from Missile and then add straight or bouncing flight.
 */
using UnityEngine;

/// <summary>The boss maps (Map02, Map04): the map scene's run with the eagle boss, its hitboxes, positions,
/// featherblades and whirlpools, its HP bar, the combo counter and the bird's five hearts.</summary>
public static partial class Scenes
{
    static void BossBattle(GameManager gm, PlayerCharacter pc)
    {
        gm.bossBattle = true;

        // The eagle: its body harms the bird, the Boss-tagged hitbox takes the blades and bullets, the
        // claw swings in front. Every attack clip calls NotifyCanExecuteAttack by an animation event.
        GameObject go = Box("Boss Eagle", null, 12, 0.3f, 1.4f, 1.2f, true, "KillsPlayer");
        Add<SpriteRenderer>(go).sprite = Art("boss_eagle");
        Add<Rigidbody2D>(go).isKinematic = true;
        Add<AudioSource>(go);
        AnimatorController clips = new AnimatorController()
            .Then("INTRO", "INTRO_END", 1f).Then("INTRO_END", "IDLE", 0.5f)
            .Then("DAMAGE", "IDLE", 0.5f);
        // Each of the five attack clips runs 1 s back into IDLE and gets a NotifyCanExecuteAttack
        // event at 0.4 in the clip.
        foreach (string attack in new[] { "LAUNCH_PROJECTILE", "TAIL PROJECTILE", "WHIRLPOOL PREP", "RAIN PREP", "MELEE PREP" })
            clips.Then(attack, "IDLE", 1f).Event(attack, "NotifyCanExecuteAttack", 0.4f);
        Anim(go, clips);
        BossBird boss = Add<BossBird>(go);
        // BossQuests finds the Quests object by name. Map has already created it and, for a boss
        // map, skipped the normal quests, so this call depends on Map's quest step running first.
        BossQuests(GameObject.Find("Quests"), boss, pc);
        boss.HP = 100;
        // A 1.6 × 1.6 trigger at the eagle's centre, slightly larger than the 1.4 × 1.2 body box.
        Box("Boss Hitbox", go, 0, 0, 1.6f, 1.6f, true, "Boss");
        Add<BossMelee>(Box("Claw", go, -0.9f, -0.4f, 0.6f, 0.6f, true, "BossMelee")).parent = boss;
        // The melee target has the same offset as the claw box, (-0.9, -0.4) from the eagle.
        boss.meleeTarget = Obj("Melee Target", go, -0.9f, -0.4f).transform;
        boss.projectileSource1 = Obj("Beak", go, -0.8f, 0.2f).transform;
        boss.projectileSource2 = Obj("Tail", go, 0.8f, 0).transform;
        boss.playerCharacter = pc;
        // The waypoints are built with no parent, so they stay fixed while the eagle moves between
        // them: one start point, three for phase 2, two for phase 3 and one high point at y 3.5
        // for the rain.
        boss.initialPosition = Obj("Boss Position", null, 5, 0.3f).transform;
        boss.positionsPhase2 = new[] { Obj("Boss Position 2a", null, 5, 1).transform, Obj("Boss Position 2b", null, 6, -0.2f).transform, Obj("Boss Position 2c", null, 4, 0.6f).transform };
        boss.positionsPhase3 = new[] { Obj("Boss Position 3a", null, 6, 0.8f).transform, Obj("Boss Position 3b", null, 4, 0).transform };
        boss.positionRainofBlades = Obj("Boss Rain Position", null, 0, 3.5f).transform;
        // The rain's spawn span runs from x -8 to x 8, both at y 4.
        boss.rainSpawnBounds = new[] { Obj("Rain Bound Left", null, -8, 4).transform, Obj("Rain Bound Right", null, 8, 4).transform };
        boss.projectile1Prefab = Blade("BossBirdProjectile1", "black_featherblade");
        boss.projectile2Prefab = Blade("BossBirdProjectile2", "white_featherblade");
        boss.whirlpoolPrefab1 = Whirlpool("ProjectileWhirlpool1");
        boss.whirlpoolPrefab2 = Whirlpool("ProjectileWhirlpool2");
        boss.hitPrefab = Effect("Boss Hit");

        // Found by name, so Map must have created "UI" before BossBattle runs.
        GameObject ui = GameObject.Find("UI");
        GameObject bar = Obj("HP Bar", ui, 0, 3.6f);
        Anim(bar, new AnimatorController { entry = "INVISIBLE" }.Then("APPEAR", "IDLE", 0.3f).Then("DAMAGE", "IDLE", 0.3f));
        boss.hpBarUI = Add<HPBar>(bar);
        boss.hpBar = Obj("HP Fill", bar).transform;
        Add<SpriteRenderer>(boss.hpBar.gameObject).sprite = Art("hp_fill");

        GameObject combo = Obj("Combo", ui, -5, 2);
        Anim(combo, new AnimatorController { entry = "INVISIBLE" }
            .Then("APPEAR", "IDLE", 0.3f).Then("INCREMENT", "IDLE", 0.2f).Then("DISAPPEAR", "INVISIBLE", 0.3f));
        Add<AudioSource>(combo);
        ComboManager cm = Add<ComboManager>(combo);
        cm.comboCountUI = Text("Combo Count", combo);
        cm.comboGrade = Add<SpriteRenderer>(Obj("Combo Grade", combo, 0, -0.6f));
        cm.good = Art("combo_good"); cm.cool = Art("combo_cool"); cm.great = Art("combo_great");
        cm.super = Art("combo_super"); cm.awesome = Art("combo_awesome"); cm.marvelous = Art("combo_marvelous");
        boss.comboManager = cm;

        UIPlayerLife life = Add<UIPlayerLife>(Obj("Player Life", ui, -7.5f, 1.8f));
        life.player = pc;
        // One heart per point of PLAYER_MAX_LIFE, each 0.6 to the right of the previous one; with
        // 5, the hearts sit at local x 0, 0.6, 1.2, 1.8 and 2.4.
        life.hearts = new Heart[GameConstants.PLAYER_MAX_LIFE];
        for (int i = 0; i < life.hearts.Length; i++)
        {
            GameObject heart = Obj("Heart " + (i + 1), life.gameObject, i * 0.6f, 0);
            Add<SpriteRenderer>(heart).sprite = Art("heart");
            Anim(heart, new AnimatorController().Then("DISAPPEAR", "INVISIBLE", 0.3f));
            life.hearts[i] = Add<Heart>(heart);
        }
        gm.uiPlayerLife = life;

        // The edges the whirlpools bounce off, outside the screen and past where the bird's escape ends.
        Add<GameBounds>(Box("Bound North", null, 0, 6, 20, 1, true, "GameBounds")).direction = GameBounds.Direction.NORTH;
        Add<GameBounds>(Box("Bound South", null, 0, -6, 20, 1, true, "GameBounds")).direction = GameBounds.Direction.SOUTH;
        // The side bars are not symmetric about the centre: east is at x 11 and west at x -10.
        // Each is 12 tall, matching the y ±6 of the north and south bars.
        Add<GameBounds>(Box("Bound East", null, 11, 0, 1, 12, true, "GameBounds")).direction = GameBounds.Direction.EAST;
        Add<GameBounds>(Box("Bound West", null, -10, 0, 1, 12, true, "GameBounds")).direction = GameBounds.Direction.WEST;
    }

    /// <summary>A featherblade: harms the bird, turns back off its shield, hurts the eagle it reaches.</summary>
    static GameObject Blade(string name, string art)
    {
        ProjectileStraight p = Add<ProjectileStraight>(Missile(name, art));
        p.bounceOnShield = true;
        p.damage = 5;
        return p.gameObject;
    }

    /// <summary>A whirlpool: appears, bounces off the screen's edges, goes after its lifetime.</summary>
    static GameObject Whirlpool(string name)
    {
        GameObject go = Missile(name, "whirlpool");
        Anim(go, new AnimatorController { entry = "APPEAR" }.Then("APPEAR", "IDLE", 0.3f).Then("DISAPPEAR", "INVISIBLE", 0.3f));
        Add<AudioSource>(go);
        Add<ProjectileBounceAround>(go);
        Add<Whirlpool>(go);
        return go;
    }

    /// <summary>
    /// The base of every boss projectile: tagged KillsPlayer, with a 0.3-radius trigger circle and
    /// a kinematic body, so its movement comes from the added script and not from physics forces.
    /// </summary>
    static GameObject Missile(string name, string art)
    {
        GameObject go = Prefab(name);
        go.tag = "KillsPlayer";
        Add<SpriteRenderer>(go).sprite = Art(art);
        CircleCollider2D c = Add<CircleCollider2D>(go);
        c.radius = 0.3f;
        c.isTrigger = true;
        Add<Rigidbody2D>(go).isKinematic = true;
        return go;
    }
}
