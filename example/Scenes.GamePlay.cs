// The "GamePlay" scene: the prison levels 1 to 5, the prisoner and the robot, and the game's UI.
// Everything with a collider stands apart (colliders are spheres around object positions), so
// nothing touches at load: level i lies around x = 100 * i, its spawn point at (100 i, 0, 0), its
// enemies along z = 20, its key at (100 i - 10, 0, -10) and its door at (100 i + 10, 0, -10).
using UnityEngine;

public static partial class Scenes
{
    static void BuildGamePlay()
    {
        // Keep the name "GameManager": HealthManager, CutsceneController and HealthRewardedVideo
        // reach GameSetup through GameObject.Find with that name, so the game-wide scripts all sit
        // on this one object.
        GameObject gm = Obj("GameManager");
        gm.AddComponent<AudioSource>();
        GameSetup gs = gm.AddComponent<GameSetup>();
        GamePlay gp = gm.AddComponent<GamePlay>();
        RobotTransformation rt = gm.AddComponent<RobotTransformation>();
        gm.AddComponent<FightingSystem>();
        gm.AddComponent<JoystickEvent>();
        HandlingRewarded hr = gm.AddComponent<HandlingRewarded>();
        // Each chained assignment stores one component both on HandlingRewarded and in a local
        // used for later wiring, so both references point to the same instance.
        LaserRewardedVideo lrv = hr.LRV = gm.AddComponent<LaserRewardedVideo>();
        Hulk_rewarded_video hulkRV = hr.Hrv = gm.AddComponent<Hulk_rewarded_video>();
        hr.HealthRV = gm.AddComponent<HealthRewardedVideo>();
        // Overrides the class default of 50, so a completed health video passes 20 to
        // GameSetup.HealthIncrement.
        hr.HealthRV.healthAmount = 20;
        hr.trv = gm.AddComponent<TimerRewardedVideo>();
        KnifeAttack ka = hr.KA = gm.AddComponent<KnifeAttack>();
        // HandlingRewarded and LaserRewardedVideo share the one RobotTransformation.
        hr.Rb = lrv.Rb = rt;
        hr.GS = gs;

        // High above the first spawn point, looking straight down: a tap at screen point (x, y)
        // hits what stands at world (x, _, y).
        gs.PlayerCam = At("PlayerCam", null, new Vector3(0, 50, 0), true, "MainCamera");
        gs.PlayerCam.transform.eulerAngles = new Vector3(90, 0, 0);
        gs.PlayerCam.AddComponent<Camera>();

        // The prisoner (GameSetup.Awake puts both forms on the spawn point). Its held weapons are
        // off until taken; the grenade leaves from 8 units ahead, outside its blast radius (5).
        GameObject prisoner = Obj("Player", null, true, "Player");
        prisoner.AddComponent<CapsuleCollider>();
        // Health starts at the default 100, and the "Player" tag makes this object's death call
        // GameSetup.GameOver.
        prisoner.AddComponent<HealthManager>();
        // A one-second mono clip: 44100 samples at 44100 Hz, not streamed.
        prisoner.AddComponent<CharacterPlay>().collectionSound = AudioClip.Create("collection", 44100, 1, 44100, false);
        prisoner.AddComponent<LookAtClick>();
        prisoner.AddComponent<Animator>();
        prisoner.AddComponent<AudioSource>();
        GernadeAttack ga = prisoner.AddComponent<GernadeAttack>();
        Obj("BodyMesh", prisoner.transform);
        Obj("ActionCam", prisoner.transform, false);
        // At sets world positions. The prisoner still stands at the origin, so these points are
        // also the local offsets the held objects keep when the prisoner is moved.
        Vector3 hand = new Vector3(0.5f, 1, 0.5f);
        GameObject knife = At("Knife", prisoner.transform, hand, false);
        knife.AddComponent<BoxCollider>();
        // The particle system sits on its own root object, so it does not move with the knife.
        knife.AddComponent<Decrease_Enemy_Health_on_knife>().bloodparticle = Obj("BloodParticle").AddComponent<ParticleSystem>();
        GameObject gun = At("Gun", prisoner.transform, hand, false), rifle = At("Rifle", prisoner.transform, hand, false);
        // Knife, gun and rifle are each one object shared by three scripts.
        // KnifeAttack.ButtonFunction_CollectedKnife turns the gun and rifle off and the knife on.
        gs.knife = ka.knife = ga.knife = knife;
        gs.gun = ka.gun = ga.gun = gun;
        gs.rifle = ka.rifle = ga.rifle = rifle;
        // ThrowGrenade.throwgrenade spawns the prefab at this child's position and rotation, so
        // each grenade leaves along the prisoner's facing.
        ga.TG = At("GrenadeThrowPoint", prisoner.transform, new Vector3(0, 1, 8)).AddComponent<ThrowGrenade>();
        ga.TG.grenadePrefab = GrenadePrefab();
        ga.grenadeThrowDuration = 1;

        // The robot, also named and tagged "Player": off unless "Robo" is 1.
        GameObject robot = Obj("Player", null, false, "Player");
        // FindGameObjectWithTag returns only active objects. While the robot stays off, the
        // "Player" lookups in FightingSystem and JoystickEvent find the prisoner.
        robot.AddComponent<CapsuleCollider>();
        robot.AddComponent<HealthManager>();
        Obj("ActionCam", robot.transform, false);
        // GameSetup and RobotTransformation are given the same two objects for the two forms.
        gs.player = rt.basicCharacter = prisoner;
        gs.Playerhulk = rt.basicRobot = robot;
        rt.transCharacter = Obj("TransCharacter", null, false);

        // Spawn points and levels: level i+1 holds its enemies, its key and its door.
        GameObject[] spawns = gs.PlayerSpawnPoints = new GameObject[5], levels = gs.Levels = new GameObject[5];
        GameObject[] keys = gp.keys = new GameObject[5], doors = gp.destinations = new GameObject[5];
        Transform spawnRoot = Obj("PlayerSpawnPoints").transform, levelRoot = Obj("Levels").transform;
        for (int i = 0; i < 5; i++)
        {
            // Levels sit 100 units apart, at x = 0, 100, 200, 300 and 400.
            float x = 100 * i;
            spawns[i] = At("SpawnPoint" + i, spawnRoot, new Vector3(x, 0, 0));
            levels[i] = At("Level" + (i + 1), levelRoot, new Vector3(x, 0, 0));
            // Level 1 has four enemies and the others three each, 16 in all.
            for (int k = 0; k < (i == 0 ? 4 : 3); k++)
            {
                // Enemy k stands at x - 15 + 10 k: level 1 gets x = -15, -5, 5 and 15, and level 3
                // gets 185, 195 and 205. The "Enemy" tag makes each death add one to
                // GamePlay.targetCount.
                GameObject enemy = At("Enemy" + (i + 1) + "_" + (k + 1), levels[i].transform, new Vector3(x - 15 + 10 * k, 0, 20), true, "Enemy");
                enemy.AddComponent<CapsuleCollider>();
                enemy.AddComponent<HealthManager>();
                enemy.AddComponent<Animator>();
                // Every enemy starts with the prisoner as its target, and EnemyAI.UpdateTarget can
                // change it later.
                enemy.AddComponent<EnemyAI>().target = prisoner;
            }
            // Level 1's key lands at (-10, 0, -10). Pickup leaves it inactive and tags it "key".
            keys[i] = Pickup("KeyModel" + (i + 1), levels[i].transform, new Vector3(x - 10, 0, -10), "key");
            Obj("KeyMesh", keys[i].transform);
            // Doors carry the "destination" tag and start inactive, like keys.
            doors[i] = Pickup("Door" + (i + 1), levels[i].transform, new Vector3(x + 10, 0, -10), "destination");
        }

        // The trap is a root object, not a child of any level.
        GameObject trap = At("Trap", null, new Vector3(-30, 0, -20));
        trap.AddComponent<BoxCollider>();
        trap.AddComponent<DestroyEnemyOnColl>();
        // Three lights at x = -20, 0 and 20, raised to y = 3 and tagged "healthlight", with no
        // components.
        for (int j = 0; j < 3; j++) At("LaserLight" + (j + 1), null, new Vector3(-20 + 20 * j, 3, -30), true, "healthlight");
        GameObject cutscene = gs.cutscene = gp.Cutscene = Obj("Cutscene", null, false);
        // PlayCutScene waits these 3 seconds of scaled time, then may call GameSetup.LevelFinish
        // before it turns the cutscene off.
        cutscene.AddComponent<CutsceneController>().duration = 3;

        // The camera's height of 80 matches its starting y.
        MiniMapCameraFollow miniMapCam = At("MiniMapCamera", null, new Vector3(0, 80, 0)).AddComponent<MiniMapCameraFollow>();
        // Both forms are listed, and the followed target starts as the prisoner.
        miniMapCam.player = new[] { prisoner.transform, robot.transform };
        miniMapCam.target = prisoner.transform;
        miniMapCam.height = 80;
        // The map stub keeps only m_Target.
        rt.Map = Obj("MiniMap").AddComponent<bl_MiniMap>();

        // ---- UI: the controls and the top bar are GameSetup's GamePlayObjects (shown by Play) ----
        Transform canvas = Obj("Canvas").transform;
        // The controls and the top bar both start inactive.
        GameObject controls = gs.controls = Obj("Controls", canvas, false), topBar = Obj("TopBar", canvas, false);
        gs.GamePlayObjects = new[] { controls, topBar };
        // An empty array, not null.
        gs.otherUIObjects = new GameObject[0];
        Transform c = controls.transform, t = topBar.transform;
        // The joystick stub's enable flag starts true.
        gs.Joystic = Obj("Joystick", c).AddComponent<EasyJoystick>();
        rt.Punch = BtnObj("PunchBtn", c, true);
        rt.Kick = BtnObj("KickBtn", c, true);
        // One button object serves three fields. It stays off until
        // Hulk_rewarded_video.jump_and_destroy turns it on and destroys RewardedJumpBtn.
        rt.Jump = rt.jumpbtn = hulkRV.jumpbtn = BtnObj("JumpBtn", c, false);
        rt.Fire = BtnObj("FireBtn", c, false);
        rt.Clap = BtnObj("ClapBtn", c, false);
        // Handlers given to BtnObj run in the order listed.
        rt.transformationBtn = BtnObj("TransformBtn", c, true, rt.hulk_panel_true);
        rt.prisonertransformationBtn = BtnObj("PrisonerTransformBtn", c, false, rt.prisoner);
        rt.Gun = gs.lvl1_2_gun_btn = BtnObj("GunBtn", c, true, gs.lvl1_2_gun_panel_opened);
        gs.firing_btn = BtnObj("FiringBtn", c, true, gs.Firing);
        rt.Gernade = ga.gernade_btn_lvl1 = BtnObj("GrenadeBtn", c, true, ga.GernadeAttacklevel3);
        ga.grenade_attackBtn = BtnObj("GrenadeAttackBtn", c, true, ga.GrenadeAttacktrue, ga.gernadeAnim_true, ga.throwgrenade);
        // The video handler runs before rt.WatchRewardedVideo, because listeners fire in the order
        // they were added.
        rt.Knife = ka.knife_btn = BtnObj("KnifeBtn", c, true, hr.WatchVideotoUseKnife, rt.WatchRewardedVideo);
        // KnifeAttack.CollectedKnife turns this button off and KnifeBtn on.
        ka.video_knife_button = BtnObj("VideoKnifeBtn", c, true, hr.WatchVideoToCollectKnife, rt.WatchRewardedVideo);
        // Stays off until KnifeAttack.ButtonFunction_CollectedKnife turns it on.
        ka.knife_attack_btn = BtnObj("KnifeAttackBtn", c, false);
        rt.rewarded_jump_button = hulkRV.rewarded_jump_button = BtnObj("RewardedJumpBtn", c, true, hr.WatchVideoTojump, rt.WatchRewardedVideo);
        lrv.Laser_light_btn = BtnObj("LaserBtn", c, true, lrv.Laser_panel_True);
        // Not stored anywhere: only its click handler matters, as with BonusBtn.
        BtnObj("HealthVideoBtn", c, true, hr.WatchVideoToincreaseHealth);
        BtnObj("BonusBtn", c, true, gs.btn_Bonus);
        gs.pauseButton = BtnObj("PauseButton", t, true, gs.Pause);
        gs.targetText = Txt("TargetText", t);
        gs.cashTexts = new[] { Txt("CashText", t) };
        gs.instructionText = Txt("InstructionText", t);
        rt.StaminaBar = Img("StaminaBar", t);
        // GamePlay keeps the text's GameObject, not the Text component.
        gp.InstText = Txt("InstText", canvas, false).gameObject;

        // Dialogs: children of "Dialogues" (GameSetup turns them all off for the next level).
        Transform d = Obj("Dialogues", canvas).transform;
        gs.Dialogues = d.gameObject;
        // The only dialog active at load. Its PlayBtn calls gs.btn_Play.
        GameObject mission = gs.missionStatementDialogue = Obj("MissionStatementDialogue", d);
        gs.levelNoText = Txt("LevelNoText", mission.transform);
        gs.missionStatement = Txt("MissionStatementText", mission.transform);
        BtnObj("PlayBtn", mission.transform, true, gs.btn_Play);
        GameObject pause = gs.pauseDialogue = Obj("PauseDialogue", d, false);
        BtnObj("ResumeBtn", pause.transform, true, gs.Resume);
        BtnObj("RestartBtn", pause.transform, true, gs.btn_restart);
        // Several dialogs hold children with the same names (RestartBtn, MainMenuBtn, BackBtn,
        // WatchVideoBtn), which are told apart only by their parent.
        BtnObj("MainMenuBtn", pause.transform, true, gs.btn_main);
        BtnObj("HowToPlayBtn", pause.transform, true, gs.HowToPlay);
        GameObject success = gs.successDialogue = Obj("SuccessDialogue", d, false);
        gs.successCoinText = Txt("SuccessCoinText", success.transform);
        gs.GameCompleteFinal = Txt("GameCompleteFinal", success.transform);
        // The rate-us and more-apps buttons start inactive inside the success dialog.
        gs.RateUs = BtnObj("RateUsBtn", success.transform, false, gs.rate_us);
        gs.MoreFun = BtnObj("MoreFunBtn", success.transform, false, gs.more_apps);
        BtnObj("NextBtn", success.transform, true, gs.btn_next);
        BtnObj("MainMenuBtn", success.transform, true, gs.btn_main);
        GameObject gameOver = gs.gameOverDialogue = Obj("GameOverDialogue", d, false);
        // Revive calls gs.ShowRevivePanel, and the revive panel's own WatchVideoBtn below calls
        // gs.ShowRewarded.
        BtnObj("ReviveBtn", gameOver.transform, true, gs.ShowRevivePanel);
        BtnObj("RestartBtn", gameOver.transform, true, gs.btn_restart);
        BtnObj("MainMenuBtn", gameOver.transform, true, gs.btn_main);
        BtnObj("UnlockAllMonstersBtn", gameOver.transform, true, gs.Unlock_all_monsters_ButtonPressed);
        gs.crashDialogue = Obj("CrashDialogue", d, false);
        BtnObj("RestartBtn", gs.crashDialogue.transform, true, gs.btn_restart);
        gs.RevivePanel = Obj("RevivePanel", d, false);
        BtnObj("WatchVideoBtn", gs.RevivePanel.transform, true, gs.ShowRewarded);
        GameObject nextOffer = gs.GotoNextLevelPanel = Obj("GotoNextLevelPanel", d, false);
        BtnObj("WatchVideoBtn", nextOffer.transform, true, hr.WatchVideotoMoveNextLevel, rt.WatchRewardedVideo);
        BtnObj("CrossBtn", nextOffer.transform, true, gs.CrossClicked);
        gs.UseGunInLevel3Panel = Obj("UseGunInLevel3Panel", d, false);
        BtnObj("BackBtn", gs.UseGunInLevel3Panel.transform, true, gs.lvl1_2_gun_panel_back);
        gs.Lvl4and5Statement = Obj("Lvl4and5Statement", d, false);
        BtnObj("BackBtn", gs.Lvl4and5Statement.transform, true, gs.btn_BonusBackPanel);
        GameObject hulkPanel = rt.hulk_panel = Obj("HulkPanel", d, false);
        BtnObj("WatchVideoBtn", hulkPanel.transform, true, hr.WatchVideoToTranform, rt.WatchRewardedVideo);
        BtnObj("BackBtn", hulkPanel.transform, true, rt.hulk_panel_back);
        GameObject laserPanel = lrv.LaserPanel = Obj("LaserPanel", d, false);
        BtnObj("WatchVideoBtn", laserPanel.transform, true, lrv.DisableLaserButtonPressed);
        BtnObj("BackBtn", laserPanel.transform, true, lrv.laser_panel_false);
        ga.gernadePanel = Obj("GrenadePanel", d, false);
        ga.GrenadePanelText = Txt("GrenadePanelText", ga.gernadePanel.transform);
        BtnObj("BackBtn", ga.gernadePanel.transform, true, ga.GernadeAttacklevel3backBtn);
        rt.UnlockMonster = Obj("UnlockMonsterPanel", d, false);
        BtnObj("UnlockBtn", rt.UnlockMonster.transform, true, rt.UnlockHulkButtonPressed);
        gs.loading = Obj("Loading", d, false);
        // The loading bar is an Image inside the loading object.
        gs.LoadingBar = Img("LoadingBar", gs.loading.transform);
        gs.DiscountDialog = Obj("DiscountDialog", d, false);
        gs.howToPlay = Obj("HowToPlay", d, false);
        // This lambda only hides the panel. The pause dialog's HowToPlayBtn calls gs.HowToPlay.
        BtnObj("BackBtn", gs.howToPlay.transform, true, () => gs.howToPlay.SetActive(false));

        // The gun stub counts each Shoot_true call in shotsFired.
        gs.gunhandler = gun.AddComponent<HWRWeaponSystem.GunHanddle>();
        // Two blank textures and a new material.
        gs.playerTextures = new Texture[] { new Texture2D(), new Texture2D() };
        gs.playerMaterial = new Material();
        gs.maxBullet = 30;
    }

    // A key or a door: off until its level's goal shows it.
    static GameObject Pickup(string name, Transform level, Vector3 position, string tag)
    {
        // Keys and doors start inactive. bl_MiniMapItem.DestroyItem removes only that component,
        // not the object.
        GameObject go = At(name, level, position, false, tag);
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<bl_MiniMapItem>();
        return go;
    }

    // The grenade prefab (its fuse and blast in GrenadeFunctionality) and its explosion effect.
    static GameObject GrenadePrefab()
    {
        // The explosion is made first so the grenade's GrenadeFunctionality can hold it as
        // ExplosionEffect.
        GameObject explosion = EngineHost.Prefab("Explosion");
        explosion.AddComponent<ParticleSystem>();
        GameObject grenade = EngineHost.Prefab("Grenade");
        grenade.AddComponent<SphereCollider>();
        grenade.AddComponent<GrenadeFunctionality>().ExplosionEffect = explosion;
        return grenade;
    }
}
