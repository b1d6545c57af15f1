using System;
using UnityEngine;

/// <summary>
/// The scenes the game loads, built as the engine would load them from the scene files, which are not
/// in the repo: each with the objects and links its scripts use, and no more.
/// </summary>
public static partial class Scenes
{
    public static readonly string[] Names = { "boot", "mainmenu", "mapselect", "comics" };

    public static int IndexOf(string name) { return Array.IndexOf(Names, name); }

    public static void Build(int index)
    {
        switch (index)
        {
            case 0: Boot(); break;
        }
    }

    // Building blocks.
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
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
    static Sprite Art(string name) { return Resources.Load<Sprite>(name); }

    static void Camera()
    {
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        Add<Camera>(cam);
        Add<AudioSource>(cam);
    }

    /// <summary>The screen tint: FADE IN BLACK ends covering the screen, FADE OUT BLACK clears it.</summary>
    static Animator ScreenTint(GameObject parent = null)
    {
        AnimatorController c = new AnimatorController { entry = "INVISIBLE" }
            .Then("FADE IN BLACK", "COVER SCREEN BLACK", 0.5f)
            .Then("FADE OUT BLACK", "INVISIBLE", 0.5f)
            .Then("FADE IN WHITE", "COVER SCREEN WHITE", 0.5f)
            .Then("FADE OUT WHITE", "INVISIBLE", 0.5f)
            .Then("FLASH ONCE", "INVISIBLE", 0.3f);
        return Anim(Obj("Screen Tint", parent), c);
    }

    static void Boot()
    {
        Camera();
        GameInit init = Add<GameInit>(Obj("GameInit"));
        init.CynerelGames = Obj("Splash Logo");
        init.loadingScreen = Obj("Loading Screen");
        init.monkeyFace = Obj("Monkey Face", init.loadingScreen);
        Add<SpriteRenderer>(init.monkeyFace);
        init.nowLoadingText = Text("Now Loading", init.loadingScreen, 0, -2);
        init.monkeySmile1 = Art("monkey_smile1");
        init.monkeySmile2 = Art("monkey_smile2");
        init.monkeySmile3 = Art("monkey_smile3");
        init.screenTint = ScreenTint();
        Add<PokketDemo>(Obj("VideoOfferwallProvider"));
    }
}
