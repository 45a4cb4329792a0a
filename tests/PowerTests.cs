/*
 * Checks the powers used during play: the robot transformation, rewarded-video rewards, laser
 * lights, grenade, knife, trap, ragdoll, tap-to-face and the guns. Play sets a level up and
 * presses Play. LoadVideo requests a rewarded ad so that the next watch-video button has one
 * ready; as the knife check shows, a button with none ready grants nothing. Most checks land just
 * before and just after a delay runs out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerTests : GameTest
{
    static void LoadVideo() { AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId); }
    static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }
    static RobotTransformation Rt() { return Find<RobotTransformation>("GameManager"); }
    static GameSetup Play(int level = 1)
    {
        GameSetup gs = level > 1 ? Level(level) : PlayGame();
        gs.btn_Play();
        return gs;
    }

    [Fact] // level 1 unbought: unlock panel only; level 2: robot 3.5 s on, prisoner 1 s after prisoner()
    public void RobotTransformationAndBack()
    {
        GameSetup gs = Play();
        // On level 1 the robot is not bought, so the button opens the unlock panel and no
        // transformation follows.
        Click(Rt().transformationBtn);
        Assert.True(Rt().UnlockMonster.activeSelf && !Rt().transCharacter.activeSelf);
        Run(4);
        Assert.False(gs.Playerhulk.activeSelf);

        gs = Play(2);
        RobotTransformation rt = Rt();
        GameObject p = gs.player, robot = gs.Playerhulk;
        // Position (100, 0, 5) and health 60 are set so the robot can be seen to take both over.
        p.transform.position = new Vector3(100, 0, 5);
        p.GetComponent<HealthManager>().currentHealth = 60;
        // The click stops time, hides the controls and shows the transformation. The robot
        // replaces the prisoner between 3.4 and 3.6 s, after which time runs again.
        Click(rt.transformationBtn);
        Assert.Equal(0, Time.timeScale);
        Assert.True(rt.transCharacter.activeSelf);
        Assert.False(gs.controls.activeSelf);
        Run(3.4f);
        Assert.False(robot.activeSelf);
        Run(0.2f);
        Assert.True(robot.activeSelf && !p.activeSelf);
        Assert.Equal(new Vector3(100, 0, 5), robot.transform.position);
        Assert.Equal(60, robot.GetComponent<HealthManager>().currentHealth);
        // The minimap and every enemy now follow the robot, and Robo = 1 records the form.
        Assert.Same(robot, rt.Map.m_Target);
        Assert.All(Enemies(), e => Assert.Same(robot, e.GetComponent<EnemyAI>().target));
        Assert.Equal(1, PlayerPrefs.GetInt("Robo"));
        Assert.True(rt.Jump.activeSelf && rt.Fire.activeSelf && rt.Clap.activeSelf && rt.prisonertransformationBtn.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Changing back takes about one second. It returns the enemy targets and Robo to the
        // prisoner and restores the prisoner's buttons.
        Click(rt.prisonertransformationBtn);
        Run(0.9f);
        Assert.True(robot.activeSelf);
        Run(0.2f);
        Assert.True(p.activeSelf && !robot.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Robo"));
        Assert.All(Enemies(), e => Assert.Same(p, e.GetComponent<EnemyAI>().target));
        Assert.True(rt.transformationBtn.activeSelf && rt.Gun.activeSelf);

        Click(rt.transformationBtn);
        Run(3.6f);
        // Calling Transformation while the robot is out brings the prisoner back just as the
        // button does.
        rt.Transformation();
        Run(3.6f);
        Assert.True(p.activeSelf && !robot.activeSelf);
        Assert.Same(p, rt.Map.m_Target);
        Assert.Equal(0, PlayerPrefs.GetInt("Robo"));
        Assert.All(Enemies(), e => Assert.Same(p, e.GetComponent<EnemyAI>().target));
        AssertNoException();
    }

    [Fact] // after a restart: each video grants its own reward once; the jump video leaves the lasers on
    public void WatchVideoButtonsGrantTheChosenReward()
    {
        // Restarting first means the rewards are checked on a freshly loaded scene.
        Click(Play(2).pauseDialogue, "RestartBtn");
        Run(1.6f);
        GameSetup gs = Find<GameSetup>("GameManager");
        gs.btn_Play();
        RobotTransformation rt = Rt();
        KnifeAttack ka = Find<KnifeAttack>("GameManager");
        GameObject jumpVideo = rt.rewarded_jump_button;
        // The jump video needs no LoadVideo. A step later time runs, the jump button is shown and
        // the video button is destroyed, which the == check reports through UnityEngine.Object's
        // operator rather than as a null reference.
        Click(jumpVideo);
        Run(EngineHost.StepLength);
        Assert.Equal(1, Time.timeScale);
        Assert.True(rt.jumpbtn.activeSelf);
        Assert.True(jumpVideo == null);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("healthlight").Length);

        // The knife button grants nothing until a video has been requested.
        Click(ka.knife_btn);
        Assert.False(gs.knife.activeSelf);
        LoadVideo();
        Click(ka.knife_btn);
        Assert.True(gs.knife.activeSelf);

        LoadVideo();
        Click(GameObject.Find("HealthVideoBtn"));
        Assert.Equal(120, gs.player.GetComponent<HealthManager>().currentHealth);

        LoadVideo();
        Click(rt.hulk_panel, "WatchVideoBtn");
        Run(3.6f);
        Assert.True(gs.Playerhulk.activeSelf);

        Find<HandlingRewarded>("GameManager").WatchVideoToIncreaseTime();
        LoadVideo();
        rt.WatchRewardedVideo();
        Assert.Equal(1, Time.timeScale);

        LoadVideo();
        // On level 2 the skip video selects and opens level 3 and loads it within 5.2 s. On level
        // 5 it leads to city level 1 instead.
        Click(gs.GotoNextLevelPanel, "WatchVideoBtn");
        Assert.Equal(3, LevelSelection.LevelSelect);
        Assert.Equal(3, PlayerPrefs.GetInt("Mission1LevelOpen"));
        Run(5.2f);
        Assert.Equal("Level 03", Find<GameSetup>("GameManager").levelNoText.text);

        LoadVideo();
        Click(Level(5).GotoNextLevelPanel, "WatchVideoBtn");
        Run(5.2f);
        gs = Find<GameSetup>("GameManager");
        Assert.Equal("Level 01", gs.levelNoText.text);
        Assert.Equal(GameSetup.messagesCity[0], gs.missionStatement.text);
        AssertNoException();
    }

    [Fact]
    public void LaserLightsOff()
    {
        // Robo = 1 starts the game as the robot. The laser video also refills the stamina bar from
        // 0.2 to 1.
        PlayerPrefs.SetInt("Robo", 1);
        GameSetup gs = Play();
        LaserRewardedVideo lrv = Find<LaserRewardedVideo>("GameManager");
        GameObject[] lights = GameObject.FindGameObjectsWithTag("healthlight");
        Assert.Equal(3, lights.Length);
        Rt().StaminaBar.fillAmount = 0.2f;
        // The laser button stops time and opens a panel, and back closes it. The video switches
        // every light off and hides both the panel and the button.
        Click(lrv.Laser_light_btn);
        Assert.Equal(0, Time.timeScale);
        Assert.True(lrv.LaserPanel.activeSelf);
        Click(lrv.LaserPanel, "BackBtn");
        Assert.False(lrv.LaserPanel.activeSelf);
        Click(lrv.Laser_light_btn);
        Click(lrv.LaserPanel, "WatchVideoBtn");
        Assert.All(lights, l => Assert.False(l.activeSelf));
        Assert.True(!lrv.LaserPanel.activeSelf && !lrv.Laser_light_btn.activeSelf && gs.controls.activeSelf);
        Assert.Equal(1, Rt().StaminaBar.fillAmount);

        // With DisableLaser set, a new game holds no laser lights at all.
        PlayerPrefs.SetInt("DisableLaser", 1);
        Play();
        Click(Find<LaserRewardedVideo>("GameManager").Laser_light_btn);
        Assert.Empty(GameObject.FindGameObjectsWithTag("healthlight"));
        AssertNoException();
    }

    [Fact]
    public void GrenadePanelThrowFuseAndBlast()
    {
        GameSetup gs = Play();
        GernadeAttack ga = Find<GernadeAttack>("Player");
        // The level 1 grenade button pauses, opens a panel and sends an analytics event; back
        // resumes time.
        Click(ga.gernade_btn_lvl1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(ga.gernadePanel.activeSelf);
        Assert.True(Sent("UINavigation:GernadePanelLevel1:PanelOpened"));
        Click(ga.gernadePanel, "BackBtn");
        Assert.Equal(1, Time.timeScale);

        GameObject[] en = Enemies();
        // Enemy 0 is placed nearer the throw point than enemy 1, so only the first should be in
        // the blast.
        en[0].transform.position = new Vector3(0, 0, 11);
        en[1].transform.position = new Vector3(0, 0, 15);
        gs.gun.SetActive(true); gs.knife.SetActive(true); gs.rifle.SetActive(true);
        Assert.True(ga.grenade_attackBtn.activeSelf);
        // Throwing hides all three weapons and spawns the grenade at (0, 1, 8), and the throw flag
        // clears by 1.1 s.
        Click(ga.grenade_attackBtn);
        Assert.False(gs.gun.activeSelf || gs.knife.activeSelf || gs.rifle.activeSelf);
        Animator anim = gs.player.GetComponent<Animator>();
        Assert.True(anim.GetBool("gernade_throw"));
        GameObject grenade = GameObject.Find("Grenade(Clone)");
        Assert.Equal(new Vector3(0, 1, 8), grenade.transform.position);
        Run(1.1f);
        Assert.False(anim.GetBool("gernade_throw"));
        // The blast comes between 2.9 and 3.1 s after the throw. The grenade is then gone and an
        // explosion exists; enemy 0 is dead with one target counted, and enemy 1 keeps 100.
        Run(1.8f);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Run(0.2f);
        Assert.True(grenade == null);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Equal(0, en[0].GetComponent<HealthManager>().currentHealth);
        Assert.Equal(100, en[1].GetComponent<HealthManager>().currentHealth);
        Assert.Equal(1, GamePlay.targetCount);
        AssertNoException();
    }

    [Fact]
    public void KnifeKillsEnemyItTouches()
    {
        GameSetup gs = Play();
        gs.knife.SetActive(true);
        Transform p = gs.player.transform;
        // Far from any enemy the knife hits nothing. Placed 0.5 units off an enemy on x and z, it
        // kills it.
        p.position = new Vector3(-30.5f, -1, -20.5f);
        Run(0.1f);
        ParticleSystem blood = gs.knife.GetComponent<Decrease_Enemy_Health_on_knife>().bloodparticle;
        Assert.False(blood.isPlaying);
        Assert.Equal(0, GamePlay.targetCount);
        GameObject e = Enemies()[0];
        p.position = e.transform.position + new Vector3(-0.5f, -1, -0.5f);
        Run(0.1f);
        Assert.Equal(0, e.GetComponent<HealthManager>().currentHealth);
        Assert.Equal(1, GamePlay.targetCount);
        // The hit spawns a playing copy of the blood particles at the enemy and leaves the knife's
        // own system idle.
        ParticleSystem clone = GameObject.Find("BloodParticle(Clone)").GetComponent<ParticleSystem>();
        Assert.True(clone.isPlaying && !blood.isPlaying);
        Assert.Equal(e.transform.position, clone.transform.position);
        AssertNoException();
    }

    [Fact]
    public void TrapKillsAllEnemiesWhenPlayerEnters()
    {
        GameSetup gs = Play();
        GameObject[] en = Enemies();
        Vector3 trap = GameObject.Find("Trap").transform.position, was = en[0].transform.position;
        // An enemy inside the trap sets nothing off; only the player does. Then every enemy dies
        // with deathMode 1, and all four count as targets.
        en[0].transform.position = trap;
        Run(0.1f);
        en[0].transform.position = was;
        Assert.All(en, e => Assert.Equal(100, e.GetComponent<HealthManager>().currentHealth));
        gs.player.transform.position = trap;
        Run(0.1f);
        Assert.All(en, e => Assert.Equal(1, e.GetComponent<Animator>().GetInteger("deathMode")));
        Assert.All(en, e => Assert.Equal(0, e.GetComponent<HealthManager>().currentHealth));
        Assert.Equal(4, GamePlay.targetCount);
        AssertNoException();
    }

    [Fact]
    public void RagdollOnAndOff()
    {
        PlayGame();
        GameObject body = new GameObject("Ragdoll");
        body.transform.position = new Vector3(50, 0, 50);
        body.AddComponent<Rigidbody>();
        CapsuleCollider capsule = body.AddComponent<CapsuleCollider>();
        Animator anim = body.AddComponent<Animator>();
        Rigidbody[] parts = new[] { "Spine", "Arm", "Leg" }.Select(n =>
        {
            GameObject part = new GameObject(n);
            part.transform.SetParent(body.transform);
            return part.AddComponent<Rigidbody>();
        }).ToArray();
        RagdollEffect ragdoll = body.AddComponent<RagdollEffect>();
        Run(0.1f);
        // Turning it on switches the animator and capsule off, makes the root body kinematic and
        // lets the limbs go loose. Turning it off reverses all of it.
        ragdoll.RagdollStatus(true);
        Assert.False(anim.enabled || capsule.enabled);
        Assert.True(body.GetComponent<Rigidbody>().isKinematic);
        Assert.All(parts, r => Assert.False(r.isKinematic));
        ragdoll.RagdollStatus(false);
        Assert.True(anim.enabled && capsule.enabled);
        Assert.False(body.GetComponent<Rigidbody>().isKinematic);
        Assert.All(parts, r => Assert.True(r.isKinematic));
        AssertNoException();
    }

    [Fact]
    public void TapEnemyToFaceIt()
    {
        GameSetup gs = Play();
        Transform p = gs.player.transform;
        Quaternion r = p.rotation;
        // A tap that hits no enemy leaves the rotation as it was.
        EngineHost.Tap(new Vector3(40, 40, 0));
        Run(0.1f);
        Assert.Equal(r, p.rotation);
        GameObject e = GameObject.Find("Enemy1_1");
        GameObject hand = new GameObject("TabHand");
        hand.transform.SetParent(e.transform);
        gs.player.GetComponent<LookAtClick>().tutorialScene = true;
        // A tap on Enemy1_1 turns the player to face it, with forward about (-0.6, 0, 0.8), a unit
        // vector since 0.36 + 0.64 = 1. In tutorial mode the hand hint under the enemy is also
        // hidden.
        EngineHost.Tap(new Vector3(-15, 20, 0));
        Run(0.1f);
        Assert.True(Vector3.Distance(new Vector3(-0.6f, 0, 0.8f), p.forward) < 0.01f);
        Assert.False(hand.activeSelf);
        AssertNoException();
    }

    [Fact]
    public void GunPanelAndFiring()
    {
        GameSetup gs = Play();
        gs.knife.SetActive(true);
        // The gun button gives the pistol and drops the knife, or gives the rifle once CityLevel
        // is 1.
        Click(gs.lvl1_2_gun_btn);
        Assert.True(gs.gun.activeSelf && !gs.knife.activeSelf);
        PlayerPrefs.SetInt("CityLevel", 1);
        Click(gs.lvl1_2_gun_btn);
        Assert.True(gs.rifle.activeSelf);
        gs.UseGunInLevel3Panel.SetActive(true);
        gs.ClearUI();
        Time.timeScale = 0;
        // Back on the level 3 gun panel restores time, the controls and the fire button; one press
        // then fires one shot.
        Click(gs.UseGunInLevel3Panel, "BackBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.True(gs.controls.activeSelf);
        Assert.True(gs.firing_btn.activeSelf);
        Click(gs.firing_btn);
        Assert.Equal(1, gs.gunhandler.shotsFired);
        AssertNoException();
    }
}
