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
    static GameTests()
    {
        // Keeps the tests' PlayerPrefs apart from the player's own.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "game-tests"));
    }

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        PlayGamesPlatform.refuseSignIn = false;
        Application.platform = RuntimePlatform.LinuxPlayer;
        AndroidJavaClass.device.Clear();
    }

    public static class RootedDevice
    {
        public static bool isDeviceRooted()
        {
            return true;
        }
    }

    static void Start(string culture = "en-US", bool rooted = false)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        if (rooted)
        {
            Application.platform = RuntimePlatform.Android;
            AndroidJavaClass.device["rootchecker.galnedor.com.rootcheck.Helper"] = typeof(RootedDevice);
        }
        Scene.Load();
        Engine.Frame(0f);
    }

    static string Texts()
    {
        LocalizationManager manager = LocalizationManager.instance;
        return string.Join("|", manager.textList.ConvertAll(t => t.text)) + "|" + string.Join("|", manager.textMeshList.ConvertAll(t => t.text));
    }

    [Fact]
    public void LanguageAtStart()
    {
        Start("tr-TR");
        Assert.Equal("Oyna|Ayarlar|Liderlik Tablosu|En İyi Skor|Oyun Bitti", Texts());
        Assert.Equal("tr", GameManager.instance.langIcon.sprite.name);
        Assert.Equal("tr", PlayerPrefs.GetString("Language"));
        Assert.Equal("Türkçe", GameManager.instance.languageText.text);
    }

    [Fact]
    public void SelectLanguageByFlag()
    {
        Start();
        LocalizationManager.instance.SelectLanguage(2);
        Assert.Equal("Deutsch", GameManager.instance.languageText.text);
    }

    static long? Board()
    {
        long? best = null;
        Social.LoadScores("YOUR_LEADERBOARD_ID", scores => best = scores.Length > 0 ? scores[0].value : null);
        return best;
    }

    [Fact]
    public void BestScoreSync()
    {
        Start();
        GameManager.instance.maxScore = 120;
        SignAuth.instance.AdjustStoreVaraibles();
        Assert.Equal(120, Board());
    }
}
