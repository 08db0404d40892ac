/*
 * Signs the player in to Google Play Games, keeps the local best score and the leaderboard in
 * step, and opens the leaderboard. Start activates the platform, tries a sign-in and syncs scores.
 * A successful sign-in swaps the login buttons for leaderboard buttons in both button sets and
 * runs the sync again. Each entry point first checks RootChecker.instance.isRooted; on a rooted
 * device most of them show GameManager's rootPanel instead, and ReportScore does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using TMPro;
public class SignAuth : MonoBehaviour
{
    public static SignAuth instance;

    /// <summary>
    /// Two login/leaderboard button pairs; a successful sign-in hides both login buttons and shows
    /// both leaderboard buttons.
    /// </summary>
    public Transform leaderBoardButton;
    public Transform loginButton;

    public Transform set_leaderBoardButton;
    public Transform set_loginButton;

    private string LEADERBOARDID = "YOUR_LEADERBOARD_ID";

    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// The platform must be initialized and activated before Social.localUser is used; the sync
    /// call after the sign-in request only does work if the user is already authenticated at that
    /// moment.
    /// </summary>
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        ConnectOrDisconnectOnGooglePlayGames();
        AdjustStoreVaraibles();
    }


    /// <summary>
    /// Compares local maxScore with the player's own all-time public leaderboard entry. A higher
    /// board score replaces the local one, a higher local score is reported, and equal scores
    /// change nothing. For example, local 120 with board 90 reports 120, while local 90 with board
    /// 120 sets maxScore to 120.
    /// </summary>
    public void AdjustStoreVaraibles()
    {
        // The try covers only issuing the request; the callback runs later, outside it.
        try
        {
            if (Social.localUser.authenticated)
            {


                PlayGamesPlatform.Instance.LoadScores(
               LEADERBOARDID,
               LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (data) =>
               {
                   // PlayerScore is null for a player with no entry; that counts as a score of 0.
                   long boardScore = data != null && data.PlayerScore != null ? data.PlayerScore.value : 0;
                   if (data != null && GameManager.instance.maxScore < boardScore)
                   {

                       GameManager.instance.maxScore = (int)data.PlayerScore.value;
                       GameManager.instance.highScoreText.text = GameManager.instance.maxScore.ToString();
                       StartCoroutine(GameManager.instance.LateMaxScore());


                   }

                   else if (data != null && GameManager.instance.maxScore > boardScore)
                   {
                       // With no entry, boardScore is 0, so any positive local maxScore is
                       // reported here.
                       ReportScore(GameManager.instance.maxScore);

                   }
               });


            }
        }
        catch (Exception)
        {

        }





    }

    /// <summary>
    /// Starts an asynchronous sign-in on unrooted devices; on success it syncs scores, updates the
    /// buttons and saves "signedIn" as "true", and on failure it only logs.
    /// </summary>
    public void ConnectOrDisconnectOnGooglePlayGames()
    {

        if (!RootChecker.instance.isRooted)
        {


            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {

                    AdjustStoreVaraibles();

                    Debug.Log("Login Sucess");
                    loginButton.gameObject.SetActive(false);
                    leaderBoardButton.gameObject.SetActive(true);
                    set_loginButton.gameObject.SetActive(false);
                    set_leaderBoardButton.gameObject.SetActive(true);

                    PlayerPrefs.SetString("signedIn", "true");


                }
                else
                {
                    Debug.Log("Login failed");

                }

            });

        }

        else
        {
      
             GameManager.instance.SlidePanel(GameManager.instance.rootPanel);
      

        }








    }


    /// <summary>
    /// Opens the leaderboard only if already signed in; unlike LoginLeaderboardButton, it never
    /// starts a sign-in.
    /// </summary>
    public void OpenLeaderBoardScore()
    {
        if (!RootChecker.instance.isRooted)
        {
            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(LEADERBOARDID);
            }
            else
            {
                Debug.Log("Cannot show leaderboard: not authenticated");
            }
        }
        else
        {
      
        GameManager.instance.SlidePanel(GameManager.instance.rootPanel);
        }

    }


    /// <summary>
    /// Reports only when the device is unrooted and the user is signed in; otherwise the score is
    /// dropped without notice, and the result callback ignores success.
    /// </summary>
    public void ReportScore(int score)
    {

        if (!RootChecker.instance.isRooted)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportScore(score, LEADERBOARDID, (bool success) =>
                {
                    // handle success or failure

                });
            }
        }

    }

    public void LoadScore(int score)
    {
        if (!RootChecker.instance.isRooted)
        {
            if (Social.localUser.authenticated)
            {
                Social.LoadScores(LEADERBOARDID, (IScore[] data) =>
                {

                    // handle success or failure

                });
            }
        }

        else
        {
            GameManager.instance.SlidePanel(GameManager.instance.rootPanel);
        }
    }

    /// <summary>
    /// Shows the leaderboard at once when signed in; otherwise it signs in first and opens the
    /// leaderboard only after a successful sign-in.
    /// </summary>
    public void LoginLeaderboardButton()
    {

        if (!RootChecker.instance.isRooted)
        {



            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(LEADERBOARDID);
            }

            else
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        AdjustStoreVaraibles();
                        Debug.Log("Login Sucess");
                        loginButton.gameObject.SetActive(false);
                        leaderBoardButton.gameObject.SetActive(true);
                        set_loginButton.gameObject.SetActive(false);
                        set_leaderBoardButton.gameObject.SetActive(true);


                        PlayerPrefs.SetString("signedIn", "true");
                        PlayGamesPlatform.Instance.ShowLeaderboardUI(LEADERBOARDID);


                    }
                    else
                    {
                        Debug.Log("Login failed");

                    }

                });
            }

        }

        else
        {
            GameManager.instance.SlidePanel(GameManager.instance.rootPanel);
        }
    }


}
