/*
 * Drives the game's scripts from standard input. After Scene.Load builds the objects and a
 * zero-length Engine.Frame runs their Starts, each line is split into a word and numbers and sent
 * to ThrowBall's pointer handlers, LocalizationManager, SignAuth or Engine.Frame, and then
 * PrintState shows the result. The dragging flag ties the separate down, drag and up commands into
 * one gesture, so OnBeginDrag and OnEndDrag run once per drag however many drag lines come
 * between. A line whose word or count of numbers fits no case prints the usage and shows no state.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Galnedor;

// The host: loads the scene, runs its first frame, then one typed command a line, printing the
// state after each.
const string usage = "commands: down|drag|up X Y, lang [N], login, board, report N, load, sync, rate, wait S, quit";
// Only CurrentCulture changes, so float.TryParse always reads "1.5" and printed numbers use dots.
// CurrentUICulture, which Application.systemLanguage reads, still follows the machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene.Load();
// A frame of length 0 runs the pending Starts, such as GameManager.Start filling highScoreText,
// without moving Time.time.
Engine.Frame(0f);
PrintState();
bool dragging = false;
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A word that does not parse becomes NaN, so "drag 3 x" fails twoNumbers and falls to the
    // usage, while "report 12" gives one number, 12.
    float[] numbers = words.Skip(1).Select(word => float.TryParse(word, out float n) ? n : float.NaN).ToArray();
    bool twoNumbers = numbers.Length == 2 && !numbers.Any(float.IsNaN);
    bool oneNumber = numbers.Length == 1 && !float.IsNaN(numbers[0]);
    PointerEventData touch = twoNumbers ? new PointerEventData { position = new Vector2(numbers[0], numbers[1]) } : null;
    switch (words.FirstOrDefault())
    {
        case "down" when twoNumbers:
            Scene.throwBall.OnPointerDown(touch);
            // A fresh press clears the flag, so the next drag line calls OnBeginDrag again.
            dragging = false;
            break;
        case "drag" when twoNumbers:
            if (!dragging)
            {
                Scene.throwBall.OnBeginDrag(touch);
                dragging = true;
            }
            Scene.throwBall.OnDrag(touch);
            break;
        case "up" when twoNumbers:
            // OnPointerUp runs before OnEndDrag, and OnEndDrag runs only when a drag began after
            // the last down.
            Scene.throwBall.OnPointerUp(touch);
            if (dragging)
            {
                Scene.throwBall.OnEndDrag(touch);
                dragging = false;
            }
            break;
        case "lang" when numbers.Length == 0:
            LocalizationManager.instance.SelectLanguage();
            break;
        case "lang" when oneNumber:
            // The cast truncates, so "lang 1.7" selects index 1.
            LocalizationManager.instance.SelectLanguage((int)numbers[0]);
            break;
        case "login" when numbers.Length == 0:
            SignAuth.instance.LoginLeaderboardButton();
            break;
        case "board" when numbers.Length == 0:
            SignAuth.instance.OpenLeaderBoardScore();
            break;
        case "report" when oneNumber:
            SignAuth.instance.ReportScore((int)numbers[0]);
            break;
        case "load" when numbers.Length == 0:
            SignAuth.instance.LoadScore(0);
            break;
        case "sync" when numbers.Length == 0:
            SignAuth.instance.AdjustStoreVaraibles();
            break;
        case "rate" when numbers.Length == 0:
            LocalizationManager.instance.StartCoroutine(LocalizationManager.instance.ShowRateBox());
            break;
        case "wait" when oneNumber:
            // Splits the wait into frames of at most a tenth of a second, so coroutines resume
            // close to their due time. "wait 3" gives 30 frames of 0.1 s, "wait 0.05" gives one
            // frame of 0.05 s, and "wait 0" gives one frame of length 0.
            int frames = Math.Max(1, (int)Math.Ceiling(numbers[0] * 10f));
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(numbers[0] / frames);
            }
            break;
        default:
            Console.WriteLine(usage);
            // Skips PrintState for a line that was not understood.
            continue;
    }
    PrintState();
}

static void PrintState()
{
    GameManager game = GameManager.instance;
    SignAuth signAuth = SignAuth.instance;
    Transform[] fired = Enumerable.Range(0, game.bubbles.childCount).Select(game.bubbles.GetChild).ToArray();
    // The flag may have no sprite yet, and then its name prints as empty.
    Console.WriteLine("language " + Localization.Language + ", flag " + game.langIcon.sprite?.name + ", name " + game.languageText.text);
    Console.WriteLine("texts: " + string.Join(" | ", LocalizationManager.instance.textList.Select(t => t.text).Concat(LocalizationManager.instance.textMeshList.Select(t => t.text))));
    Console.WriteLine("main: " + Shown(signAuth.loginButton, "login") + Shown(signAuth.leaderBoardButton, "leaderboard")
        + "; settings: " + Shown(signAuth.set_loginButton, "login") + Shown(signAuth.set_leaderBoardButton, "leaderboard"));
    Console.WriteLine("best " + game.maxScore + " (shown " + game.highScoreText.text + ", saved " + PlayerPrefs.GetInt("maxScore") + ")");
    Console.WriteLine("bubbles: " + game.bubbleMaker.childCount + " waiting, " + fired.Length + " fired, " + fired.Count(b => b.gameObject.activeSelf) + " in play");
    Console.WriteLine("pointer " + (Scene.throwBall.pointerParent.gameObject.activeSelf ? "shown at " + Scene.throwBall.pointerParent.eulerAngles.z + "°" : "hidden")
        + ", bounce marker " + (Scene.throwBall.pointer2.gameObject.activeSelf ? "at x " + Scene.throwBall.pointer2.position.x + ", y " + Scene.throwBall.pointer2.position.y : "hidden"));
    Console.WriteLine("root panel " + (game.rootPanel.gameObject.activeSelf ? "shown" : "hidden") + ", effect " + (Engine.objects.Contains(Scene.effect) ? "present" : "gone"));
}

// The trailing space lets several shown buttons join into one list.
static string Shown(Transform button, string name)
{
    return button.gameObject.activeSelf ? name + " " : "";
}
