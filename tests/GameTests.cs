/*
 * Drives the game's behaviours through the stub engine by hand, with frames, key presses and
 * contacts, then reads their fields back. Each test starts from a fresh scene with own tank at the
 * origin and the enemy 10 units ahead on z, no PlayerPrefs file and leftRoom cleared. The scene
 * list, Time.time, the PhotonNetwork fields and the prefs file are static or on disk and shared,
 * so parallel runs are turned off.
 */
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using Photon.Chat.Demo;
using Xunit;
using static Example;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Tonkmovement own, enemy;

    /// <summary>
    /// xUnit builds a new GameTests for each test, so this setup reruns every time; Time.time is
    /// never reset, so timed tests measure from a saved start.
    /// </summary>
    public GameTests()
    {
        Engine.NewScene();
        System.IO.File.Delete(PlayerPrefs.path);
        PhotonNetwork.leftRoom = false;
        own = Tank("own", default, true);
        enemy = Tank("enemy", new Vector3(0, 0, 10), false);
    }

    /// <summary>
    /// The latest live object of that name, or null if there is none.
    /// </summary>
    static GameObject Spawned(string name) => Engine.objects.LastOrDefault(o => o.name == name && o.activeSelf);

    /// <summary>
    /// Both tanks get the ability, but only own's view is mine; the first live T is found even when
    /// it was made during that same frame.
    /// </summary>
    T Press<T>(Ability ability) where T : Object
    {
        own.ability = enemy.ability = ability;
        Engine.Frame(KeyCode.E);
        return Object.FindObjectOfType<T>();
    }

    [Fact]
    public void ExampleRunsToTheEnd() => Main();

    [Fact]
    public void AbilityKeyHealsOwnTankOncePerPressOnly()
    {
        // Heal acts on the press frame only: own goes from 100 to 150, and the key-less frame
        // after it adds nothing.
        Press<Object>(heal);
        Engine.Frame();
        Assert.Equal((150, 100), (own.HP, enemy.HP));
    }

    [Fact]
    public void LandmineExplodesOnAPlayerOnly()
    {
        mineObjScript mine = Press<mineObjScript>(landmine);
        Engine.Frame();
        // The rock has a collider but no Player tag; the mine should stay at the gunPoint with its
        // owner, a z velocity of 10 and no explosion.
        Engine.Contact(mine.gameObject, Make("rock", default, null, 1).GetComponent<Collider>());
        Assert.Equal((own.gunPoint.position, own.gameObject, 10f, null), (mine.transform.position, mine.owner, mine.rb.velocity.Z, Spawned("explosion")));
        // Touching the enemy should leave an explosion where the mine was and remove the mine's
        // object.
        Engine.Contact(mine.gameObject, enemy.GetComponent<Collider>());
        Assert.Equal((mine.transform.position, false), (Spawned("explosion").transform.position, Engine.objects.Contains(mine.gameObject)));
        // With IsMine false, explode() must spawn no second explosion.
        mine.photonView.IsMine = false;
        mine.explode();
        Assert.Single(Engine.objects, o => o.name == "explosion");
    }

    [Fact]
    public void ExplosionHurtsTanksAndTurretsWithinItsSizeAndATurretAtZeroHPDies()
    {
        // Own at z 3 sits 2.95 from the blast and the enemy 4.05; only own should lose HP, from
        // 100 to 70, and the turret at HP 30, 0.95 away, should be gone.
        own.transform.position = new Vector3(0, 0, 3);
        turretBrain brain = PhotonNetwork.Instantiate("turret", new Vector3(0, 0, 5), Quaternion.identity).GetComponent<turretBrain>();
        brain.HP = 30;
        PhotonNetwork.Instantiate("explosion", new Vector3(0, 0, 5.95f), Quaternion.identity);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal((70, 100, false), (own.HP, enemy.HP, Engine.objects.Contains(brain.gameObject)));
    }

    [Fact]
    public void ShieldAppearsAtGunPoint()
    {
        Press<Object>(shield);
        Assert.Equal(own.gunPoint.position, Spawned("shield").transform.position);
    }

    [Fact]
    public void TurretShootsEnemyNotOwnerNorBehindAWallUntilItsLifetimeEnds()
    {
        float start = Time.time;
        turretBrain brain = Press<turretBrain>(turret);
        // Own tank at the origin lies on the line from the turret at (3,0,0) to this Player-tagged
        // object at (-6,0,0), which is closer than the enemy: 9 against about 10.44.
        Make("hidden", new Vector3(-6, 0, 0), null, 1).tag = "Player";
        RunUntil(() => Spawned("muzzleFlash") != null);
        // At the first muzzle flash one hit of damage 10 has taken the enemy to 90, and own is
        // untouched.
        Assert.Equal((own.turretSpawn.position, own.gameObject, enemy.gameObject, 90, 100), (brain.transform.position, brain.owner, brain.targ, enemy.HP, own.HP));
        // The wall's centre (1.5,0,5) is the midpoint of the line from the turret at (3,0,0) to
        // the enemy at (0,0,10).
        Make("wall", new Vector3(1.5f, 0, 5), null, 1);
        Engine.Frame();
        Engine.Frame();
        Assert.Null(brain.targ);
        RunUntil(() => Object.FindObjectOfType<turretBrain>() == null);
        // activeTime 1 at 0.02 s a frame.
        Assert.InRange(Time.time - start, 1, 1.1f);
    }

    [Fact]
    public void JumpPadLaunchesTaggedTanksOnly()
    {
        GameObject pad = Make("pad"), crate = Make("crate", default, null, 1);
        // The crate is tagged Player but has no Tonkmovement, and the enemy loses its tag; only
        // own should rise, to velocity y 12.
        pad.AddComponent<jumppadScript>().jumpStrength = 12;
        (crate.tag, enemy.gameObject.tag) = ("Player", "");
        foreach (GameObject g in new[] { own.gameObject, enemy.gameObject, crate })
        {
            Engine.Contact(pad, g.GetComponent<Collider>());
        }
        Assert.Equal((12f, 0f), (own.rb.velocity.Y, enemy.rb.velocity.Y));
    }

    [Fact]
    public void OnlyOwnTopTakesItsTargetsRotation()
    {
        topTankRot[] tops = { own.GetComponentInChildren<topTankRot>(), enemy.GetComponentInChildren<topTankRot>() };
        tops[0].targ.rotation = tops[1].targ.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Frame();
        // A 90-degree yaw makes own top's forward about (1,0,0), and adding 0.5 before the cast
        // absorbs float error; the enemy's top still faces +z.
        Assert.Equal((1, 1), ((int)(tops[0].transform.forward.X + 0.5f), (int)tops[1].transform.forward.Z));
    }

    [Fact]
    public void OnlyOtherTanksShowRedMaterial()
    {
        Engine.Frame();
        // Own keeps blue in slot 1; the enemy shows red.
        Assert.Equal(("blue", "red"), (own.GetComponent<MeshRenderer>().materials[1].name, enemy.GetComponent<MeshRenderer>().materials[1].name));
    }

    [Fact]
    public void SensitivityDefaultsTo100AndIsSaved()
    {
        mouseSensScript sens = Options();
        // 100 with no saved prefs, since setup deleted the file.
        Assert.Equal(100, sens.sensSlider.value);
        sens.sensSlider.value = 150;
        sens.changeSens();
        Assert.Equal(150, Options().sensSlider.value);
    }

    [Fact]
    public void KillTextFollowsKills()
    {
        killTextScript hud = own.GetComponent<killTextScript>();
        // The first frame starts the HUD; kills set between frames show on the next.
        Engine.Frame();
        hud.statTracker.kills = 3;
        Engine.Frame();
        Assert.Equal("3", hud.killText.text);
    }

    [Fact]
    public void PostGameFillsBarLevelsUpSavesAndReturnsToMenu()
    {
        // Only the sublevel is stored beforehand: setup deleted the file, so LoadPlayer's level
        // falls back to 1.
        PlayerPrefs.SetFloat("sublevel", 2);
        subLevelPostGame post = PostGame(3, 2, 5);
        float start = Time.time;
        // About two seconds pass before the bar goes above the stored 2.
        RunUntil(() => post.subLevelBar.value > 2);
        Assert.Equal((7f, 2), (post.EXP, (int)(Time.time - start)));
        RunUntil(() => PhotonNetwork.leftRoom);
        post.statTracker.LoadPlayer();
        Assert.Equal(("2", "4", 4f, 2, 4f, 7), (post.levelText.text, post.subLevelText.text, post.subLevelBar.value, post.statTracker.level, post.statTracker.sublevel, (int)(Time.time - start)));
        // Afterwards the cursor is free, level 0 is queued and the loading menu, menus[1], is
        // shown.
        Assert.Equal((CursorLockMode.None, 0, true), (Cursor.lockState, PhotonNetwork.levelToLoad, MenuManager.Instance.menus[1].activeSelf));
    }

    [Fact]
    public void ChannelClickShowsItsMessagesAndUnknownNamesChangeNothing()
    {
        ChatGui gui = Chat("general", "help");
        // This frame runs ChatGui.Start, creating chatClient before a channel is added.
        Engine.Frame();
        gui.chatClient.PublicChannels["general"] = new() { Senders = { "ann", "bob" }, Messages = { "hi", "gg" } };
        ChannelSelector selector = Object.FindObjectOfType<ChannelSelector>();
        selector.OnPointerClick(null);
        // help has no channel and an empty name is rejected, so neither changes the text or the
        // selection.
        gui.ShowChannel("help");
        gui.ShowChannel("");
        Assert.Equal(("general", "general", "ann: hi\nbob: gg"), (selector.GetComponentInChildren<Text>().text, gui.selectedChannelName, gui.CurrentChannelText.text));
    }

    [Fact]
    public void AppIdCheckerWarnsUntilChatAppIdIsSet()
    {
        AppSettings app = PhotonNetwork.PhotonServerSettings.AppSettings;
        // PhotonServerSettings is static and shared by every test, so the id is cleared here.
        app.AppIdChat = null;
        Chat();
        // bare has no Description; FindObjectOfType returns the checker that Chat() made first.
        Make("bare").AddComponent<ChatAppIdCheckerUI>();
        Text description = Object.FindObjectOfType<ChatAppIdCheckerUI>().Description;
        Engine.Frame();
        Assert.StartsWith("<Color=Red>WARNING:", description.text);
        app.AppIdChat = "id";
        Engine.Frame();
        Assert.Equal("", description.text);
    }

    [Fact]
    public void ChatSettingsCarryAppSettings()
    {
        // Port goes from int to ushort, and an empty FixedRegion or Server comes out null.
        Photon.Chat.ChatAppSettings chat = new AppSettings { AppIdChat = "id", FixedRegion = "eu", Server = "ns", Port = 5058 }.GetChatSettings();
        Photon.Chat.ChatAppSettings defaults = new AppSettings { FixedRegion = "", Server = "" }.GetChatSettings();
        Assert.Equal(("id", "eu", "ns", (ushort)5058, null, null), (chat.AppIdChat, chat.FixedRegion, chat.Server, chat.Port, defaults.FixedRegion, defaults.Server));
    }
}
