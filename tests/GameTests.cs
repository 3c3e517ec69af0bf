/*
 * Plays the game frame by frame through the World helpers. StartGame prepares a level, Tap clicks
 * the shown StartPanel to begin a run, Click fires a named button, and Hold drives the mouse the
 * player follows. Results are read from the GameManager.gm flags, the camera and player
 * transforms, PlayerPrefs, and Scenes.View, a text summary of the shown panel. Panels show the
 * saved CurLevel plus one as the level being played.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using PanelName = PanelManager.mSceneNameEnum;

public class GameTests : World
{
    static GameManager Gm => GameManager.gm;
    static float CamZ => Object.FindObjectOfType<CameraMovement>().transform.position.z;
    static string PlayerAt => Object.FindObjectOfType<HandleMovement>().transform.position.ToString();

    /// <summary>
    /// Works only while the StartPanel is the shown panel; the cast fails on any other.
    /// </summary>
    static void Tap() => ((StartPanel)Scenes.Shown()).OnPointerClick(new PointerEventData());

    /// <summary>
    /// Runs the button's listeners directly, found by object name, with no pointer event.
    /// </summary>
    static void Click(string name) => GameObject.Find(name).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Button 0 stays held until a test releases it.
    /// </summary>
    static void Hold(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.SetMouseButton(0, true);
    }

    [Fact]
    public void G1_MainAndRestartLoadSavedLevelPlusOne()
    {
        var loaded = new List<string>();
        try
        {
            // Each registered level only records its loading; the finally block puts back the
            // normal registrations.
            foreach (string s in new[] { "Level1", "Level5" })
            {
                SceneManager.Register(s, () => loaded.Add(s));
            }
            new GameObject("Main", typeof(Main));
            Frames(1);
            // With nothing saved, Main loads Level1; once CurLevel is 4, Main and RestartGame both
            // load Level5.
            PlayerPrefs.SetInt("CurLevel", 4);
            new GameObject("Main", typeof(Main));
            Frames(1);
            GameManager.RestartGame();
            Frames(1);
        }
        finally
        {
            Scenes.Register();
        }
        Assert.Equal(new[] { "Level1", "Level5", "Level5" }, loaded);
    }

    [Fact]
    public void G2_SoundButtonFlipsSwitchMusicAndIcons()
    {
        StartGame();
        PanelManager.mInstance.OpenPanel(PanelName.GamePanel);
        // Switched off while another panel is up, so StartPanel must read the switch when it
        // opens.
        AudioManager.SoundSwitch = false;
        PanelManager.mInstance.OpenPanel(PanelName.StartPanel);
        Assert.Equal("StartPanel: SoundBtn, MusicOffImg", Scenes.View());
        Click("SoundBtn");
        Assert.Equal("StartPanel: SoundBtn, MusicONImg", Scenes.View());
        Assert.True(AudioManager.IsPlayingClip(0));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundSwitch"));
        Frames(1);
        Click("SoundBtn");
        Assert.Equal("StartPanel: SoundBtn, MusicOffImg", Scenes.View());
        Assert.False(AudioManager.IsPlayingClip(0));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundSwitch"));
        // A click during a running shake starts from the bound scale: the button ends at its size.
        Frames(1);
        Click("SoundBtn");
        Frames(20);
        Assert.Equal(Vector3.one, GameObject.Find("SoundBtn").transform.localScale);
    }

    [Fact]
    public void G3_TapStartsGameCameraRunsUntilComplete()
    {
        StartGame();
        Frames(60);
        // Before the tap, the camera holds its start position.
        Assert.Equal(-25.4f, CamZ, 3);
        Assert.Equal(0f, Gm.GetLevelProgress());
        Tap();
        Assert.True(Gm.boolGameStart);
        Assert.Equal("GamePanel", Scenes.Shown().name);
        Frames(10);
        // Ten frames after the tap, the camera has moved 0.8, that is 0.08 a frame.
        Assert.Equal(-24.6f, CamZ, 3);
        Frames(50);
        Assert.True(Gm.boolGameComplete);
        float z = CamZ;
        Frames(5);
        Assert.Equal(z, CamZ);
    }

    [Fact]
    public void G4_GamePanelShowsLevelsAndProgress()
    {
        PlayerPrefs.SetInt("CurLevel", 2);
        StartGame();
        Tap();
        Frames(10);
        // Saved level 2 shows as current 3 and next 4.
        Assert.Equal("GamePanel: GamePanelFill 0.20, GamePanelCurrent \"3\", GamePanelNext \"4\"", Scenes.View());
    }

    [Fact]
    public void G5_HeldPointerPlacesPlayerReleasedItRuns()
    {
        StartGame();
        Tap();
        // On the 1080 by 1920 stub screen, (270, 1440) is viewport (0.25, 0.75).
        Hold(270, 1440);
        Frames(3);
        // Viewport (0.25, 0.75); z is viewport y plus the offset from the camera taken at press, once:
        // the player keeps it while the camera moves 0.08 a step.
        Assert.Equal("(0.25, 0.00, 0.91)", PlayerAt);
        Input.mousePosition = new Vector3(810, 0);
        Frames(1);
        // (810, 0) is viewport (0.75, 0): z falls by the 0.75 drop in y and gains the camera's
        // 0.08 step, 0.91 - 0.75 + 0.08 = 0.24.
        Assert.Equal("(0.75, 0.00, 0.24)", PlayerAt);
        Input.SetMouseButton(0, false);
        Frames(2);
        // Released, the player runs on by itself, 8 further in two frames.
        Assert.Equal("(0.75, 0.00, 8.24)", PlayerAt);
        // Pressed again after the camera advanced: the player stays at its new offset.
        Hold(540, 0);
        Frames(1);
        // 540 of 1080 gives x 0.50.
        Assert.Equal("(0.50, 0.00, 8.24)", PlayerAt);
        Frames(10);
        // Ten frames add 0.8, ten camera steps, so a held player moves with the camera.
        Assert.Equal("(0.50, 0.00, 9.04)", PlayerAt);
    }

    [Fact]
    public void G6_PlayerBehindBackLimitEndsGameRestartReloads()
    {
        PlayerPrefs.SetInt("CurLevel", 4);
        StartGame();
        Tap();
        // Held back as by an obstacle (the engine stand-in has no collisions): at the camera, behind its back limit.
        Object.FindObjectOfType<HandleMovement>().transform.position = new Vector3(0, 0, CamZ);
        Frames(1);
        Assert.True(Gm.boolGameOver);
        // The game-over text shows the level played: saved 4 plus one.
        Assert.Equal("GameOverPanel: RestartBtn, LevelText \"第 5 关\"", Scenes.View());
        float z = CamZ;
        Frames(2);
        Assert.Equal(z, CamZ);
        GameManager old = Gm;
        Click("RestartBtn");
        Frames(1);
        Assert.Equal("StartPanel", Scenes.Shown().name);
        // old == null uses Unity's destroyed-object equality: the restart replaced the GameManager
        // with one that has not started.
        Assert.True(old == null && !Gm.boolGameStart);
        // The new run is not judged against the old run's back limit.
        Tap();
        Frames(1);
        Assert.False(Gm.boolGameOver);
    }

    [Fact]
    public void G7_FinishCompletesLevelRestartPlaysNext()
    {
        StartGame();
        GameObject effect = Object.FindObjectOfType<FinishEffect>().FinishEffectobj;
        Tap();
        Frames(60);
        // Sixty frames of running reach the finish, show the effect and save level 1.
        Assert.True(Gm.boolGameComplete && effect.activeSelf);
        Assert.Equal(1, GameManager.GetCurLevel());
        // After a win, the text names the next level: saved 1 plus one.
        Assert.Equal("GameOverPanel: RestartBtn, LevelText \"第 2 关\"", Scenes.View());
        Click("RestartBtn");
        Frames(1);
        Tap();
        Assert.Contains("GamePanelCurrent \"2\", GamePanelNext \"3\"", Scenes.View());
    }

    [Fact]
    public void GameManager_ChecksOnlyWhileRunning_LastLevelStays69()
    {
        PlayerPrefs.SetInt("CurLevel", 69);
        StartGame();
        // Placed at the finish before the tap: sixty frames pass with no completion.
        Object.FindObjectOfType<HandleMovement>().transform.position = new Vector3(0, 0, Scenes.FinishZ);
        Frames(60);
        Assert.False(Gm.boolGameComplete);
        Tap();
        Assert.Contains("GamePanelCurrent \"70\", GamePanelNext \"MAX\"", Scenes.View());
        Frames(1);
        Assert.True(Gm.boolGameComplete);
        // Completing the last level keeps the saved level at 69.
        Assert.Equal(69, GameManager.GetCurLevel());
        Assert.Equal("GameOverPanel: RestartBtn, LevelText \"第 70 关\"", Scenes.View());
    }

    [Fact]
    public void G8_PanelStackShowsOnlyTopHidesAll()
    {
        StartGame();
        PanelManager pm = PanelManager.mInstance;
        pm.OpenPanel(PanelName.GamePanel);
        pm.OpenPanel(PanelName.GameOverPanel);
        // With three panels stacked, only the top one is active.
        Assert.Equal(new[] { "GameOverPanel" }, Scenes.canvas.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.Equal("GameOverPanel", Scenes.canvas.GetChild(2).name);
        pm.HideAllPanel();
        Assert.Null(Scenes.Shown());
    }

    [Fact]
    public void PanelManager_ReturnsToOpenPanel_LogsEmptyStack()
    {
        StartGame();
        PanelManager pm = PanelManager.mInstance;
        pm.OpenPanel(PanelName.GamePanel);
        pm.OpenPanel(PanelName.GameOverPanel);
        // Opening a panel already on the stack returns to it and drops GameOverPanel, so one hide
        // shows StartPanel.
        pm.OpenPanel(PanelName.GamePanel);
        Assert.Equal("GamePanel", Scenes.Shown().name);
        pm.HidePanel();
        Assert.Equal("StartPanel", Scenes.Shown().name);
        pm.HidePanel();
        Assert.Null(Scenes.Shown());
        Assert.Contains("Error: 栈为空，没有面板可以隐藏", Logs(pm.HidePanel));
        // A destroyed panel on top is dropped, so hiding goes on below it (and HideAllPanel ends).
        pm.OpenPanel(PanelName.StartPanel);
        SceneCtrl game = pm.mSceneCtrlArray[(int)PanelName.GamePanel];
        // A throwaway SceneCtrl in the GamePanel slot is pushed by the open, then destroyed, and
        // the real panel is put back, leaving a destroyed entry on top.
        pm.mSceneCtrlArray[(int)PanelName.GamePanel] = new GameObject("Gone", typeof(RectTransform), typeof(SceneCtrl)).GetComponent<SceneCtrl>();
        pm.OpenPanel(PanelName.GamePanel);
        Object.Destroy(pm.mSceneCtrlArray[(int)PanelName.GamePanel].gameObject);
        pm.mSceneCtrlArray[(int)PanelName.GamePanel] = game;
        string log = Logs(() => { pm.HidePanel(); pm.HidePanel(); pm.HidePanel(); });
        // Exactly one line reports the destroyed top; the later hides find the stack empty.
        Assert.Single(log.Split('\n'), l => l.Contains("栈顶元素为空"));
        Assert.Contains("栈为空，没有面板可以隐藏", log);
    }

    [Fact]
    public void G9_AudioPoolsSwitchesAndQueries()
    {
        StartGame();
        AudioManager am = AudioManager.Instance;
        AudioSource[] Sources() => am.gameObject.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < 4; i++)
        {
            AudioManager.Stop(i);
        }
        Assert.False(AudioManager.IsPlaying);
        // Pool size before the sound loop, to show that sounds reuse their sources.
        int n = Sources().Length;
        var volumes = new HashSet<float>();
        for (int i = 0; i < 5; i++)
        {
            AudioManager.PlaySound(3);
            Assert.True(AudioManager.IsPlaying && AudioManager.IsPlayingClip(3));
            volumes.Add(Sources().Single(s => s.isPlaying && s.clip == am.AudioCp[3]).volume);
            AudioManager.Stop(3);
        }
        Assert.False(AudioManager.IsPlayingClip(3));
        // Each play picks a volume from 0.5 to 1; five plays are expected to give two values or
        // more.
        Assert.True(volumes.Count > 1 && volumes.All(v => v >= 0.5f && v <= 1));
        Assert.Equal(n, Sources().Length);
        // Music loops and has no stop, so each play needs a new source; it is not a sound.
        AudioManager.PlayMusic(1);
        AudioManager.PlayMusic(2);
        Assert.Equal(n + 2, Sources().Length);
        Assert.False(AudioManager.IsPlaying);
        AudioManager.MusicSwitch = false;
        AudioManager.SoundSwitch = false;
        AudioManager.PlaySound(1);
        Assert.True(AudioManager.IsPlayingClip(1));
        // With both switches off, a sound still plays, at volume 0.
        Assert.All(Sources().Where(s => s.isPlaying), s => Assert.Equal(0, s.volume));
        AudioManager.Switch = false;
        Assert.Equal(0, AudioListener.volume);
        // All three switches are saved: music, sound and overall each read 0.
        Assert.Equal("000", "" + PlayerPrefs.GetInt("MusicSwitch") + PlayerPrefs.GetInt("SoundSwitch") + PlayerPrefs.GetInt("AudioSwitch"));
        AudioManager.Switch = true;
        Assert.Equal(1, AudioListener.volume);
        // Sources destroyed with their manager leave the pools when the next manager wakes.
        AudioManager.Stop(1);
        AudioManager.PlaySound(0);
        Object.Destroy(Sources().Single(s => s.isPlaying && !s.loop));
        // Created only so its wake runs; the first manager is then restored as Instance.
        Object.Destroy(new GameObject("LevelAudio", typeof(AudioManager)));
        AudioManager.Instance = am;
        Assert.False(AudioManager.IsPlaying);
    }

    [Fact]
    public void G10_SceneBehaviours()
    {
        StartGame();
        GameObject obstacle = GameObject.Find("Obstacle"), audio = AudioManager.Instance.gameObject;
        Frames(100);
        Assert.Equal(0, obstacle.transform.position.x);
        float min = 0, max = 0;
        for (int i = 0; i < 600; i++)
        {
            Frames(1);
            min = System.Math.Min(min, obstacle.transform.position.x);
            max = System.Math.Max(max, obstacle.transform.position.x);
        }
        // Over the next 600 frames, x swings between about -2 and 2.
        Assert.InRange(min, -2.05f, -1.95f);
        Assert.InRange(max, 1.95f, 2.05f);
        Assert.Equal(30 * Mathf.Sin(2 * Time.timeSinceLevelLoad), obstacle.transform.localEulerAngles.y, 3);

        GameObject knife = new GameObject("Knife", typeof(RectTransform), typeof(Image));
        knife.SetActive(false);
        knife.AddComponent<UIKnife>().KnifeImg = knife.GetComponent<Image>();
        knife.SetActive(true);
        knife.transform.position = new Vector3(-0.5f, 0);
        GameObject hint = new GameObject("Hint");
        hint.SetActive(false);
        Transform hand = new GameObject("Hand", typeof(RectTransform), typeof(Image)).transform;
        hint.AddComponent<deactivate>().hand = hand.GetComponent<Image>();
        hint.SetActive(true);
        Text text = new GameObject("Label", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        text.text = "ab";
        text.gameObject.AddComponent<SetDirty>().m_graphic = text;
        UITextGradient gradient = text.gameObject.AddComponent<UITextGradient>();
        gradient.m_color1 = new Color(1, 0, 0);
        gradient.m_color2 = new Color(0, 0, 1);
        // Gives red then blue of each vertex, so 01 is blue and 10 is red.
        string Colours() => string.Join(" ", Enumerable.Range(0, text.mesh.currentVertCount).Select(i =>
        {
            UIVertex v = default;
            text.mesh.PopulateUIVertex(ref v, i);
            return "" + v.color.r + v.color.b;
        }));

        Frames(50);
        Assert.Equal(1f, knife.transform.localScale.x, 3);
        Assert.InRange(hand.localPosition.x, 249, 251);
        // Angle 0: colour 2 (blue) on each quad's left, colour 1 (red) on its right.
        Assert.Equal("01 10 10 01 01 10 10 01", Colours());
        knife.transform.position = new Vector3(1, 0);
        text.text = "abc";
        Frames(50);
        // At x 1 the knife shrinks to 0.75, and the hand's x is near 0 by then.
        Assert.Equal(0.75f, knife.transform.localScale.x, 3);
        Assert.InRange(hand.localPosition.x, -1, 1);
        Assert.Equal(12, text.mesh.currentVertCount);

        StartGame();
        // A second StartGame removes the level's obstacle but keeps the audio manager and canvas.
        Assert.True(obstacle == null && audio != null && Scenes.canvas != null);
    }

    [Fact]
    public void G11_ScrollSnapsToPageFlickMovesOnePageRestoredOnShow()
    {
        GameObject go = new GameObject("Scroll", typeof(RectTransform));
        go.SetActive(false);
        ScrollRect sr = go.AddComponent<ScrollRect>();
        sr.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        sr.content.SetParent(go.transform);
        for (int i = 0; i < 5; i++)
        {
            new GameObject("Page" + i, typeof(RectTransform)).transform.SetParent(sr.content);
        }
        mScrollRect m = go.AddComponent<mScrollRect>();
        go.SetActive(true);

        // Five pages put the pages at multiples of 0.25, so 0.6 lies nearest 0.5.
        sr.horizontalNormalizedPosition = 0.6f;
        sr.velocity = new Vector2(-1000, 0);
        m.PointDown();
        m.PointUp();
        Frames(40);
        // The stub ScrollRect only slows velocity, so mScrollRect makes every move: none for 40
        // frames, then it reaches 0.5 within 20 more.
        Assert.Equal(0.6f, sr.horizontalNormalizedPosition);
        Frames(20);
        Assert.Equal(0.5f, sr.horizontalNormalizedPosition, 3);

        sr.horizontalNormalizedPosition = 0.55f;
        sr.velocity = new Vector2(-100, 0);
        m.CheckPage();
        Frames(10);
        // 0.55 is nearest 0.5, yet the leftward velocity carries it one page on, to 0.75.
        Assert.Equal(0.75f, sr.horizontalNormalizedPosition, 3);

        go.SetActive(false);
        sr.horizontalNormalizedPosition = 0;
        go.SetActive(true);
        // Enabling restores the remembered page over the 0 set while hidden.
        Assert.Equal(0.75f, sr.horizontalNormalizedPosition, 3);
    }
}
