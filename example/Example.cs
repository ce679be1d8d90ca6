// Plays Unity's part: builds scenes and prefabs, runs frames, presses keys, reports contacts, prints results.
using System;
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Photon.Pun;
using Photon.Chat.Demo;
using Object = UnityEngine.Object;

public static class Example
{
    static readonly GameObject explosion = Asset("explosion"), muzzleFlash = Asset("muzzleFlash");
    public static readonly healAbility heal = new();
    /// <summary>
    /// An activeTime of 1 is 50 frames at the stub's 0.02 s step; the turret test expects it gone
    /// between 1 and 1.1 s after the press.
    /// </summary>
    public static readonly turretScript turret = new() { turret = Asset("turret"), activeTime = 1 };
    public static readonly landmineAbilityScript landmine = new() { landmine = Asset("landmine") };
    public static readonly shieldBubbleScript shield = new() { shield = Asset("shield") };

    /// <summary>
    /// Inactive, so Engine.Live, FindObjectOfType and FindGameObjectsWithTag pass over it; each
    /// name used matches a prefabs key registered in the static constructor.
    /// </summary>
    static GameObject Asset(string name) => new GameObject(name) { activeSelf = false };

    // The arena's prefabs, by name.
    static Example()
    {
        // Each builder runs on a fresh object at the origin before PhotonNetwork.Instantiate
        // places and rotates it, and Instantiate adds a PhotonView when the builder gave none.
        PhotonNetwork.prefabs["explosion"] = g => g.AddComponent<explosionScript>().explosionSize = 3;
        // Both carry nothing but their Transform and the PhotonView that Instantiate adds.
        PhotonNetwork.prefabs["muzzleFlash"] = PhotonNetwork.prefabs["shield"] = g => { };
        PhotonNetwork.prefabs["landmine"] = g =>
        {
            mineObjScript m = g.AddComponent<mineObjScript>();
            (m.rb, m.speed, m.exploEffect) = (g.AddComponent<Rigidbody>(), 500, explosion);
        };
        PhotonNetwork.prefabs["turret"] = g =>
        {
            // The collider keeps the default radius 0.5, so OverlapSphere can reach the turret,
            // while a Physics.Raycast from the turret's own centre passes over it because the ray
            // starts inside.
            g.AddComponent<Collider>();
            turretBrain b = g.AddComponent<turretBrain>();
            (b.HP, b.damage, b.fireRate, b._fireRate, b.turretScripObj, b.muzzleFlash) = (50, 10, 0.25f, 0.25f, turret, muzzleFlash);
            (b.turretPivot, b.visibilityPoint) = (Make("pivot", default, g.transform), g.transform);
            // The pivot and gunPoint are made while the turret is still at the origin, so world
            // zero becomes local zero and both follow the turret once Instantiate moves it;
            // gunPoint hangs off the pivot, so it also follows the pivot's rotation.
            b.gunPoint = Make("gunPoint", default, b.turretPivot.transform).transform;
        };
    }

    /// <summary>
    /// The tuple assigns left to right, so the parent is set first and position is taken as a world
    /// point, then stored relative to that parent; a radius of zero or less adds no collider.
    /// </summary>
    public static GameObject Make(string name, Vector3 position = default, Transform parent = null, float radius = 0)
    {
        GameObject g = new GameObject(name);
        (g.transform.parent, g.transform.position) = (parent, position);
        if (radius > 0)
        {
            g.AddComponent<Collider>().radius = radius;
        }
        return g;
    }

