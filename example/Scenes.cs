using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The six scenes of the build, created in code with the values the editor would have saved.
/// 0 splash, 1 menu, 2 to 5 the levels: kill all or reach the zone, helicopter, boats, jet.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes[0] = Splash;
        Engine.scenes[1] = Menu;
        Engine.scenes[2] = () => Level(Mission);
        Engine.scenes[3] = () => Level(Heli);
        Engine.scenes[4] = () => Level(Boats);
        Engine.scenes[5] = () => Level(Jet);
    }

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Place(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static void Body(GameObject go, float radius, bool trigger = false)
    {
        Collider collider = go.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
    }

    static void Splash()
    {
        GameObject splash = Make("Splash");
        splash.AddComponent<SplashManager>().loadingSlider = Make("Loading", true, splash).AddComponent<Slider>();
    }

    static void Sound()
    {
        GameObject sound = Make("Sound");
        PlaySound play = sound.AddComponent<PlaySound>();
        play.music = sound.AddComponent<AudioSource>();
        play.buttonSound = new AudioClip { name = "click" };
    }

    static void Menu()
    {
        Sound();
        GameObject menu = Make("Menu");
        MenuGUIManager gui = menu.AddComponent<MenuGUIManager>();
        menu.AddComponent<GUIEvents>();
        MyLevels levels = menu.AddComponent<MyLevels>();
        menu.AddComponent<PromotionScript>().Panel = new GameObject[0];
        gui.MainPanel = Make("MainPanel");
        gui.ModeView = Make("ModeView", false);
        gui.LevelPanel = Make("LevelPanel", false);
        gui.LevelPanel.AddComponent<Image>();
        gui.SettingsPanel = Make("SettingsPanel", false);
        gui.QuitPanel = Make("QuitPanel", false);
        gui.help = Make("Help", false);
        gui.musicOn = Make("MusicOn", true, gui.SettingsPanel);
        gui.musicOff = Make("MusicOff", true, gui.SettingsPanel);
        gui.soundOn = Make("SoundOn", true, gui.SettingsPanel);
        gui.soundOff = Make("SoundOff", true, gui.SettingsPanel);
        gui.TerrainJungle = Make("TerrainJungle");
        gui.TerrainDesert = Make("TerrainDesert");
        gui.lvlImages = new[] { new Sprite { name = "JungleLevels" }, new Sprite { name = "DesertLevels" } };
        levels.levelLocks = new GameObject[4];
        for (int i = 0; i < levels.levelLocks.Length; i++) levels.levelLocks[i] = Make("Lock" + i, true, gui.LevelPanel);
        levels.Loading = Make("Loading");
        gui.LevelLoader = levels.Loading.AddComponent<Slider>();
    }

    /// <summary>
    /// What every level holds: sound, the level's state machine and dialogs, the HQ radio and the
    /// player with the camera rig; then the mission's own objects.
    /// </summary>
    static void Level(System.Action mission)
    {
        Sound();
        GameObject level = Make("Level");
        LevelControl control = level.AddComponent<LevelControl>();
        control.gameStatus = GameStatus.Playing;
        level.AddComponent<GUIEvents>();
        GameScores scores = level.AddComponent<GameScores>();
        control.playDialog = Make("PlayDialog");
        control.joystick = Make("Joystick");
        control.pauseDialog = Make("PauseDialog", false);
        control.clearDialog = Make("ClearDialog", false);
        scores.clearKills = Make("ClearKills", true, control.clearDialog).AddComponent<Text>();
        control.failedDialog = Make("FailedDialog", false);
        scores.failedKills = Make("FailedKills", true, control.failedDialog).AddComponent<Text>();
        control.levelLoadingObj = Make("LevelLoading", false);
        Make("LoadingBar", true, control.levelLoadingObj).AddComponent<Slider>();
        control.Radar = Make("Radar");
        control.Map = Make("Map", false);
        GHQCommunication ghq = Make("GHQ", true, Make("HQ")).AddComponent<GHQCommunication>();
        ghq.radio = ghq.gameObject.AddComponent<AudioSource>();
        ghq.radio.Play();

        GameObject player = Place(Make("Player"), 0, 0, 20);
        player.tag = "Player";
        player.AddComponent<FPSPlayer>();
        Body(player, 1);
        GameObject rig = Make("CameraRig", true, player);
        rig.AddComponent<Animator>().enabled = false;
        GameObject camera = Make("Main Camera", true, rig);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<MotionBlur>().enabled = false;
        mission();
    }

    static void Mission()
    {
        GameObject mission = Place(Make("Mission"), 0, 0, 40);
        MissionCompletionHandler handler = mission.AddComponent<MissionCompletionHandler>();
        handler.trigger = true;
        handler.inst = mission.AddComponent<Instruction>();
        handler.inst.instructionID = 1;
        Body(mission, 2, true);
        handler.Enemies = new[] { Enemy("Enemy1", 0), Enemy("Enemy2", 5) };
    }

    /// <summary>
    /// An enemy facing the player along +z, firing along its own forward.
    /// </summary>
    static GameObject Enemy(string name, float z)
    {
        GameObject enemy = Place(Make(name), 0, 0, z);
        EnemyAttack attack = enemy.AddComponent<EnemyAttack>();
        attack.forward = enemy.transform;
        attack.muzzle = Make("Muzzle", false, enemy);
        attack.bulletTracer = enemy.AddComponent<ParticleEmitter>();
        attack.fireSound = new AudioClip { name = "fire" };
        attack.reloadSound = new AudioClip { name = "reload" };
        enemy.AddComponent<AnimationController>();
        enemy.AddComponent<Animator>();
        return enemy;
    }

    static void Heli()
    {
        HeliMission heli = Make("Heli").AddComponent<HeliMission>();
        heli.HeliFire = Make("HeliFire", false);
        heli.Instruction = Make("Instruction");
        heli.HeliImg = Make("HeliBar");
        heli.HeliImg.AddComponent<Image>();
        heli.HeliCopter = Place(Make("Helicopter"), 0, 30, 60);
        Rigidbody body = heli.HeliCopter.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        heli.Explosion = Make("Explosion", false);
    }

    static void Boats()
    {
        GameObject dock = Place(Make("Dock"), 0, 0, 50);
        BoatMission boats = dock.AddComponent<BoatMission>();
        Body(dock, 3, true);
        boats.Boat = new GameObject[4];
        for (int i = 0; i < boats.Boat.Length; i++)
        {
            boats.Boat[i] = Place(Make("Boat", i == 0), 0, 0, 80);
            Body(boats.Boat[i], 1);
        }
        boats.Instruction = Make("Instruction");
        Body(Place(Make("SoldierGuard"), 0, 0, 100), 1);
    }

    static void Jet()
    {
        GameObject jet = Place(Make("Jet"), 0, 50, 100);
        jet.tag = "Jet";
        Body(jet, 2);
        JetScript script = jet.AddComponent<JetScript>();
        script.Jet = Make("JetBlast", false);
        script.WayPoint = Place(Make("WayPoint"), 0, 50, 0);
        script.WayPoint.AddComponent<WayPointCollider>().Fire = Make("Fire", false, script.WayPoint);
        Body(script.WayPoint, 5, true);
        script.instruct = Make("Instruction");
    }
}
