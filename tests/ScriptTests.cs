/*
 * Tests that build small scenes in code and drive them with simulated frames through EngineHost,
 * checking waypoint movement, minimap following, rotation and toggles, typed story text, the timed
 * mission story, and the menu actions. Each test registers and loads a scene whose builder wires
 * components and assigns them to local variables. It then advances time with Run or Step and
 * asserts on positions, active states and recorded sounds or URLs. Static flags such as
 * GameSetup.isLevelFinish and PlayerSelection.SelectCount are set before loading because they
 * persist between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScriptTests : GameTest
{
    const string Story1 = "Cop: Where is MR. RB \nPrisoner: He is in the city club, catch him if u can.";

    /// <summary>
    /// Registers the builder under a name and build index, then loads it at once, so callers expect
    /// variables assigned inside the builder to be set when this returns.
    /// </summary>
    static void Scene(string name, int index, Action build) { EngineHost.RegisterScene(name, index, build); EngineHost.Load(name); }

    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent); go.SetActive(active);
        return go;
    }

    static Vector3 V(float x, float z) { return new Vector3(x, 0, z); }

    static MoveTowards Mover(Vector3[] points, bool underMovingPoints)
    {
        MoveTowards mover = null;
        Scene("Stage1", 10, () =>
        {
            Transform root = Go("MovingPoints").transform;
            // Creates children Point0, Point1 and so on under MovingPoints, one per position,
            // keeping the same order as the input array.
            Transform[] wp = points.Select((p, i) => { Transform t = Go("Point" + i, root).transform; t.position = p; return t; }).ToArray();
            GameObject car = Go("PoliceCar");
            car.AddComponent<Animation>();
            (mover = car.AddComponent<MoveTowards>()).isMove = true;
            // Chooses between the two ways of giving waypoints: the parent transform, or the
            // inspector array that the fallback test covers.
            if (underMovingPoints) mover.MovingPoints = root; else mover.targertArray = wp;
        });
        return mover;
    }

    static TextTyping Story(string stage, int index, string inspectorText = "")
    {
        TextTyping typing = null;
        Scene(stage, index, () =>
        {
            GameObject panel = Go("StoryPanel");
            typing = panel.AddComponent<TextTyping>();
            typing.StoryText = inspectorText;
            typing.StoryBoard = Go("StoryText", panel.transform).AddComponent<Text>();
            typing.audioSource = panel.AddComponent<AudioSource>();
            typing.clip = AudioClip.Create("typing", 4410, 1, 44100, false);
        });
        return typing;
    }

    [Fact]
    public void MoveTowardsVisitsEachWaypointInOrderThenFinishesLevel()
    {
        // Reset first, because the flag is static and an earlier test may have set it.
        GameSetup.isLevelFinish = false;
        Vector3[] points = { V(0, 2), V(2, 2), V(2, 0) };
        MoveTowards mover = Mover(points, true);
        var order = new List<int>();
        for (int s = 0; s < 150; s++)
        {
            EngineHost.Step();
            // Array.IndexOf compares with Vector3.Equals, which is exact, so a frame is recorded
            // only when the car sits exactly on a waypoint; Distinct then keeps the order of first
            // arrival.
            int i = Array.IndexOf(points, mover.transform.position);
            if (i >= 0) order.Add(i);
        }
        Assert.Equal(new[] { 0, 1, 2 }, order.Distinct());
        Assert.Equal(points[2], mover.transform.position);
        // After the last waypoint the mover is expected to stop, switch to the idle animation and
        // mark the level finished.
        Assert.True(!mover.isMove && mover.GetComponent<Animation>().IsPlaying("idle") && GameSetup.isLevelFinish);
        AssertNoException();
    }

    [Fact]
    public void MiniMapCameraFollowsSelectedPlayerAtFixedHeight()
    {
        PlayerSelection.SelectCount = 1;
        PlayGame();
        MiniMapCameraFollow cam = Find<MiniMapCameraFollow>("MiniMapCamera");
        Transform robot = cam.player[1];
        robot.position = new Vector3(30, 5, -40);
        robot.eulerAngles = new Vector3(0, 90, 0);
        Run(EngineHost.StepLength);
        // The camera copies the robot's x and z but keeps a height of 80, so (30, 5, -40) becomes
        // (30, 80, -40).
        Assert.Equal(new Vector3(30, 80, -40), cam.transform.position);
        Assert.Equal(0, cam.transform.eulerAngles.y, 3);
        // Until rotataion is set, the camera's yaw stays at 0; afterwards it takes the robot's yaw
        // of 90.
        cam.rotataion = true;
        Run(EngineHost.StepLength);
        Assert.Equal(90, cam.transform.eulerAngles.y, 3);
        AssertNoException();
    }

    [Fact]
    public void RotationWhilePaused_ObjectState_LightsHideAfter3s()
    {
        ObjectRotation spin = null, tilted = null; ObjectState state = null; GameObject light = null;
        Scene("Stage1", 10, () =>
        {
            spin = Go("Fan").AddComponent<ObjectRotation>();
            spin.x = true; spin.speed = 90;
            tilted = Go("Wheel").AddComponent<ObjectRotation>();
            tilted.y = true; tilted.speed = 90; tilted.transform.rotation = Quaternion.Euler(30, 0, 0);
            state = Go("Switch").AddComponent<ObjectState>();
            state.specificGameobject = Go("Gate");
            light = Go("SirenLight", null, false);
            Go("Siren").AddComponent<Lightsonoff>().light = light;
        });
        // With the game paused, 0.5 s at speed 90 still gives 45 degrees, so the rotation is
        // expected to ignore timeScale.
        Time.timeScale = 0;
        Run(0.5f);
        Assert.Equal(45, spin.transform.eulerAngles.x, 2);
        // A wheel tilted 30 degrees that spins about its own y axis keeps the same up vector; a
        // spin about world y would move it.
        Assert.Equal(0, Vector3.Distance(Quaternion.Euler(30, 0, 0) * Vector3.up, tilted.transform.up), 3);
        state.ChangeStatus(false);
        Assert.False(state.specificGameobject.activeSelf);
        state.ChangeStatus(true);
        Assert.True(state.specificGameobject.activeSelf);
        Time.timeScale = 1;
        // The light must still be on at 2.9 s and off by 3.1 s, which places the hide at 3 s.
        Run(2.9f);
        Assert.True(light.activeSelf);
        Run(0.2f);
        Assert.False(light.activeSelf);
        AssertNoException();
    }

    [Fact]
    public void TextTypingTypesLevelStoryWithSound_HidesWhenDone_Skip()
    {
        TextTyping t = Story("Stage1", 10);
        // At one character per 0.1 s, 1.02 s shows 10 characters and plays the typing clip 10
        // times.
        Run(1.02f);
        Assert.Equal(Story1.Substring(0, 10), t.StoryBoard.text);
        Assert.Equal(10, t.audioSource.Played.Count(c => c == t.clip));
        Run(Story1.Length * 0.1f - 1);
        Assert.Equal(Story1, t.StoryBoard.text);
        Assert.True(t.gameObject.activeSelf);
        Run(1.2f);
        Assert.False(t.gameObject.activeSelf);

        // Stage6 is built with empty inspector text, yet the story is expected to come from that
        // level's own text.
        t = Story("Stage6", 11);
        Run(EngineHost.StepLength);
        Assert.StartsWith("Cop: Your brother is involved in drug dealing? \nRB: yes.", t.StoryText);
        t.Skip();
        Assert.False(t.gameObject.activeSelf);
        AssertNoException();
    }

    [Fact]
    public void MissionStoryShowsImagesAndTextsByClipLengths_ThenStartsGame_Skip()
    {
        MissionStory story = null; GameObject cam = null;
        // seconds * 1000 samples at 1000 Hz gives a clip exactly that many seconds long.
        AudioClip Clip(string name, int seconds) => AudioClip.Create(name, seconds * 1000, 1, 1000, false);
        Scene("MissionStory", 12, () =>
        {
            GameObject go = Go("Story");
            go.AddComponent<AudioSource>(); story = go.AddComponent<MissionStory>();
            story.Images = new[] { Go("Image1", go.transform, false), Go("Image2", go.transform, false) };
            GameObject[] Texts(int i) => new[] { Go("Text1", story.Images[i].transform, false), Go("Text2", story.Images[i].transform, false) };
            story.text1 = Texts(0); story.text2 = Texts(1);
            story.audioClip1 = new[] { Clip("a1", 1), Clip("a2", 2) }; story.audioClip2 = new[] { Clip("b1", 1), Clip("b2", 1) };
            story.MainCamera = cam = Go("Main Camera", null, false);
        });
        // Shown images, image 1's texts, image 2's texts, then the clip playing.
        string Shown() => string.Concat(story.Images.Concat(story.text1).Concat(story.text2).Select(g => g.activeInHierarchy ? "1" : "0")) + story.GetComponent<AudioSource>().Played.Last().name;
        var seen = new List<string>();
        // Samples are taken at 0.5, 1.5, 2.5, 3.5 and 4.5 s. Image 1's clips last 1 s and 2 s, so
        // a2 covers 1 to 3 s. Image 2's clips last 1 s each and end at 5 s, so the game starts
        // after the sixth second.
        foreach (float t in new[] { 0.5f, 1, 1, 1, 1 }) { Run(t); seen.Add(Shown()); }
        Assert.Equal(new[] { "101000a1", "100100a2", "100100a2", "010010b1", "010001b2" }, seen);
        Assert.False(MissionStory.GameStarted);
        Run(1);
        Assert.True(MissionStory.GameStarted && cam.activeSelf && !story.gameObject.activeSelf);

        // Reloading runs the builder again, and GameStarted is expected to read false again.
        EngineHost.Load("MissionStory");
        Run(0.5f);
        Assert.False(MissionStory.GameStarted);
        story.SkipBtn();
        Assert.True(MissionStory.GameStarted && cam.activeSelf && !story.gameObject.activeSelf);
        AssertNoException();
    }

    [Fact]
    public void MoreAppsRateUsChangeSceneUnlockAllMonsters()
    {
        GameSetup game = PlayGame();
        game.more_apps();
        game.rate_us();
        Assert.Equal(new[] { "https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en",
            "https://play.google.com/store/apps/details?id=com.example.game&hl=en" }, Application.OpenedURLs);
        game.ChangeScene(1);
        Run(EngineHost.StepLength);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // The unlock button is expected to store the flag and open PlayerSelection.
        PlayGame().Unlock_all_monsters_ButtonPressed();
        Run(EngineHost.StepLength);
        Assert.Equal("PlayerSelection", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("gotoPlayerSelection"));
        AssertNoException();
    }

    // Inspector fallbacks: waypoints without MovingPoints, minimap target for no matching player, story of a level without one.
    [Fact]
    public void InspectorWaypointArray_MiniMapKeepsTargetForUnknownSelection_StoryTextForLevelWithoutStory()
    {
        Vector3[] points = { V(3, 0), V(3, 3) };
        MoveTowards mover = Mover(points, false);
        Run(2);
        Assert.Equal(points[1], mover.transform.position);

        // A count of 5 matches no minimap player entry, so the target stays on the object tagged
        // Player.
        PlayerSelection.SelectCount = 5;
        PlayGame();
        Assert.Same(GameObject.FindGameObjectWithTag("Player").transform, Find<MiniMapCameraFollow>("MiniMapCamera").target);
        TextTyping t = Story("Stage3", 14, "Find the key");
        // "Find the key" has 12 characters, so at 0.1 s each it is fully typed by 1.2 s.
        Run(1.3f);
        Assert.Equal("Find the key", t.StoryBoard.text);
        AssertNoException();
    }
}