    /// <summary>
    /// Checks done before each frame, so a condition already true runs none; after 1000 frames (20
    /// s of stub time) it stops without reporting, so callers must check the outcome themselves.
    /// </summary>
    public static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Engine.Frame();
        }
    }

    // mine: the local player's own tank.
    public static Tonkmovement Tank(string name, Vector3 position, bool mine)
    {
        // The root gets a radius-1 collider and the Player tag; top is a child holding the aiming
        // scripts, and both objects get a PhotonView with the same IsMine.
        GameObject tank = Make(name, position, null, 1), top = Make("top", position, tank.transform);
        tank.tag = "Player";
        tank.AddComponent<PhotonView>().IsMine = top.AddComponent<PhotonView>().IsMine = mine;
        Tonkmovement t = tank.AddComponent<Tonkmovement>();
        (t.HP, t.rb) = (100, tank.AddComponent<Rigidbody>());
        // gunPoint sits 1.5 ahead on z and turretSpawn 3 along x, both children, so they move with
        // the tank.
        t.gunPoint = Make("gunPoint", position + new Vector3(0, 0, 1.5f), tank.transform).transform;
        t.turretSpawn = Make("turretSpawn", position + new Vector3(3, 0, 0), tank.transform).transform;
        materialSwap swap = tank.AddComponent<materialSwap>();
        (swap.mr, swap.redMat) = (tank.AddComponent<MeshRenderer>(), new Material { name = "red" });
        // Slot 1 starts as blue; the tests expect only tanks not owned locally to show redMat
        // there after a frame.
        swap.mr.materials = new[] { new Material(), new Material { name = "blue" } };
        // aim is a separate root object, so moving or turning the tank leaves it alone; both
        // rotation scripts share it as their target.
        top.AddComponent<turretRotateScript>().targ = top.AddComponent<topTankRot>().targ = Make("aim", position).transform;
        // The kill text sits on the tank root, so own.GetComponent<TMP_Text>() reads it.
        killTextScript hud = tank.AddComponent<killTextScript>();
        (hud.statTracker, hud.killText) = (new statTracker(), tank.AddComponent<TMP_Text>());
        return t;
    }

    public static mouseSensScript Options()
    {
        // maxValue 200 matters because the stub Slider clamps: with its default max of 1, a
        // sensitivity of 100 or 150 would read back as 1.
        mouseSensScript sens = Make("options").AddComponent<mouseSensScript>();
        (sens.sensSlider = sens.gameObject.AddComponent<Slider>()).maxValue = 200;
        // One frame runs the script's Awake, Start and Update; each call leaves a new options
        // object, so a second call reads whatever was saved.
        Engine.Frame();
        return sens;
    }

    public static subLevelPostGame PostGame(int kills, int coins, float maxValue)
    {
        // Locked here; the test expects None once the post-game scene has run its course.
        Engine.NewScene();
        Cursor.lockState = CursorLockMode.Locked;
        subLevelPostGame post = Make("postGame").AddComponent<subLevelPostGame>();
        (post.statTracker, post.levelText, post.subLevelText) = (new() { kills = kills, coins = coins }, Make("level").AddComponent<TMP_Text>(), Make("sublevel").AddComponent<TMP_Text>());
        (post.subLevelBar = post.gameObject.AddComponent<Slider>()).maxValue = maxValue;
        // Index 1, loading, is what Main and the test read afterwards; MenuManager.Instance is set
        // only when a frame runs its Awake.
        Make("menus").AddComponent<MenuManager>().menus = new[] { Make("title"), Make("loading") };
        return post;
    }

    public static ChatGui Chat(params string[] channels)
    {
        Engine.NewScene();
        ChatGui gui = Make("chat").AddComponent<ChatGui>();
        gui.CurrentChannelText = gui.gameObject.AddComponent<Text>();
        Make("appIdChecker").AddComponent<ChatAppIdCheckerUI>().Description = Make("description").AddComponent<Text>();
        foreach (string channel in channels)
        {
            // One selector per name, each with a child label Text, named at once before any frame;
            // FindObjectOfType<ChannelSelector>() then returns the first name's selector.
            ChannelSelector selector = Make("selector").AddComponent<ChannelSelector>();
            Make("label", default, selector.transform).AddComponent<Text>();
            selector.SetChannel(channel);
        }
        return gui;
    }

    public static void Main()
    {
        Engine.NewScene();
        // The wall lies off the line from the turret spawn point (3,0,0) to the enemy at (0,0,10).
        Make("wall", new Vector3(-6, 0, 5), null, 1);
        Tonkmovement own = Tank("own", default, true), enemy = Tank("enemy", new Vector3(0, 0, 10), false);
        topTankRot top = own.GetComponentInChildren<topTankRot>();
        // Euler(0,90,0) is a 90-degree yaw, turning forward from +z to +x.
        top.targ.rotation = Quaternion.Euler(0, 90, 0);
        // Only own reacts to E: the enemy's view is not mine, and the && stops before its null
        // ability is read.
        foreach (Ability a in new Ability[] { heal, turret, landmine, shield })
        {
            (own.ability, own.GetComponent<killTextScript>().statTracker.kills) = (a, 2);
            Engine.Frame(KeyCode.E);
            // The root of the newest object names what the press built: for the turret the last
            // object made is gunPoint, whose root is the turret.
            Transform newest = Engine.objects.Last().transform.root;
            Console.WriteLine($"{a.GetType().Name}: HP {own.HP}, newest {newest.name} {newest.position}");
        }
        mineObjScript mine = Object.FindObjectOfType<mineObjScript>();
        mine.transform.position = new Vector3(0, 0, 8.5f);
        // Contact hands the enemy's collider straight to the mine's OnTriggerEnter; the move to z
        // 8.5 sets only where the mine is when it reacts.
        Engine.Contact(mine.gameObject, enemy.GetComponent<Collider>());
        Engine.Frame();
        Console.WriteLine($"mine {mine.rb.velocity} hits the enemy: HP {enemy.HP}");
        Make("jumpPad").AddComponent<jumppadScript>().jumpStrength = 12;
        // objects.Last() is the jump pad just made.
        Engine.Contact(Engine.objects.Last(), own.GetComponent<Collider>());
        // Runs until the turret is destroyed, one second of activeTime after it spawned.
        RunUntil(() => Object.FindObjectOfType<turretBrain>() == null);
        Console.WriteLine($"turret gone at {Time.time:0.00}s: enemy HP {enemy.HP}, {enemy.GetComponent<MeshRenderer>().materials[1].name}; own kills {own.GetComponent<TMP_Text>().text}, top {top.transform.forward}, jump {own.rb.velocity}");
        // The second Options() builds a new slider that reads the value changeSens saved.
        mouseSensScript sens = Options();
        Console.Write($"sensitivity {sens.sensSlider.value}, ");
        sens.sensSlider.value = 150;
        sens.changeSens();
        Console.WriteLine(Options().sensSlider.value);

        subLevelPostGame post = PostGame(3, 2, 100);
        // Runs frames until the post-game code calls PhotonNetwork.LeaveRoom.
        RunUntil(() => PhotonNetwork.leftRoom);
        Console.WriteLine($"EXP {post.EXP}, level {post.levelText.text}, {post.subLevelText.text}; at {Time.time:0.00}s {Cursor.lockState}, {PhotonNetwork.levelToLoad}, {MenuManager.Instance.menus[1].activeSelf}");

        ChatGui gui = Chat("general", "help");
        Text description = Object.FindObjectOfType<ChatAppIdCheckerUI>().Description;
        // This frame runs ChatGui.Start, which creates chatClient; channels can be filled only
        // after it.
        Engine.Frame();
        Console.WriteLine(description.text);
        PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat = "chat";
        gui.chatClient.PublicChannels["general"] = new() { Senders = { "ann" }, Messages = { "gg" } };
        Engine.Frame();
        // Clicks the first selector, the one named general.
        Object.FindObjectOfType<ChannelSelector>().OnPointerClick(null);
        Console.WriteLine($"'{description.text}' {gui.selectedChannelName}: {gui.CurrentChannelText.text}");
    }
}
