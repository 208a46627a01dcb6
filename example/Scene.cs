// The engine's part: builds what Unity would load from its scene and prefab files, which are not written
// here. Load hands the NewHelp prefab to the stand-in's Resources and builds the game's scene.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    static GameObject[] sLoaded = new GameObject[0];

    /// <summary>Loads the scene in the place of the one loaded before, as Unity's scene loading does,
    /// and returns its Root. Root wakes here; it starts on the first frame.</summary>
    public static Root Load()
    {
        foreach (GameObject go in sLoaded) UnityEngine.Object.Destroy(go);
        Resources.Add("UI/Prefab/NewHelp", BuildNewHelpPrefab());

        GameObject root = new GameObject("Root");
        Child("Canvas", root, typeof(RectTransform), typeof(Canvas));
        Child("UICamera", root, typeof(Camera)).transform.localPosition = new Vector3(0, 0, -10);
        Player player = Child("Player", root).AddComponent<Player>();
        GameObject mainCamera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        mainCamera.transform.position = new Vector3(0, 8, -12);
        GameObject enemy0 = new GameObject("Enemy0");
        enemy0.transform.position = new Vector3(-4, 0, 10);
        GameObject enemy1 = new GameObject("Enemy1");
        enemy1.transform.position = new Vector3(5, 0, 12);

        Root script = root.AddComponent<Root>();
        script.player = player;
        script.EnemiesTras = new[] { enemy0.transform, enemy1.transform };
        sLoaded = new[] { root, mainCamera, enemy0, enemy1 };
        return script;
    }

    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++) MonoBehaviour.RunFrame(1f / 30);
    }

    /// <summary>A tap on the tutorial's click area as the event system delivers it: only while the area
    /// shows. Says whether it was delivered.</summary>
    public static bool Tap()
    {
        Button button = NewHelp.instace.ccCanClickImage_Button;
        if (!button.gameObject.activeInHierarchy) return false;
        button.onClick.Invoke();
        return true;
    }

    /// <summary>Runs frames, at least one and at most 1000, until the player stands at its target.</summary>
    public static void WalkToTarget(Root root)
    {
        int frames = 0;
        do RunFrames(1);
        while (++frames < 1000 && Vector3.Distance(root.ccPlayerTransform.position, root.player.targetpos) > 0);
    }

    static GameObject BuildNewHelpPrefab()
    {
        GameObject prefab = new GameObject("NewHelp", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
        Child("left", prefab, typeof(RectTransform), typeof(CanvasRenderer), typeof(MaskImage)).GetComponent<MaskImage>().color = new Color(0, 0, 0, 1);
        Child("CanClickImage", prefab, typeof(RectTransform), typeof(CanvasRenderer), typeof(Image), typeof(Button));
        Child("finger", prefab, typeof(RectTransform), typeof(CanvasRenderer), typeof(Image), typeof(Canvas), typeof(Animator));
        Child("fingerText", prefab, typeof(RectTransform), typeof(CanvasRenderer), typeof(Text));
        Child("movefinger", prefab, typeof(RectTransform), typeof(CanvasRenderer), typeof(Image), typeof(Canvas));
        Child("movetips", prefab, typeof(RectTransform), typeof(CanvasRenderer), typeof(Text));
        return prefab;
    }

    static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
