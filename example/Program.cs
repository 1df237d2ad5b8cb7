/*
 * The example host: registers Level.Build as scene 0, loads it, runs the frame loop in real time
 * and reads commands from standard input, one a line, printing what the player would see after
 * each. `N KEY...` holds those keys for N frames, `mouse X Y` moves the pointer, `scroll D` turns
 * the wheel in the next frame, `click continue|credits|close|exit` presses a pause-menu button.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Engine.scenes.Add(Level.Build);
Engine.realTime = true;
SceneManager.LoadScene(0);
Engine.Frame();
Console.WriteLine(Status());
string line;
while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                continue;
            case "mouse":
                Engine.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "scroll":
                Engine.scroll = float.Parse(words[1]);
                break;
            case "click":
                Click(words[1]);
                break;
            default:
                int frames = int.Parse(words[0]);
                Engine.keys.Clear();
                Engine.keys.UnionWith(words.Skip(1).Select(k => Enum.Parse<KeyCode>(k, true)));
                for (int i = 0; i < frames && !Engine.quitRequested; i++)
                {
                    Engine.Frame();
                }
                break;
        }
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
    {
        Console.WriteLine($"? {line}: {e.Message}");
        continue;
    }
    Console.WriteLine(Status());
}

// A button can be pressed only while it is on screen.
static void Click(string button)
{
    InGameCanvas canvas = Level.canvas;
    bool menu = canvas.pauseMenu.activeSelf;
    switch (button)
    {
        case "continue" when menu:
            canvas.Pause_ContinuePressed();
            break;
        case "credits" when menu:
            canvas.Pause_CreditsPressed();
            break;
        case "close" when canvas.creditsPanel.activeInHierarchy:
            canvas.Pause_CreditsClosePressed();
            break;
        case "exit" when menu:
            canvas.Pause_ExitPressed();
            break;
        default:
            Console.WriteLine($"no {button} button on screen");
            break;
    }
}

static string Status()
{
    PlayerController player = Level.player;
    InGameCanvas canvas = Level.canvas;
    GameManager manager = GameManager.Instance;
    GameObject bar = canvas.slowMoMeter.gameObject;
    return $"t={Time.time:F2} scale={Time.timeScale:F2} pos={player.rigidbody.position} vel={player.rigidbody.velocity} "
        + $"grounded={player.grounded} alive={player.gameObject.activeSelf} weapon={(player.heldWeapon ? player.heldWeapon.GetType().Name : "none")} "
        + $"ammo=\"{canvas.ammoCounter.text}\" slowmo={player.slowMoCurrentAmount:F2} bar={(bar.activeSelf ? bar.GetComponent<RectTransform>().sizeDelta.x.ToString("F0") : "hidden")} "
        + $"paused={manager.gameIsPaused} menu={canvas.pauseMenu.activeSelf} credits={canvas.creditsPanel.activeInHierarchy} cursor={Cursor.visible} "
        + $"checkpoint={(manager.playerCheckpoint ? manager.playerCheckpoint.transform.position.ToString() : "none")} "
        + $"enemy={(Level.enemy ? Level.enemy.transform.position.ToString() : "gone")} switch={(Level.target.isOn ? "on" : "off")} "
        + $"platform={Level.platform.transform.position} wind={(Level.wind.isOn ? "on" : "off")} "
        + $"casings={UnityEngine.Object.FindObjectsOfType<Bullet>().Length + UnityEngine.Object.FindObjectsOfType<Shell>().Length}";
}
