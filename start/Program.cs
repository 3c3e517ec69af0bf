/*
 * Runs the game from a console. The optional first argument sets the save folder, the code-built
 * scenes are registered, "Main" is loaded, and two frames are run before the shown panel is
 * printed. Each later line is trimmed, split and acted on as a tap, button click, mouse hold or
 * release, frame run, status query or SendMessage. The resulting view or message is printed, until
 * input ends or a line reads "quit".
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the phone would, then reads commands, one a line, from standard input.
/// </summary>
public static class Program
{
    const string Usage = "commands: tap | click NAME | hold X Y | release | run N | state | send OBJECT METHOD [ARG] | quit";

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            Application.persistentDataPath = args[0];
        }
        Scenes.Register();
        SceneManager.LoadScene("Main");
        EngineLoop.Frame();
        EngineLoop.Frame();
        Console.WriteLine(Scenes.View());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // The split keeps at most four words, and the last keeps its spaces, so "send Obj Say
            // hello there" passes "hello there" as the argument.
            Console.WriteLine(Run(line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries)));
        }
    }

    static string Run(string[] words)
    {
        float x, y;
        int n;
        // A blank line gives no words, reaches default and prints the usage; so does any command
        // whose when-guard fails, such as "run -1".
        switch (words.Length > 0 ? words[0] : string.Empty)
        {
            case "tap":
                IPointerClickHandler handler = Scenes.Shown() as IPointerClickHandler;
                if (handler == null)
                {
                    return "nothing to tap on " + Scenes.View();
                }
                // The shown panel receives the click directly, then one frame runs so its response
                // shows in the view.
                handler.OnPointerClick(new PointerEventData());
                EngineLoop.Frame();
                return Scenes.View();
            case "click" when words.Length == 2:
                GameObject go = GameObject.Find(words[1]);
                Button button = go == null ? null : go.GetComponent<Button>();
                if (button == null)
                {
                    return "no button " + words[1] + " on show";
                }
                button.onClick.Invoke();
                EngineLoop.Frame();
                return Scenes.View();
            // Only sets the held mouse state; no frame runs, so the game sees it during the next
            // "run".
            case "hold" when words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y):
                Input.mousePosition = new Vector3(x, y);
                Input.SetMouseButton(0, true);
                return "holding at " + x + "," + y;
            case "release" when words.Length == 1:
                Input.SetMouseButton(0, false);
                return "released";
            case "run" when words.Length == 2 && int.TryParse(words[1], out n) && n >= 0:
                for (int i = 0; i < n; i++)
                {
                    EngineLoop.Frame();
                }
                return Scenes.View();
            case "state" when words.Length == 1:
                GameManager gm = GameManager.gm;
                return Scenes.View() + "\nprogress " + gm.GetLevelProgress().ToString("0.00") + ", start " + gm.boolGameStart
                    + ", over " + gm.boolGameOver + ", complete " + gm.boolGameComplete + ", saved level " + GameManager.GetCurLevel();
            case "send" when words.Length >= 3:
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                {
                    return "no object " + words[1];
                }
                target.SendMessage(words[2], words.Length == 4 ? words[3] : null);
                return "sent";
            default:
                return Usage;
        }
    }
}
