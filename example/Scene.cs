/*
 * Load empties the engine and then creates the scene's objects in order. Each AddComponent on an
 * active object runs that component's Awake at once, so an Awake sees only the objects and fields
 * set before it. Starts wait for the host's first Engine.Frame, by which time every field below is
 * set. The two static fields hand the thrown-ball handler and the effect object to the host and
 * the tests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The host's part: builds the scene's objects and sets their inspector fields as the scene would.
/// The start and the tests both load it.
/// </summary>
public static class Scene
{
    public static ThrowBall throwBall;
    public static GameObject effect;

    public static void Load()
    {
        // Clears objects, pending Starts and coroutines, so a second Load gets no leftovers, and
        // Camera.main, the first camera in Engine.objects, is this scene's camera.
        Engine.Reset();

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Camera renderCamera = camera.AddComponent<Camera>();

        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        game.langIcon = new GameObject("Flag").AddComponent<Image>();
        game.langIcons = new[] { new Sprite { name = "tr" }, new Sprite { name = "en" }, new Sprite { name = "de" }, new Sprite { name = "fr" } };
        game.languageText = new GameObject("LanguageName").AddComponent<TextMeshProUGUI>();
        game.highScoreText = new GameObject("HighScore").AddComponent<TextMeshProUGUI>();
        game.kayma = new PhysicsMaterial2D { name = "kayma" };
        game.bubbles = new GameObject("Bubbles").transform;
        game.bubbleMaker = new GameObject("BubbleMaker").transform;
        // With the camera at the origin and 1920 / (2 × 5) = 192 pixels a unit, this spot is at
        // screen y 960 − 3.85 × 192 = 220.8.
        game.bubbleMaker.position = new Vector3(0f, -3.85f, 0f);
        game.bubble = new GameObject("Bubble");
        game.bubble.AddComponent<Bubble>();
        // The Detector child is added before the Instantiate, so the waiting clone copies it. The
        // template Bubble itself stays a separate scene object outside bubbleMaker.
        new GameObject("Detector").transform.SetParent(game.bubble.transform);
        // Creates the first waiting bubble as bubbleMaker's child, placed at its position.
        Object.Instantiate(game.bubble, game.bubbleMaker);
        game.rootPanel = new GameObject("RootPanel").transform;
        game.rootPanel.gameObject.SetActive(false);

        LocalizationManager localization = new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
        // The lists are set after AddComponent, so LocalizationManager's Awake runs without them;
        // its Start, at the first frame, sees them.
        localization.textList = new List<Text>();
        for (int i = 0; i < 3; i++)
        {
            localization.textList.Add(new GameObject("Text" + i).AddComponent<Text>());
        }
        localization.textMeshList = new List<TextMeshProUGUI>();
        for (int i = 0; i < 2; i++)
        {
            localization.textMeshList.Add(new GameObject("TextMesh" + i).AddComponent<TextMeshProUGUI>());
        }

        new GameObject("RootChecker").AddComponent<RootChecker>();

        SignAuth signAuth = new GameObject("SignAuth").AddComponent<SignAuth>();
        signAuth.loginButton = new GameObject("LoginButton").transform;
        signAuth.leaderBoardButton = new GameObject("LeaderboardButton").transform;
        signAuth.set_loginButton = new GameObject("SettingsLoginButton").transform;
        signAuth.set_leaderBoardButton = new GameObject("SettingsLeaderboardButton").transform;
        // Only the login buttons start shown, in both the main menu and the settings.
        signAuth.leaderBoardButton.gameObject.SetActive(false);
        signAuth.set_leaderBoardButton.gameObject.SetActive(false);

        throwBall = new GameObject("ThrowBall").AddComponent<ThrowBall>();
        throwBall.pointerParent = new GameObject("PointerParent").transform;
        // Copies the position set above, so the pointer turns about the launch point.
        throwBall.pointerParent.position = game.bubbleMaker.position;
        throwBall.pointer2 = new GameObject("BounceMarker").transform;
        throwBall.renderCamera = renderCamera;
        throwBall.pointerParent.gameObject.SetActive(false);
        throwBall.pointer2.gameObject.SetActive(false);

        // The host reports whether this object is still in Engine.objects, which Object.Destroy
        // removes it from.
        effect = new GameObject("Effect");
        effect.AddComponent<SelfDestruct>();
    }
}
