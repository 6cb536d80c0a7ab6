// The host's part of the scenes: the least objects, built in code, that each script needs, with blank
// sprites. Build index 0 is the menu; 1 and 2 are levels, built by one builder.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builders: Engine.Load destroys the old scene's roots, runs one of these, then enables
/// every behaviour, and each GameObject made here joins the running scene unless Prefab takes it
/// out.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes[0] = Menu;
        // Indexes 1 and 2 share one builder, so both levels get the same objects and the same
        // settings.
        Engine.Scenes[1] = Level;
        Engine.Scenes[2] = Level;
    }

    /// <summary>
    /// The parent is set before the position because SetParent keeps the world position; the fresh
    /// object is still at the origin, and the offset set next then applies under the parent's
    /// position, angle and scale.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// The set callback runs right after AddComponent, inside the builder, so every field it fills
    /// is in place before Engine.Load calls OnEnable.
    /// </summary>
    static T With<T>(GameObject g, System.Action<T> set = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    // A UI button whose script holds it in its field "Button".
    static T UiButton<T>(string name, GameObject parent = null) where T : Component, new()
    {
        var g = Make(name, parent: parent);
        var button = With<Button>(g);
        var script = With<T>(g);
        // T needs a public instance field named Button; otherwise GetField returns null and the
        // SetValue call throws a NullReferenceException.
        typeof(T).GetField("Button").SetValue(script, button);
        return script;
    }

    static GameObject Picture(string name, Color color, GameObject parent = null)
    {
        var g = Make(name, parent: parent);
        With<Image>(g, i => i.color = color);
        return g;
    }

    static Sprite Blank(string name) => new Sprite { name = name };

    static GameObject Drawn(string name, float x, float y, GameObject parent = null)
    {
        var g = Make(name, x, y, 0, parent);
        With<SpriteRenderer>(g, r => r.sprite = Blank(name));
        return g;
    }

    /// <summary>
    /// The z offset matters to the pointer: Physics.Raycast takes, among the boxes holding the
    /// point, the one with the lowest world z.
    /// </summary>
    static GameObject Baze(GameObject parent, float x, float y, float z, float size)
    {
        var g = Make("baze", x, y, z, parent);
        g.tag = "baze";
        With<Collider>(g, c => c.size = new Vector3(size, size, size));
        return g;
    }

    /// <summary>
    /// Removing the asset and its children from Engine's list keeps them out of Find, callbacks and
    /// physics, while the object itself stays for Instantiate to copy.
    /// </summary>
    static GameObject Prefab(GameObject asset)
    {
        Engine.Prefab(asset);
        return asset;
    }

    static void Translated(string name, string eng, string rus) =>
        With<textTranslator>(Make(name), t => { t.engText = eng; t.rusText = rus; With<Text>(t.gameObject, x => x.text = eng); });

    static void Stars<T>(string name, System.Action<T, GameObject[]> set) where T : Component, new()
    {
        var holder = Make(name);
        var stars = new GameObject[3];
        // For the name stars1, the holder gets the images stars10, stars11 and stars12, all gray,
        // in that order.
        for (int i = 0; i < 3; i++) stars[i] = Picture(name + i, Color.gray, holder);
        set(With<T>(holder), stars);
    }

    static void Menu()
    {
        var translation = Make("translation");
        With<changeTranslation>(translation, t =>
        {
            t.eng = UiButton<buttonDetect>("eng", translation).gameObject;
            t.rus = UiButton<buttonDetect>("rus", translation).gameObject;
            t.destroyble = true;
        });
        Translated("title", "Earthquake bridges", "Мосты и землетрясения");
        UiButton<loadSceneB>("level1").level = 1;
        var level2 = UiButton<menuLoader>("level2");
        level2.level = 2;
        With<Image>(level2.gameObject);
        for (int level = 1; level <= 2; level++)
        {
            // set runs inside Stars before the loop moves on, so each holder gets its own level
            // number.
            int n = level;
            Stars<starVnotL>("stars" + n, (s, stars) => { s.level = n; s.star = stars[0]; s.starI = stars[1]; s.starII = stars[2]; });
        }
        UiButton<PrefsResetButton>("reset");
        With<StartAppBackPlugin>(Make("ads"));
        var empty = Make("empty");
        With<NewBehaviourScript>(empty);
        With<birdGenerator>(empty);
    }

    // A beam: a root with "image", "joint" and "jointF", all at the root.
    static GameObject Beam(string name, int item)
    {
        var root = Make(name);
        var image = Drawn("image", 0, 0, root);
        With<Rigidbody2D>(image, b => b.bodyType = RigidbodyType2D.Static);
        With<Collider>(image);
        With<blockScript>(image, s => s.item = item);
        // Both ends sit at the root's origin, each with a half-unit baze two units nearer the
        // camera; on Instantiate, Remap points myParent at the copy's root, since the root is in
        // the copied hierarchy.
        foreach (var end in new[] { "joint", "jointF" })
        {
            var point = Make(end, 0, 0, 0, root);
            With<Rigidbody2D>(point, b => b.bodyType = RigidbodyType2D.Static);
            With<blockPointScript>(point, p => p.myParent = root);
            Baze(point, 0, 0, -2, 0.5f);
        }
        return Prefab(root);
    }

    static void Level()
    {
        var map = Make("map");
        var quake = With<earthQuakeScript>(map, q => { q.speed = 1; q.maxTime = 10; q.quakeUp = 1; q.strange = 2; });
        // This fills whatever length earthQuakeScript gives positions: even indexes get (0.5, -10)
        // and odd ones (-0.5, -10).
        for (int i = 0; i < quake.positions.Length; i++) quake.positions[i] = new Vector2(i % 2 == 0 ? 0.5f : -0.5f, -10);
        With<Text>(Make("QuakeText"), t => t.text = "0");
        Make("playerMenu");
        var startLevel = Make("startLevel");
        Translated("hint", "Join the banks with beams", "Соедините берега балками");

        var viewer = Make("starViever");
        var lit = new GameObject[3];
        for (int i = 0; i < 3; i++) lit[i] = Picture("star" + i, Color.gray, viewer);
        With<starViever>(viewer, s => { s.star = lit[0]; s.starI = lit[1]; s.starII = lit[2]; });

        var grid = Make("worldMatrixs");
        // The grid spans x from -2 to 2 and y from -1 to 1 at z -1 but skips (-2, 0) and (2, 0),
        // where the banks' bazes go, so 15 points less 2 gives 13 bazes.
        for (int x = -2; x <= 2; x++)
            for (int y = -1; y <= 1; y++)
                if (!(y == 0 && (x == -2 || x == 2))) Baze(grid, x, y, -1, 0.5f);
        var anchors = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // bankL sits at (-2, 0) and bankR at (2, 0), filling the two gaps left in the grid.
            anchors[i] = Make(i == 0 ? "bankL" : "bankR", i == 0 ? -2 : 2, 0);
            With<Rigidbody2D>(anchors[i], b => b.bodyType = RigidbodyType2D.Static);
            Baze(anchors[i], 0, 0, -1, 0.5f);
        }
        // A 100 by 100 box at z 1, behind every baze, so a press that misses the bazes still hits
        // this one.
        With<Collider>(Make("background", 0, 0, 1), c => c.size = new Vector3(100, 100, 1));

        UiButton<nextB>("next");
        UiButton<reloadB>("reload");
        UiButton<loadSceneB>("menu").level = 0;
        UiButton<destroerB>("close").destroyObject = startLevel;

        var camera = Make("Main Camera", 0, 0, -10);
        var player = With<playerScript>(camera);
        player.camera = With<Camera>(camera);
        player.wood = Beam("wood", 1);
        player.metal = Beam("metal", 2);
        player.bPlay = UiButton<buttonDetect>("bPlay").gameObject;
        player.bReset = UiButton<buttonDetect>("bReset").gameObject;
        player.bItem0 = UiButton<buttonDetect>("bItem0").gameObject;
        player.bItem1 = UiButton<buttonDetect>("bItem1").gameObject;
        player.bItem2 = UiButton<buttonDetect>("bItem2").gameObject;
        player.moneyText = Make("moneyText");
        With<Text>(player.moneyText);
        player.woodPrice = 100;
        player.metalPrice = 250;
        player.star = 800;
        player.IIstar = 600;
        player.IIIstar = 400;
        player.limit = -0.1f;
        player.jointMaxForse = 500;
        player.jointMaxTorque = 300;
        player.minPosition = -2;
        player.minQuake = 2;
        player.fDeads = 2;
        // fall and jointObjes are written by index, so playerScript must give them lengths of at
        // least 1 and 2, or these lines throw.
        player.fall[0] = Drawn("house", 5, 0, map);
        anchors.CopyTo(player.jointObjes, 0);

        Scenery(map);
    }

    static void Scenery(GameObject map)
    {
        var bird = Drawn("bird", -5, 4);
        With<birdScript>(bird, b =>
        {
            b.quakeObject = map; b.moveVector = new Vector3(1, 0.3f); b.speed = 2; b.animSpd = 20; b.nervous = 1;
            b.bird = bird.GetComponent<SpriteRenderer>().sprite; b.birdI = Blank("bird flapping");
        });

        var rock = Drawn("rock", 0, 0);
        With<Rigidbody2D>(rock);
        With<blockScript1>(rock);
        With<blocksGenerator>(Make("debris", 6, 4), g =>
        {
            // rock leaves the scene here, when the generator's fields are set, so it runs no
            // callbacks itself; blockP points to it.
            g.blockP = Prefab(rock); g.quakeObject = map; g.minScale = 0.3f; g.maxScale = 0.6f;
            g.minPeriod = 2; g.maxPeriod = 8; g.period = 1; g.speed = 1; g.nervous = 1;
        });

        var car = Drawn("car", -8, 3);
        With<Rigidbody2D>(car);
        With<Collider>(car);
        With<carScript>(car, c => { c.quakeObject = map; c.nervous = 10; c.speed = 200; c.minPosition = -2; c.xPos = -3; });
        // Both boxes are 1 wide at the same z, so Engine.Step reports OnTriggerEnter to zone and
        // to the other object once their centres come less than 1 apart; the car, starting at (-8,
        // 3), meets the zone only while its x is between -7 and -5.
        With<Collider>(Make("zone", -6, 3), c => c.isTrigger = true).gameObject.AddComponent<triggerDetector>();

        var man = Drawn("man", 4, 0.5f, map);
        var dead = Prefab(Drawn("deadMan", 0, 0));
        // The hinge joint is added to man itself; deadMan is taken out of the scene as an asset.
        With<man1>(man, m => { m.deadObject = dead; m.quakeObject = map; m.joint = With<HingeJoint2D>(man); m.sitMan = Blank("man sitting"); m.nervous = 2; m.lowY = -3; });

        var train = Drawn("train", -10, 5);
        With<Rigidbody2D>(train);
        With<trainScript>(train, t => { t.beforeSpd = 100; t.beforeTime = 2; t.forse = 1; t.endTime = 4; t.endSpd = 50; t.translateSpd = 2; t.winPos = 20; });

        var helicopter = Drawn("helicopter", 10, 6);
        // The turn is set before the rotor is made, so the rotor's local offset (0, 0.5) is
        // rotated by 180 degrees and lands at world (10, 5.5).
        helicopter.transform.eulerAngles = new Vector3(0, 0, 180);
        With<Rigidbody2D>(helicopter);
        With<helicopterScript>(helicopter, h =>
        {
            h.Point = Make("helipad", 4, 3); h.rotator = Drawn("rotor", 0, 0.5f, helicopter);
            h.rotate = 20; h.rotatorSpd = 10; h.landingSpd = 20; h.flySpd = 50; h.realRote = 5; h.minPos = 1; h.maxPos = 1; h.maxT = 30;
        });

        var part = Drawn("gate", 7, 0, map);
        var barrier = Drawn("barrier", 7, 1);
        barrier.transform.eulerAngles = new Vector3(0, 0, 30);
        With<torqueScript>(part, t => { t.rotated = barrier; t.maxAngle = 10; t.minAngle = 40; t.speed = 20; });

        var spring = Make("spring", -5, -1, 0, map);
        Drawn("image", 0, 0, spring);
        // The two ends are scene roots, not children of spring, half a unit either side of it;
        // core, under spring, gets them as joint and jointF.
        var ends = new[] { Drawn("springA", -5.5f, -1), Drawn("springB", -4.5f, -1) };
        foreach (var end in ends) With<Rigidbody2D>(end);
        var core = Make("core", 0, 0, 0, spring);
        With<Rigidbody2D>(core);
        With<myJoint>(core, j => { j.joint = ends[0]; j.jointF = ends[1]; j.strength = 20; });

        var nervousPoint = Drawn("lamp", -7, 0);
        With<Rigidbody2D>(nervousPoint);
        With<PointNervous>(nervousPoint, p => { p.quakeObject = map; p.nervous = 1.5f; });
    }
}
