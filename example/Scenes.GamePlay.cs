// The "GamePlay" scene: the prison levels 1 to 5, the prisoner and the robot, and the game's UI.
// Everything with a collider stands apart (colliders are spheres around object positions), so
// nothing touches at load: level i lies around x = 100 * i, its spawn point at (100 i, 0, 0), its
// enemies along z = 20, its key at (100 i - 10, 0, -10) and its door at (100 i + 10, 0, -10).
using UnityEngine;

public static partial class Scenes
{
    static void BuildGamePlay()
    {
        // High above the first spawn point, looking straight down: a tap at screen point (x, y)
        // hits what stands at world (x, _, y).
        Camera playerCam = MainCamera("PlayerCam", new Vector3(0, 50, 0), new Vector3(90, 0, 0));

        GameObject gm = Obj("GameManager");
        gm.AddComponent<AudioSource>();
        GameSetup gs = gm.AddComponent<GameSetup>();
        GamePlay gp = gm.AddComponent<GamePlay>();
        RobotTransformation rt = gm.AddComponent<RobotTransformation>();
        gm.AddComponent<FightingSystem>();
        gm.AddComponent<JoystickEvent>();
        HandlingRewarded hr = gm.AddComponent<HandlingRewarded>();
        LaserRewardedVideo lrv = gm.AddComponent<LaserRewardedVideo>();
        Hulk_rewarded_video hulkRV = gm.AddComponent<Hulk_rewarded_video>();
        HealthRewardedVideo healthRV = gm.AddComponent<HealthRewardedVideo>();
        healthRV.healthAmount = 20;
        TimerRewardedVideo timerRV = gm.AddComponent<TimerRewardedVideo>();
        KnifeAttack ka = gm.AddComponent<KnifeAttack>();

        // The prisoner (GameSetup.Awake puts both forms on the spawn point). Its held weapons are
        // off until taken; the grenade leaves from 8 units ahead, outside its blast radius (5).
        GameObject prisoner = Obj("Player", null, true, "Player");
        prisoner.AddComponent<CapsuleCollider>();
        prisoner.AddComponent<HealthManager>();
        prisoner.AddComponent<CharacterPlay>().collectionSound = Clip("collection");
        prisoner.AddComponent<LookAtClick>();
        prisoner.AddComponent<Animator>();
        prisoner.AddComponent<AudioSource>();
        GernadeAttack ga = prisoner.AddComponent<GernadeAttack>();
        Obj("BodyMesh", prisoner.transform).AddComponent<MeshRenderer>();
        Obj("ActionCam", prisoner.transform, false);
        GameObject knife = At("Knife", prisoner.transform, new Vector3(0.5f, 1, 0.5f), false);
        knife.AddComponent<BoxCollider>();
        knife.AddComponent<Decrease_Enemy_Health_on_knife>().bloodparticle = Obj("BloodParticle").AddComponent<ParticleSystem>();
        GameObject gun = At("Gun", prisoner.transform, new Vector3(0.5f, 1, 0.5f), false);
        GameObject rifle = At("Rifle", prisoner.transform, new Vector3(0.5f, 1, 0.5f), false);
        ThrowGrenade throwGrenade = At("GrenadeThrowPoint", prisoner.transform, new Vector3(0, 1, 8)).AddComponent<ThrowGrenade>();
        throwGrenade.grenadePrefab = GrenadePrefab();

        // The robot, also named and tagged "Player": off unless "Robo" is 1.
        GameObject robot = Obj("Player", null, false, "Player");
        robot.AddComponent<CapsuleCollider>();
        robot.AddComponent<HealthManager>();
        Obj("ActionCam", robot.transform, false);
        GameObject transCharacter = Obj("TransCharacter", null, false);

        // Spawn points and levels: level i+1 holds its enemies, its key and its door (both off
        // until GamePlay shows them). Level 1 has 4 enemies, the others 3.
        GameObject[] spawns = new GameObject[5], levels = new GameObject[5], keys = new GameObject[5], doors = new GameObject[5];
        Transform spawnRoot = Obj("PlayerSpawnPoints").transform, levelRoot = Obj("Levels").transform;
        for (int i = 0; i < 5; i++)
        {
            float x = 100 * i;
            spawns[i] = At("SpawnPoint" + i, spawnRoot, new Vector3(x, 0, 0));
            levels[i] = At("Level" + (i + 1), levelRoot, new Vector3(x, 0, 0));
            for (int k = 0; k < (i == 0 ? 4 : 3); k++)
            {
                GameObject enemy = At("Enemy" + (i + 1) + "_" + (k + 1), levels[i].transform, new Vector3(x - 15 + 10 * k, 0, 20), true, "Enemy");
                enemy.AddComponent<CapsuleCollider>();
                enemy.AddComponent<HealthManager>();
                enemy.AddComponent<Animator>();
                enemy.AddComponent<EnemyAI>().target = prisoner;
            }
            keys[i] = Pickup("KeyModel" + (i + 1), levels[i].transform, new Vector3(x - 10, 0, -10), "key");
            Obj("KeyMesh", keys[i].transform);
            doors[i] = Pickup("Door" + (i + 1), levels[i].transform, new Vector3(x + 10, 0, -10), "destination");
        }

        GameObject trap = At("Trap", null, new Vector3(-30, 0, -20));
        trap.AddComponent<BoxCollider>();
        trap.AddComponent<DestroyEnemyOnColl>();
        for (int j = 0; j < 3; j++) At("LaserLight" + (j + 1), null, new Vector3(-20 + 20 * j, 3, -30), true, "healthlight");
        GameObject cutscene = Obj("Cutscene", null, false);
        cutscene.AddComponent<CutsceneController>().duration = 3;

        MiniMapCameraFollow miniMapCam = At("MiniMapCamera", null, new Vector3(0, 80, 0)).AddComponent<MiniMapCameraFollow>();
        miniMapCam.gameObject.AddComponent<Camera>();
        miniMapCam.player = new[] { prisoner.transform, robot.transform };
        miniMapCam.target = prisoner.transform;
        miniMapCam.height = 80;
        bl_MiniMap map = Obj("MiniMap").AddComponent<bl_MiniMap>();

        // ---- UI: the controls and the top bar are GameSetup's GamePlayObjects (shown by Play) ----
        Transform canvas = Obj("Canvas").transform;
        GameObject controls = Obj("Controls", canvas, false), topBar = Obj("TopBar", canvas, false);
        Transform c = controls.transform, t = topBar.transform;
        EasyJoystick joystick = Obj("Joystick", c).AddComponent<EasyJoystick>();
        GameObject punchBtn = BtnObj("PunchBtn", c, true), kickBtn = BtnObj("KickBtn", c, true);
        GameObject jumpBtn = BtnObj("JumpBtn", c, false), fireBtn = BtnObj("FireBtn", c, false), clapBtn = BtnObj("ClapBtn", c, false);
        GameObject transformBtn = BtnObj("TransformBtn", c, true, rt.hulk_panel_true);
        GameObject prisonerBtn = BtnObj("PrisonerTransformBtn", c, false, rt.prisoner);
        GameObject gunBtn = BtnObj("GunBtn", c, true, gs.lvl1_2_gun_panel_opened);
        GameObject firingBtn = BtnObj("FiringBtn", c, false, gs.Firing);
        GameObject grenadeBtn = BtnObj("GrenadeBtn", c, true, ga.GernadeAttacklevel3);
        GameObject grenadeVideoBtn = BtnObj("GrenadeVideoBtn", c, true);
        GameObject grenadeAttackBtn = BtnObj("GrenadeAttackBtn", c, false, ga.GrenadeAttacktrue, ga.gernadeAnim_true, ga.throwgrenade);
        GameObject knifeBtn = BtnObj("KnifeBtn", c, true, hr.WatchVideotoUseKnife, rt.WatchRewardedVideo);
        GameObject videoKnifeBtn = BtnObj("VideoKnifeBtn", c, true, hr.WatchVideoToCollectKnife, rt.WatchRewardedVideo);
        GameObject knifeAttackBtn = BtnObj("KnifeAttackBtn", c, false);
        GameObject rewardedJumpBtn = BtnObj("RewardedJumpBtn", c, true, hr.WatchVideoTojump, rt.WatchRewardedVideo);
        GameObject laserBtn = BtnObj("LaserBtn", c, true, lrv.Laser_panel_True);
        BtnObj("HealthVideoBtn", c, true, hr.WatchVideoToincreaseHealth);
        BtnObj("BonusBtn", c, true, gs.btn_Bonus);
        GameObject pauseBtn = BtnObj("PauseButton", t, true, gs.Pause);
        gs.targetText = Txt("TargetText", t);
        gs.cashTexts = new[] { Txt("CashText", t) };
        gs.instructionText = Txt("InstructionText", t);
        gs.healthProgress = Img("HealthBar", t);
        rt.StaminaBar = Img("StaminaBar", t);
        gp.InstText = Txt("InstText", canvas, false).gameObject;

        // Dialogs: children of "Dialogues" (GameSetup turns them all off for the next level); only
        // the mission statement shows at the start.
        Transform d = Obj("Dialogues", canvas).transform;
        GameObject mission = Obj("MissionStatementDialogue", d);
        gs.levelNoText = Txt("LevelNoText", mission.transform);
        gs.missionStatement = Txt("MissionStatementText", mission.transform);
        BtnObj("PlayBtn", mission.transform, true, gs.btn_Play);
        GameObject pause = Obj("PauseDialogue", d, false);
        BtnObj("ResumeBtn", pause.transform, true, gs.Resume);
        BtnObj("RestartBtn", pause.transform, true, gs.btn_restart);
        BtnObj("MainMenuBtn", pause.transform, true, gs.btn_main);
        BtnObj("HowToPlayBtn", pause.transform, true, gs.HowToPlay);
        GameObject success = Obj("SuccessDialogue", d, false);
        gs.successCoinText = Txt("SuccessCoinText", success.transform);
        gs.GameCompleteFinal = Txt("GameCompleteFinal", success.transform);
        gs.RateUs = BtnObj("RateUsBtn", success.transform, false, gs.rate_us);
        gs.MoreFun = BtnObj("MoreFunBtn", success.transform, false, gs.more_apps);
        BtnObj("NextBtn", success.transform, true, gs.btn_next);
        BtnObj("MainMenuBtn", success.transform, true, gs.btn_main);
        GameObject gameOver = Obj("GameOverDialogue", d, false);
        BtnObj("ReviveBtn", gameOver.transform, true, gs.ShowRevivePanel);
        BtnObj("RestartBtn", gameOver.transform, true, gs.btn_restart);
        BtnObj("MainMenuBtn", gameOver.transform, true, gs.btn_main);
        BtnObj("UnlockAllMonstersBtn", gameOver.transform, true, gs.Unlock_all_monsters_ButtonPressed);
        GameObject crash = Obj("CrashDialogue", d, false);
        BtnObj("RestartBtn", crash.transform, true, gs.btn_restart);
        GameObject revive = Obj("RevivePanel", d, false);
        BtnObj("WatchVideoBtn", revive.transform, true, gs.ShowRewarded);
        GameObject nextOffer = Obj("GotoNextLevelPanel", d, false);
        BtnObj("WatchVideoBtn", nextOffer.transform, true, hr.WatchVideotoMoveNextLevel, rt.WatchRewardedVideo);
        BtnObj("CrossBtn", nextOffer.transform, true, gs.CrossClicked);
        GameObject useGun = Obj("UseGunInLevel3Panel", d, false);
        BtnObj("BackBtn", useGun.transform, true, gs.lvl1_2_gun_panel_back);
        GameObject bonus = Obj("Lvl4and5Statement", d, false);
        BtnObj("BackBtn", bonus.transform, true, gs.btn_BonusBackPanel);
        GameObject hulkPanel = Obj("HulkPanel", d, false);
        BtnObj("WatchVideoBtn", hulkPanel.transform, true, hr.WatchVideoToTranform, rt.WatchRewardedVideo);
        BtnObj("BackBtn", hulkPanel.transform, true, rt.hulk_panel_back);
        GameObject laserPanel = Obj("LaserPanel", d, false);
        BtnObj("WatchVideoBtn", laserPanel.transform, true, lrv.DisableLaserButtonPressed);
        BtnObj("BackBtn", laserPanel.transform, true, lrv.laser_panel_false);
        GameObject grenadePanel = Obj("GrenadePanel", d, false);
        ga.GrenadePanelText = Txt("GrenadePanelText", grenadePanel.transform);
        BtnObj("BackBtn", grenadePanel.transform, true, ga.GernadeAttacklevel3backBtn);
        GameObject unlockMonster = Obj("UnlockMonsterPanel", d, false);
        BtnObj("UnlockBtn", unlockMonster.transform, true, rt.UnlockHulkButtonPressed);
        GameObject loading = Obj("Loading", d, false);
        gs.LoadingBar = Img("LoadingBar", loading.transform);

        // ---- inspector fields ----
        gs.Dialogues = d.gameObject;
        gs.missionStatementDialogue = mission;
        gs.pauseDialogue = pause;
        gs.successDialogue = success;
        gs.gameOverDialogue = gameOver;
        gs.crashDialogue = crash;
        gs.RevivePanel = revive;
        gs.GotoNextLevelPanel = nextOffer;
        gs.UseGunInLevel3Panel = useGun;
        gs.Lvl4and5Statement = bonus;
        gs.loading = loading;
        gs.DiscountDialog = Obj("DiscountDialog", d, false);
        gs.howToPlay = Obj("HowToPlay", d, false);
        gs.timeUpDialogue = Obj("TimeUpDialogue", d, false);
        gs.unlockallmonsters_panel = Obj("UnlockAllMonstersPanel", d, false);
        gs.GamePlayObjects = new[] { controls, topBar };
        gs.otherUIObjects = new GameObject[0];
        gs.controls = controls;
        gs.pauseButton = pauseBtn;
        gs.lvl1_2_gun_btn = gunBtn;
        gs.firing_btn = firingBtn;
        gs.knife_btn = knifeBtn;
        gs.knife_attack_btn = knifeAttackBtn;
        gs.grenade_btn = grenadeBtn;
        gs.grenade_attack_btn = grenadeAttackBtn;
        gs.knife = knife;
        gs.gun = gun;
        gs.rifle = rifle;
        gs.gunhandler = gun.AddComponent<HWRWeaponSystem.GunHanddle>();
        gs.Joystic = joystick;
        gs.player = prisoner;
        gs.Playerhulk = robot;
        gs.cutscene = cutscene;
        gs.PlayerCam = playerCam.gameObject;
        gs.PlayerSpawnPoints = spawns;
        gs.Levels = levels;
        gs.playerTextures = new Texture[] { new Texture2D(), new Texture2D() };
        gs.playerMaterial = new Material();
        gs.maxBullet = 30;

        gp.Cutscene = cutscene;
        gp.keys = keys;
        gp.destinations = doors;

        rt.basicCharacter = prisoner;
        rt.basicRobot = robot;
        rt.transCharacter = transCharacter;
        rt.Map = map;
        rt.hulk_panel = hulkPanel;
        rt.UnlockMonster = unlockMonster;
        rt.Punch = punchBtn;
        rt.Kick = kickBtn;
        rt.Gernade = grenadeBtn;
        rt.Gun = gunBtn;
        rt.Knife = knifeBtn;
        rt.Jump = jumpBtn;
        rt.Fire = fireBtn;
        rt.Clap = clapBtn;
        rt.jumpbtn = jumpBtn;
        rt.rewarded_jump_button = rewardedJumpBtn;
        rt.prisoner_knifeAttack_btn = knifeAttackBtn;
        rt.prisoner_knife = knife;
        rt.video_knife_button = videoKnifeBtn;
        rt.knife_button_level1 = knifeBtn;
        rt.gernadeButtonlvl1 = grenadeBtn;
        rt.gernade_video_button = grenadeVideoBtn;
        rt.firing_btn = firingBtn;
        rt.gun_enable_btn = gunBtn;
        rt.grenade_attack_btn = grenadeAttackBtn;
        rt.gun = gun;
        rt.rifle = rifle;
        rt.transformationBtn = transformBtn;
        rt.prisonertransformationBtn = prisonerBtn;
        rt.GunBtn = gunBtn;

        hr.LRV = lrv;
        hr.Rb = rt;
        hr.Hrv = hulkRV;
        hr.HealthRV = healthRV;
        hr.trv = timerRV;
        hr.KA = ka;
        hr.GS = gs;

        lrv.Rb = rt;
        lrv.Laser_light_btn = laserBtn;
        lrv.LaserPanel = laserPanel;

        hulkRV.jumpbtn = jumpBtn;
        hulkRV.rewarded_jump_button = rewardedJumpBtn;

        ka.knife_btn = knifeBtn;
        ka.video_knife_button = videoKnifeBtn;
        ka.knife = knife;
        ka.knife_attack_btn = knifeAttackBtn;
        ka.gun = gun;
        ka.rifle = rifle;

        ga.gernadePanel = grenadePanel;
        ga.gernade_btn_lvl1 = grenadeBtn;
        ga.gernade_video_button = grenadeVideoBtn;
        ga.grenade_attackBtn = grenadeAttackBtn;
        ga.gun = gun;
        ga.knife = knife;
        ga.rifle = rifle;
        ga.gun_attack_btn = firingBtn;
        ga.knife_attack_btn = knifeAttackBtn;
        ga.knife_btn = knifeBtn;
        ga.gun_btn = gunBtn;
        ga.TG = throwGrenade;
        ga.grenadeThrowDuration = 1;
    }

    // A key or a door: off until its level's goal shows it.
    static GameObject Pickup(string name, Transform level, Vector3 position, string tag)
    {
        GameObject go = At(name, level, position, false, tag);
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<bl_MiniMapItem>();
        return go;
    }

    // The grenade prefab (its fuse and blast in GrenadeFunctionality) and its explosion effect.
    static GameObject GrenadePrefab()
    {
        GameObject explosion = EngineHost.Prefab("Explosion");
        explosion.AddComponent<ParticleSystem>();
        GameObject grenade = EngineHost.Prefab("Grenade");
        grenade.AddComponent<SphereCollider>();
        grenade.AddComponent<GrenadeFunctionality>().ExplosionEffect = explosion;
        return grenade;
    }
}
