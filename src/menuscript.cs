/*
 * Drives the menu scene. Start shows a bottom banner, asks Play Games to sign in, and shows the
 * title buttons with stage selection hidden. StartGame unlocks stage buttons from the BestScore
 * value the quiz scene saves. Each stage button hides the menu, shows the loading screen and loads
 * its scene, and the other handlers open the leaderboard or outside pages.
 */
using UnityEngine;
using DuterteQuiz;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds.Api;

public class menuscript : MonoBehaviour {

    public GameObject LoadingScreen;
    public GameObject LoadingText;
    public GameObject CanvasButtons;
    public GameObject txt_GameTITLE;
    public GameObject btn_START;
    public GameObject btn_TOPscores;
    public GameObject btn_LikeRate;
    public GameObject StageSelectBG;
    public GameObject StageSelectBG_stg2;
    public GameObject StageSelectBG_stg3;
    public GameObject btn_Start_STG1;
    public GameObject btn_Start_STG2;
    public GameObject btn_Start_STG3;
    /// <summary>
    /// Copy of the PlayerPrefs BestScore value, read again each time StartGame runs.
    /// </summary>
    private int BestScore;

    public BannerView bannerView;

    void RequestBanner()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    // The banner stays on screen until it is destroyed: it leaves with its scene.
    void OnDestroy()
    {
        // Destroys the banner created in Start when the menu scene unloads.
        bannerView.Destroy();
    }

    // Use this for initialization
    void Start () {

        
        RequestBanner();
        bannerView.Show();

        // The sign-in result is not waited on; the menu shows either way.
        GoogleSignIn();
        

        txt_GameTITLE.SetActive(true);
        btn_START.SetActive(true);
        btn_TOPscores.SetActive(true);
        btn_LikeRate.SetActive(true);
        

        btn_Start_STG1.SetActive(false);
        btn_Start_STG2.SetActive(false);
        btn_Start_STG3.SetActive(false);
        StageSelectBG.SetActive(false);
        StageSelectBG_stg2.SetActive(false);
        StageSelectBG_stg3.SetActive(false);

        LoadingScreen.SetActive(false);
        LoadingText.SetActive(false);
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Hides the title buttons and shows the stage picker. A best above 199 opens all three stages,
    /// above 99 opens stages 1 and 2, and anything else opens stage 1 only; a best of 150 opens
    /// stages 1 and 2 with the second background.
    /// </summary>
    public void StartGame()
    {
        txt_GameTITLE.SetActive(false);
        btn_START.SetActive(false);
        btn_TOPscores.SetActive(false);
        btn_LikeRate.SetActive(false);

        BestScore = PlayerPrefs.GetInt("BestScore");

        if(BestScore > 199)
        {
            StageSelectBG_stg3.SetActive(true);
            btn_Start_STG1.SetActive(true);
            btn_Start_STG2.SetActive(true);
            btn_Start_STG3.SetActive(true);
        }
        else if(BestScore > 99)
        {
            StageSelectBG_stg2.SetActive(true);
            btn_Start_STG1.SetActive(true);
            btn_Start_STG2.SetActive(true);
        }
        else
        {
            StageSelectBG.SetActive(true);
            btn_Start_STG1.SetActive(true);
        }
    }

    /// <summary>
    /// The three stage starters differ only in the scene they load: Game, Game_STG2 or Game_STG3.
    /// The loading screen is turned on before the scene load is requested.
    /// </summary>
    public void StartGame_Stage1()
    {
        CanvasButtons.SetActive(false);

        StageSelectBG.SetActive(false);
        StageSelectBG_stg2.SetActive(false);
        StageSelectBG_stg3.SetActive(false);

        LoadingScreen.SetActive(true);
        LoadingText.SetActive(true);

        Application.LoadLevel("Game");

    }

    public void StartGame_Stage2()
    {
        CanvasButtons.SetActive(false);

        StageSelectBG.SetActive(false);
        StageSelectBG_stg2.SetActive(false);
        StageSelectBG_stg3.SetActive(false);

        LoadingScreen.SetActive(true);
        LoadingText.SetActive(true);

        Application.LoadLevel("Game_STG2");

    }

    public void StartGame_Stage3()
    {
        CanvasButtons.SetActive(false);

        StageSelectBG.SetActive(false);
        StageSelectBG_stg2.SetActive(false);
        StageSelectBG_stg3.SetActive(false);

        LoadingScreen.SetActive(true);
        LoadingText.SetActive(true);

        Application.LoadLevel("Game_STG3");

    }

    /// <summary>
    /// Repeats the sign-in request before asking for the leaderboard UI, without checking its
    /// result.
    /// </summary>
    public void ShowHighScores()
    {
        GoogleSignIn();
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public void GoogleSignIn()
    {

        PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
        { });
    }

    /// <summary>
    /// Opens the app's store listing.
    /// </summary>
    public void RateGplay()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
    }

    /// <summary>
    /// Opens the game's social page.
    /// </summary>
    public void LikeFB()
    {
        Application.OpenURL("https://www.facebook.com/examplequizpage");
    }

    /// <summary>
    /// Opens a new mail with the subject Trivia in the default mail app.
    /// </summary>
    public void SendUsTrivia()
    {
        Application.OpenURL("mailto:YOUR_EMAIL?subject=Trivia");
    }
}
