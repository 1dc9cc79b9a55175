// Plays the host's part, as the engine's editor would: builds the game's one scene in code, for
// whatever scene name is loaded. Blank textures and clips stand in for the art.
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// The level name is not used. "main", "shop" or any other loaded name rebuilds this same
    /// scene, after the engine has removed every object of the last one.
    /// </summary>
    public static void Build(string level)
    {
        // With orthographicSize 5 on a 480 pixel screen, one world unit is 240 / 5 = 48 pixels.
        // The 800 pixel width then spans about 16.7 units, with x from about -8.3 to 8.3.
        Screen.width = 800;
        Screen.height = 480;
        GameObject eye = Scene.Put("Main Camera", 0f, 0f, 1f, 1f);
        eye.tag = "MainCamera";
        eye.transform.position = new Vector3(0f, 0f, -10f);
        eye.AddComponent<Camera>().orthographicSize = 5f;
        foreach (string pet in new string[] { "Dog", "Cat", "Owl", "Turtle" })
        {
            GameObject prefab = Scene.Put(pet, 0f, 0f, 1.5f, 1.5f);
            Animation clips = prefab.AddComponent<Animation>();
            foreach (string clip in new string[] { "Walk ", "Idle ", "Talk ", "Jump " })
            {
                // Each name is the clip word, its trailing space and the pet, as in "Idle Dog".
                // anim plays "Idle " plus the object's name with "(Clone)" removed, so a copy
                // named "Dog(Clone)" finds these clips.
                clips.AddClip(new AnimationClip(), clip + pet);
            }
            // The clip is 1 s long, and anim's talk lasts until it stops playing, which is 30
            // frames.
            prefab.AddComponent<AudioSource>().clip = new AudioClip(pet + " sound", 1f);
            prefab.AddComponent<Collider>();
            prefab.AddComponent<anim>();
            prefab.AddComponent<anim2>();
            // The engine calls Start only for enabled scripts, so JumpTest records its ground
            // height only once it is enabled.
            prefab.AddComponent<JumpTest>().enabled = false;
            // Adding it as a resource takes the prefab out of the scene, so only its copies run
            // frames. The pet name is also the path it is loaded by.
            Resources.Add(pet, prefab);
        }
        Scene.Put("Runner", -5f, -3.5f, 1f, 1f).AddComponent<@char>().run = true;
        Scene.Put("Stander", 5f, 2f, 1f, 1f).AddComponent<@char>();

        GameObject spawner = Scene.Put("Baloon", 3f, -3.5f, 1f, 1f);
        baloon balloons = spawner.AddComponent<baloon>();
        balloons.ori = true;
        // The sizes differ: 26 textures, one per letter, and 27 start times in the shared sound.
        balloons.baloonTexture = new Texture[26];
        balloons.baloonSound = new float[27];
        for (int i = 0; i < 27; i++)
        {
            // Letter i of the shared 27 s clip starts at second i.
            balloons.baloonSound[i] = i;
            if (i < 26)
            {
                // Texture i is named by its letter: i = 0 gives "A" and i = 25 gives "Z".
                balloons.baloonTexture[i] = new Texture(((char) ('A' + i)).ToString());
            }
        }
        // AddForce adds force times 0.02 / mass to the velocity, so with mass 0.1 a force of 1
        // adds 0.2 per call.
        spawner.AddComponent<Rigidbody>().mass = 0.1f;
        spawner.AddComponent<Renderer>();
        spawner.AddComponent<Collider>();
        // The clip is 27 s long, so the last start time, 26, still leaves a full second.
        spawner.AddComponent<AudioSource>().clip = new AudioClip("A to Z", 27f);
        GameObject effect = Scene.Put("effect", 0f, 0f, 1f, 1f);
        // Put gave the effect position 0 with no parent, so after parenting its local position is
        // 0. It sits on the spawner at (3, -3.5), and its scale follows the spawner's.
        effect.transform.parent = spawner.transform;
        // While inactive, it and its scripts take no part in frames.
        effect.SetActive(false);

        // A panel is as wide as its size and half as high: 4 gives a 4 by 2 box at (0, 1.5).
        class_tween welcome = Scene.Panel("Welcome", 0f, 1.5f, 4f);
        welcome.enable = true;
        welcome.enterRotate = true;
        welcome.life = 3f;
        welcome.exitZoomOut = false;
        welcome.exitZoomIn = true;
        class_tween shop = Scene.Panel("Shop", 0f, 1.5f, 4f);
        shop.enterZoomIn = false;
        shop.enterShow = true;
        class_tween star = Scene.Panel("Star", -5f, 3.5f, 1.5f);
        // The tag and id match those the PointsButton below is given: "points" and 10.
        star.enableOnTag = new string[] { "points" };
        star.enableOnTagId = new float[] { 10f };
        star.life = 2f;
        star.repeat = true;
        TextMesh message = Scene.Put("Message", 0f, -2.5f, 1f, 1f).AddComponent<TextMesh>();

        class_button cat = Scene.Button("CatButton", 0f, 0f);
        cat.positionLeft = true;
        cat.positionTop = true;
        cat.onClickTagStr = "pet";
        cat.onClickTagStrId = "Cat";
        // Prefs are kept across a load, since swapping the scene does not touch them.
        cat.onClickLoad = "main";
        cat.gameObject.AddComponent<AudioSource>().clip = new AudioClip("click", 0.5f);
        class_button points = Scene.Button("PointsButton", 0f, 0f);
        points.positionRight = true;
        points.positionTop = true;
        points.offset = new Vector2(-1f, 0f);
        points.onClickTag = "points";
        points.onClickTagId = 10f;
        points.onClickTag1 = "music";
        points.onClickTagId1 = 1f;
        // These are parallel arrays of one length, where entry i pairs tag, id and texture, as in
        // "music", 1 and the note texture.
        points.textureTag = new string[] { "music", "points" };
        points.textureId = new float[] { 1f, 10f };
        points.textureImage = new Texture[] { new Texture("note"), new Texture("coin") };
        class_button buy = Scene.Button("BuyButton", 0f, 0f);
        buy.positionBottom = true;
        buy.onClickPassingTag = "points";
        buy.onClickPassingValue = 3f;
        buy.onClickPassingText = message;
        // "shop" also rebuilds this scene, since Build ignores the name.
        buy.onClickLoad = "shop";
        class_button park = Scene.Button("ParkButton", -3f, -1.5f);
        park.onClickTagStr = "level";
        // This stores under the tag "level", the same tag GoButton has as its onClickLoadTag.
        park.onClickTagStrId = "park";
        Scene.Button("GoButton", -1.5f, -1.5f).onClickLoadTag = "level";
        class_button links = Scene.Button("LinksButton", 1.5f, -1.5f);
        // OpenURL only logs the address.
        links.onClickURL = "example.org";
        links.onClickFB = "kidspets";
        class_tween own = links.gameObject.AddComponent<class_tween>();
        own.enable = true;
        own.exitZoomOut = false;
        own.exitHide = true;
        class_button show = Scene.Button("PanelButton", 3f, -1.5f);
        show.objectTweenEnable = new class_tween[] { shop };
        // SendMessage calls a public method of this name on each script of the welcome panel that
        // has one, and skips the others.
        show.onClickMessage = "Hide";
        show.onClickMessageOjbect = welcome.gameObject;
        class_button wipe = Scene.Button("ResetButton", 0f, 0f);
        wipe.positionRight = true;
        wipe.positionBottom = true;
        wipe.debugDeleteSave = true;
    }

    /// <summary>
    /// Every object has z 0 and z scale 1, so two boxes overlap in z whenever they meet in x and y.
    /// </summary>
    private static GameObject Put(string name, float x, float y, float width, float height)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, 0f);
        obj.transform.localScale = new Vector3(width, height, 1f);
        return obj;
    }

    private static class_tween Panel(string name, float x, float y, float size)
    {
        GameObject panel = Scene.Put(name, x, y, size, size / 2f);
        panel.AddComponent<Renderer>();
        return panel.AddComponent<class_tween>();
    }

    private static class_button Button(string name, float x, float y)
    {
        GameObject button = Scene.Put(name, x, y, 1f, 1f);
        button.AddComponent<Renderer>();
        return button.AddComponent<class_button>();
    }
}
