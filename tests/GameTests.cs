/*
 * Tests for a Unity game, run under xUnit against a scripted engine. The constructor resets
 * PlayerPrefs, sign-in refusal, the platform and the AndroidJavaClass registry. Start then loads
 * the scene and runs one zero-length frame. Tests call the game's methods and use Engine.Frame to
 * advance time in seconds so that delayed work runs. Helpers capture console output, read the top
 * leaderboard score and join all localized texts. Parallel runs are disabled because tests share
 * static state such as PlayerPrefs, the static instance fields and Console.Out.
 */
using System;
using System.Globalization;
using System.IO;
using GooglePlayGames;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the start's scene and drives the game's own calls and Unity's messages as the
/// example's frame loop does.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs once, before any test touches the class, so the variable is set before PlayerPrefs is
    /// first used.
    /// </summary>
    static GameTests()
    {
        // Keeps the tests' PlayerPrefs apart from the player's own.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "game-tests"));
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        PlayGamesPlatform.refuseSignIn = false;
        Application.platform = RuntimePlatform.LinuxPlayer;
        // Clearing the registry stops a rooted helper registered by an earlier test from carrying
        // over.
        AndroidJavaClass.device.Clear();
    }

    /// <summary>
    /// Registered in AndroidJavaClass.device under the checker's Java class name; isDeviceRooted
    /// always answers true.
    /// </summary>
    public static class RootedDevice
    {
        public static bool isDeviceRooted()
        {
            return true;
        }
    }

    /// <summary>
    /// With no saved language, the UI culture set here decides the start language. Rooted needs
    /// both the Android platform and the registered helper; RootCheck shows either one alone gives
    /// a non-rooted result.
    /// </summary>
    static void Start(string culture = "en-US", bool rooted = false)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        if (rooted)
        {
            Application.platform = RuntimePlatform.Android;
            AndroidJavaClass.device["rootchecker.galnedor.com.rootcheck.Helper"] = typeof(RootedDevice);
        }
        Scene.Load();
        // One frame with zero elapsed time lets the scene's start-up work finish before any
        // assertion.
        Engine.Frame(0f);
    }

    /// <summary>
    /// Swaps Console.Out for a buffer and returns what the action wrote; the finally block restores
    /// the writer even if the action throws.
    /// </summary>
    static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static long? Board()
    {
        long? best = null;
        // The result is read right after LoadScores, so only a callback that runs before
        // LoadScores returns is seen. An empty score list, or no callback, gives null.
        Social.LoadScores("YOUR_LEADERBOARD_ID", scores => best = scores.Length > 0 ? scores[0].value : null);
        return best;
    }

    static bool Shown(Transform t)
    {
        return t.gameObject.activeSelf;
    }

    static void Touch(Action<PointerEventData> handler, float x, float y)
    {
        // Only position is set on the event; the handlers under test read nothing else in these
        // tests.
        handler(new PointerEventData { position = new Vector2(x, y) });
    }

    static string Texts()
    {
        LocalizationManager manager = LocalizationManager.instance;
        // The textList texts come first and the textMeshList texts follow, all joined by "|",
        // which sets the order of the expected strings.
        return string.Join("|", manager.textList.ConvertAll(t => t.text)) + "|" + string.Join("|", manager.textMeshList.ConvertAll(t => t.text));
    }

    [Fact]
    public void LanguageAtStart()
    {
        // With no saved language, a Turkish culture picks Turkish and saves "tr".
        Start("tr-TR");
        Assert.Equal("Oyna|Ayarlar|Liderlik Tablosu|En İyi Skor|Oyun Bitti", Texts());
        Assert.Equal("tr", GameManager.instance.langIcon.sprite.name);
        Assert.Equal("tr", PlayerPrefs.GetString("Language"));
        Assert.Equal("Türkçe", GameManager.instance.languageText.text);

        PlayerPrefs.DeleteAll();
        // An English culture shows English but saves no Language key.
        Start("en-GB");
        Assert.Equal("Play|Settings|Leaderboard|Best Score|Game Over", Texts());
        Assert.Equal("en", GameManager.instance.langIcon.sprite.name);
        Assert.False(PlayerPrefs.HasKey("Language"));

        // A saved language outranks the culture.
        PlayerPrefs.SetString("Language", "de");
        Start("tr-TR");
        Assert.Equal("Spielen|Einstellungen|Bestenliste|Bestleistung|Spiel vorbei", Texts());
        Assert.Equal("de", GameManager.instance.langIcon.sprite.name);
    }

    [Fact]
    public void SelectLanguageByFlag()
    {
        Start();
        // Index 3 gives French, and the choice is saved at once.
        LocalizationManager.instance.SelectLanguage(3);
        Assert.Equal("Jouer|Paramètres|Classement|Meilleur score|Partie terminée", Texts());
        Assert.Equal("fr", GameManager.instance.langIcon.sprite.name);
        Assert.Equal("fr", PlayerPrefs.GetString("Language"));

        LocalizationManager.instance.SelectLanguage(2);
        Assert.Equal("Deutsch", GameManager.instance.languageText.text);

        // Index 7 also lands on German, as the saved key, the icon and the texts all show.
        LocalizationManager.instance.SelectLanguage(7);
        Assert.Equal("de", PlayerPrefs.GetString("Language"));
        Assert.Equal("de", GameManager.instance.langIcon.sprite.name);
        Assert.Equal("Spielen|Einstellungen|Bestenliste|Bestleistung|Spiel vorbei", Texts());
    }

    [Fact]
    public void NextLanguageWrapsFromFrenchToTurkish()
    {
        PlayerPrefs.SetString("Language", "fr");
        Start();
        // With no argument the language advances, and from French it wraps round to Turkish.
        LocalizationManager.instance.SelectLanguage();
        Assert.Equal("tr", PlayerPrefs.GetString("Language"));
        Assert.Equal("Oyna|Ayarlar|Liderlik Tablosu|En İyi Skor|Oyun Bitti", Texts());
        Assert.Equal("tr", GameManager.instance.langIcon.sprite.name);
        Assert.Equal("Türkçe", GameManager.instance.languageText.text);
    }

    [Fact]
    public void LocalizedText()
    {
        Start("de-DE");
        Assert.Equal("Bestenliste", LocalizationManager.instance.GetLocalizedText("textList_2"));
        // An unknown key yields "?" rather than throwing.
        Assert.Equal("?", LocalizationManager.instance.GetLocalizedText("no such key"));
    }

    [Fact]
    public void RateBoxAfterDelay()
    {
        Start("de-DE");
        LocalizationManager.instance.StartCoroutine(LocalizationManager.instance.ShowRateBox());
        // After 0.2 s nothing is printed; by 0.3 s the German rate box and its three buttons are
        // shown.
        Assert.DoesNotContain("Rate Box", Output(() => Engine.Frame(0.2f)));
        string shown = Output(() => Engine.Frame(0.1f));
        Assert.Contains("Rate Box: Magst du unser Spiel?", shown);
        Assert.Contains("[Ja] [Später] [Keine]", shown);
    }

    [Fact]
    public void RootCheck()
    {
        Start(rooted: true);
        Assert.True(RootChecker.instance.isRooted);

        // The platform stays Android from the previous Start, so this case has Android without the
        // helper.
        AndroidJavaClass.device.Clear();
        Start();
        Assert.False(RootChecker.instance.isRooted);

        // This case has the helper on Linux, which also reads as not rooted.
        Application.platform = RuntimePlatform.LinuxPlayer;
        AndroidJavaClass.device["rootchecker.galnedor.com.rootcheck.Helper"] = typeof(RootedDevice);
        Start();
        Assert.False(RootChecker.instance.isRooted);
    }

    [Fact]
    public void SignInAtStart()
    {
        Start();
        SignAuth auth = SignAuth.instance;
        // A successful sign-in hides both login buttons, shows both leaderboard buttons and saves
        // signedIn as "true".
        Assert.False(Shown(auth.loginButton) || Shown(auth.set_loginButton));
        Assert.True(Shown(auth.leaderBoardButton) && Shown(auth.set_leaderBoardButton));
        Assert.Equal("true", PlayerPrefs.GetString("signedIn"));

        PlayerPrefs.DeleteAll();
        PlayGamesPlatform.refuseSignIn = true;
        Start();
        auth = SignAuth.instance;
        Assert.True(Shown(auth.loginButton) && Shown(auth.set_loginButton));
        Assert.False(Shown(auth.leaderBoardButton) || Shown(auth.set_leaderBoardButton));
        Assert.False(PlayerPrefs.HasKey("signedIn"));

        PlayGamesPlatform.refuseSignIn = false;
        // A rooted device shows the root panel and skips authentication even though sign-in would
        // succeed.
        Start(rooted: true);
        Assert.True(Shown(GameManager.instance.rootPanel));
        Assert.False(Social.localUser.authenticated);
        Assert.True(Shown(SignAuth.instance.loginButton));
    }

    [Fact]
    public void BestScoreSync()
    {
        Start();
        // The board holds 500 and the local best is 100. The higher board value is taken and
        // displayed at once, but it is written to PlayerPrefs only after a later frame.
        SignAuth.instance.ReportScore(500);
        GameManager.instance.maxScore = 100;
        SignAuth.instance.AdjustStoreVaraibles();
        Assert.Equal(500, GameManager.instance.maxScore);
        Assert.Equal("500", GameManager.instance.highScoreText.text);
        Assert.False(PlayerPrefs.HasKey("maxScore"));
        Engine.Frame(0.1f);
        Assert.Equal(500, PlayerPrefs.GetInt("maxScore"));

        PlayerPrefs.DeleteAll();
        Start();
        // Here the local 300 beats the board's 100, so the local value is reported and the board
        // reads 300.
        SignAuth.instance.ReportScore(100);
        GameManager.instance.maxScore = 300;
        SignAuth.instance.AdjustStoreVaraibles();
        Assert.Equal(300, Board());

        // A second call straight after ends, one frame later, with "0" displayed and no saved
        // maxScore.
        SignAuth.instance.AdjustStoreVaraibles();
        Engine.Frame(0.1f);
        Assert.Equal("0", GameManager.instance.highScoreText.text);
        Assert.False(PlayerPrefs.HasKey("maxScore"));

        // No entry on the board counts as 0.
        Start();
        GameManager.instance.maxScore = 120;
        SignAuth.instance.AdjustStoreVaraibles();
        Assert.Equal(120, Board());
    }

    [Fact]
    public void LeaderboardButtons()
    {
        PlayGamesPlatform.refuseSignIn = true;
        Start();
        // With sign-in refused, opening the board prints nothing.
        Assert.DoesNotContain("Leaderboard YOUR_LEADERBOARD_ID", Output(SignAuth.instance.OpenLeaderBoardScore));
        PlayGamesPlatform.refuseSignIn = false;
        // The login button signs in, opens the board and swaps the buttons over.
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID", Output(SignAuth.instance.LoginLeaderboardButton));
        Assert.False(Shown(SignAuth.instance.loginButton) || Shown(SignAuth.instance.set_loginButton));
        Assert.True(Shown(SignAuth.instance.leaderBoardButton) && Shown(SignAuth.instance.set_leaderBoardButton));

        Start(rooted: true);
        Transform rootPanel = GameManager.instance.rootPanel;
        // The panel is hidden before each call, so each assertion checks that this one call shows
        // the root panel again.
        rootPanel.gameObject.SetActive(false);
        SignAuth.instance.OpenLeaderBoardScore();
        Assert.True(Shown(rootPanel));
        rootPanel.gameObject.SetActive(false);
        SignAuth.instance.LoginLeaderboardButton();
        Assert.True(Shown(rootPanel));
        rootPanel.gameObject.SetActive(false);
        SignAuth.instance.LoadScore(0);
        Assert.True(Shown(rootPanel));
    }

    [Fact]
    public void ReportScoreOnlySignedInAndNotRooted()
    {
        PlayGamesPlatform.refuseSignIn = true;
        Start();
        SignAuth.instance.ReportScore(70);
        // When not signed in, the report never reaches the board.
        Assert.Null(Board());

        PlayGamesPlatform.refuseSignIn = false;
        Start();
        // Setting the flag after start is enough to block a report; clearing it lets the same
        // report through.
        RootChecker.instance.isRooted = true;
        SignAuth.instance.ReportScore(70);
        Assert.Null(Board());
        RootChecker.instance.isRooted = false;
        SignAuth.instance.ReportScore(70);
        Assert.Equal(70, Board());
    }

    [Fact]
    public void SelfDestructAfterASecond()
    {
        Start();
        Engine.Frame(0.5f);
        // The effect is still present at 0.5 s and is removed by 1 s.
        Assert.Contains(Scene.effect, Engine.objects);
        Engine.Frame(0.5f);
        Assert.DoesNotContain(Scene.effect, Engine.objects);

        Start();
        Engine.Frame(0.5f);
        // Deactivating and reactivating at 0.5 s restarts the one-second count, so the effect
        // survives 0.75 s more and is gone at 1 s after reactivation.
        Scene.effect.SetActive(false);
        Scene.effect.SetActive(true);
        Engine.Frame(0.75f);
        Assert.Contains(Scene.effect, Engine.objects);
        Engine.Frame(0.25f);
        Assert.DoesNotContain(Scene.effect, Engine.objects);
    }

    [Fact]
    public void Aim()
    {
        Start();
        ThrowBall throwBall = Scene.throwBall;
        // The launcher (0, -3.85) is at screen (540, 220.8); a world unit is 192 pixels.
        Vector2 left = new Vector2((40f - 540f) / 192f, (600f - 220.8f) / 192f);
        Touch(throwBall.OnPointerDown, 40f, 600f);
        Assert.InRange(throwBall.pointerParent.eulerAngles.z, 30f, 90f);
        Assert.True(Shown(throwBall.pointer2));
        Assert.Equal(-2.8f, throwBall.pointer2.position.x);
        // pointer2 sits where the aim line meets x = -2.8: y = -3.85 + 2.8 × 379.2/500 ≈ -3.85 +
        // 2.124 ≈ -1.726.
        Assert.Equal(-3.85f + 2.8f * left.y / -left.x, throwBall.pointer2.position.y, 3);

        // A touch mirrored to the right gives x = 2.8 and the same y.
        Touch(throwBall.OnDrag, 1040f, 600f);
        Assert.InRange(throwBall.pointerParent.eulerAngles.z, 270f, 330f);
        Assert.Equal(2.8f, throwBall.pointer2.position.x);
        Assert.Equal(-3.85f + 2.8f * left.y / -left.x, throwBall.pointer2.position.y, 3);

        // Aiming straight up keeps the pointer shown but hides pointer2.
        Touch(throwBall.OnDrag, 540f, 1500f);
        Assert.True(Shown(throwBall.pointerParent));
        Assert.False(Shown(throwBall.pointer2));
        Vector2 aim = throwBall.tempVec;

        // A touch below the launcher (y 100 < 220.8) is ignored and keeps the previous aim.
        Touch(throwBall.OnDrag, 540f, 100f);
        Assert.Equal(aim, throwBall.tempVec);
    }

    [Fact]
    public void Fire()
    {
        Start();
        ThrowBall throwBall = Scene.throwBall;
        Transform bubbleMaker = GameManager.instance.bubbleMaker;
        Transform bubbles = GameManager.instance.bubbles;
        Transform bubble = bubbleMaker.GetChild(0);
        Touch(throwBall.OnPointerDown, 40f, 600f);
        Touch(throwBall.OnPointerUp, 40f, 600f);

        Assert.Same(bubbles, bubble.parent);
        Rigidbody2D body = bubble.GetComponent<Rigidbody2D>();
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Vector2 touch = new Vector2(-500f, 379.2f);
        // The force is 400 along the touch offset: |(-500, 379.2)| ≈ 627.5, so force ≈ (-318.7,
        // 241.7).
        Vector2 force = touch * 400f / MathF.Sqrt(touch.x * touch.x + touch.y * touch.y);
        Assert.Equal(force.x, body.totalForce.x, 2);
        Assert.Equal(force.y, body.totalForce.y, 2);
        Assert.Equal(0.353f, bubble.GetComponent<CircleCollider2D>().radius);
        Transform detector = bubble.GetChild(0);
        Assert.Equal(RigidbodyType2D.Kinematic, detector.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(0.7f, detector.GetComponent<CircleCollider2D>().radius);
        Assert.True(detector.GetComponent<CircleCollider2D>().isTrigger);
        Assert.NotNull(detector.GetComponent<Gravitygravity>());
        Assert.True(bubble.GetComponent<Bubble>().firstThrow && bubble.GetComponent<Bubble>().firstHit);
        // A fresh bubble takes the fired one's place in bubbleMaker, leaving exactly one child.
        Assert.Equal(1, bubbleMaker.childCount);
        Assert.NotSame(bubble, bubbleMaker.GetChild(0));
        Assert.False(Shown(throwBall.pointerParent));

        // A second release at once fires nothing, so only one bubble is in flight.
        Touch(throwBall.OnPointerUp, 40f, 600f);
        Assert.Equal(1, bubbles.childCount);

        Engine.Frame(0.4f);
        Transform second = bubbleMaker.GetChild(0);
        // After 0.4 s, a release below the launcher fires with the kept aim and the same force.
        Touch(throwBall.OnPointerUp, 540f, 100f);
        Assert.Same(bubbles, second.parent);
        Assert.Equal(force.x, second.GetComponent<Rigidbody2D>().totalForce.x, 2);

        Engine.Frame(2.6f);
        // By 3 s after its throw the first bubble is deactivated; the second, thrown 2.6 s ago, is
        // still active.
        Assert.False(bubble.gameObject.activeSelf);
        Assert.True(second.gameObject.activeSelf);

        Start();
        // Without any prior aim, a release below the launcher fires nothing.
        Touch(Scene.throwBall.OnPointerUp, 540f, 100f);
        Assert.Equal(0, GameManager.instance.bubbles.childCount);
    }
}
