/*
 * Builds the game's scenes in code. Register binds "Main" and "Level1" to "Level70" to builders.
 * Main makes the UI canvas with its three panels plus the audio, SDK and main objects, and every
 * level gets the same course: a player, a camera with a back limit, an obstacle halfway and a
 * finish at FinishZ. Shown and View read the canvas back as text, so they need Main to have been
 * built, which sets canvas.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the editor's scene files would hold, built in code: "Main" and "Level1".."Level70".
/// </summary>
public static class Scenes
{
    public const float FinishZ = 200;
    /// <summary>
    /// Becomes the local z of the camera's BackLimit child, so the limit stays 20 units ahead of
    /// the camera as it moves.
    /// </summary>
    public const float BackLimitZ = 20;

    public static Transform canvas;

    public static void Register()
    {
        SceneManager.Register("Main", BuildMain);
        for (int i = 1; i <= 70; i++)
        {
            // All 70 levels share one builder, so they differ only by name.
            SceneManager.Register("Level" + i, BuildLevel);
        }
    }

    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        // Appending RectTransform makes the GameObject constructor use it in place of a plain
        // Transform.
        GameObject go = new GameObject(name, components.Append(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent, false);
        return go;
    }

    static void BuildMain()
    {
        canvas = Ui("Canvas", null, typeof(DonotDdestroyed)).transform;
        Transform start = Ui("StartPanel", canvas, typeof(StartPanel)).transform;
        Ui("SoundBtn", start, typeof(Image), typeof(Button));
        Ui("MusicONImg", start, typeof(Image));
        Ui("MusicOffImg", start, typeof(Image));
        Transform game = Ui("GamePanel", canvas, typeof(GamePanel)).transform;
        Ui("GamePanelFill", game, typeof(Image));
        Ui("GamePanelCurrent", game, typeof(Text));
        Ui("GamePanelNext", game, typeof(Text));
        // Only StartPanel stays active, so Shown returns it until a panel switch.
        game.gameObject.SetActive(false);
        Transform over = Ui("GameOverPanel", canvas, typeof(GameOverPanel)).transform;
        Ui("RestartBtn", over, typeof(Image), typeof(Button));
        Ui("LevelText", over, typeof(Text));
        over.gameObject.SetActive(false);
        canvas.gameObject.AddComponent<PanelManager>().MainCanvas = canvas;

        // Blank placeholder clips of one second.
        new GameObject("Audio", typeof(Lunch)).AddComponent<AudioManager>().AudioCp =
            Enumerable.Range(0, 4).Select(i => AudioClip.Create("clip" + i, 44100, 1, 44100, false)).ToArray();
        new GameObject("SDK", typeof(init));
        // It is named "TJDK" so that TJDK.GO finds this object instead of creating its own.
        new GameObject("TJDK", typeof(VELMENEX.SDK.TJLocation.Manager));
        new GameObject("Main", typeof(Main));
    }

    static void BuildLevel()
    {
        new GameObject("GameManager", typeof(GameManager));
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraMovement));
        GameObject backLimit = new GameObject("BackLimit");
        backLimit.transform.SetParent(camera.transform, false);
        backLimit.transform.localPosition = new Vector3(0, 0, BackLimitZ);
        camera.GetComponent<CameraMovement>().MaxBackRangPositionGameObject = backLimit;

        new GameObject("Player", typeof(Rigidbody), typeof(HandleMovement));

        GameObject obstacle = new GameObject("Obstacle", typeof(Move), typeof(TrignometricRotation));
        // Halfway along the course: z 100 for a FinishZ of 200.
        obstacle.transform.position = new Vector3(0, 0, FinishZ / 2);
        obstacle.GetComponent<Move>().moveLimit = new Vector3(2, 0, 0);
        obstacle.GetComponent<TrignometricRotation>().RotationLimit = new Vector3(0, 30, 0);
        obstacle.GetComponent<TrignometricRotation>().RotationFrequency = new Vector3(0, 2, 0);

        GameObject finish = new GameObject("Finish", typeof(FinishEffect));
        finish.transform.position = new Vector3(0, 0, FinishZ);
        GameObject effect = new GameObject("FinishEffectobj");
        effect.transform.SetParent(finish.transform, false);
        effect.SetActive(false);
        finish.GetComponent<FinishEffect>().FinishEffectobj = effect;
    }

    /// <summary>
    /// The panel on show: the one active child of the canvas.
    /// </summary>
    public static SceneCtrl Shown()
    {
        // Children are checked in sibling order and the first active one wins; a panel without a
        // SceneCtrl gives null, as does a canvas with none active.
        foreach (Transform panel in canvas)
        {
            if (panel.gameObject.activeSelf)
            {
                return panel.GetComponent<SceneCtrl>();
            }
        }
        return null;
    }

    /// <summary>
    /// The shown panel and what is on it: each visible child, with its text or fill.
    /// </summary>
    public static string View()
    {
        SceneCtrl panel = Shown();
        if (panel == null)
        {
            return "(no panel)";
        }
        // Lists graphics on active objects only, the panel's own included: a Text as its name and
        // quoted text, a name ending in Fill as that Image's fill, others by name, e.g.
        // "GamePanel: GamePanelFill 0.25, GamePanelCurrent "3"".
        return panel.name + ": " + string.Join(", ", panel.gameObject.GetComponentsInChildren<Graphic>().Select(g =>
            g is Text ? g.name + " \"" + ((Text)g).text + "\"" : g.name.EndsWith("Fill") ? g.name + " " + ((Image)g).fillAmount.ToString("0.00") : g.name));
    }
}
