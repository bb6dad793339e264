/*
 * Each test starts from a fresh engine state built by the constructor, which registers the
 * player's scenes, loads Intro to leave the previous test's scene and only then points the console
 * at this test's own writer, so every assertion reads what this test printed. Scenes are started
 * through Start, which sets the saved best score before the scene's first frame. Answers are
 * picked by matching the buttons' texts against the question read from the same XML file the game
 * loads. Clicks go through Player.Click and time moves only through Engine.Frame, so each test
 * chooses which frames run and how long each one lasts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each part of the game played through the player's scenes, frames and clicks, then the rules they rest on.
public class GameTests
{
    readonly StringWriter output = new StringWriter();
    static readonly XElement[] questions = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "XMLdata.xml")).Root.Elements().ToArray();

    public GameTests()
    {
        Player.Register();
        Engine.LoadScene("Intro"); // leaves the scene of the test before
        // Redirected after the load, so the OnDestroy lines of the previous test's scene go to the
        // previous writer.
        Console.SetOut(output);
    }

    static void Start(string scene, int bestScore = 0)
    {
        // PlayerPrefs is static and outlives each test, so the best score is set on every start,
        // before the one frame that runs each new behaviour's Start.
        PlayerPrefs.SetInt("BestScore", bestScore);
        Engine.LoadScene(scene);
        Engine.Frame(0.01f);
    }

    /// <summary>
    /// Shown means active with every ancestor active, as Find only searches those objects.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Reads the first Text on the object or its shown children, such as the child named Text of an
    /// answer button; throws if the object is not shown.
    /// </summary>
    static string TextOf(string name) => GameObject.Find(name).GetComponentInChildren<Text>().text;

    static string[] Answers() => new[] { "UIbutton1", "UIbutton2", "UIbutton3" }.Select(TextOf).ToArray();

    /// <summary>
    /// Single throws unless exactly one question's value equals the shown question text.
    /// </summary>
    static XElement Question() => questions.Single(q => (string)q.Attribute("value") == TextOf("UIquestion"));

    // Clicks a right or a wrong answer, without the frame that follows it.
    static string Click(bool right)
    {
        string response = (string)Question().Attribute("response");
        // For a right answer, the button whose text is the response; otherwise the first whose
        // text is not; First throws if none fits.
        string button = new[] { "UIbutton1", "UIbutton2", "UIbutton3" }.First(b => (TextOf(b) == response) == right);
        Assert.True(Player.Click(button));
        return button;
    }

    static void AnswerRight(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Click(true);
            // The frame after each click lets the game act on it; the next question appears only
            // after one.
            Engine.Frame(0.01f);
        }
    }

    /// <summary>
    /// Null when no sprite is set; otherwise the sprite's name, which Fill gives from its field.
    /// </summary>
    static string Sprite(string button) => GameObject.Find(button).GetComponent<Image>().overrideSprite?.name;

    [Fact]
    public void SplashCountsHundredFramesThenOpensMenu()
    {
        Engine.LoadScene("Intro");
        // The scene is still Intro after these 101 frames; the frame that asks for Menu only
        // records it, so the switch comes at the start of the next frame.
        for (int i = 0; i < 101; i++)
        {
            Engine.Frame(0.01f);
        }
        // Trim drops a carriage return where lines end in \r\n.
        Assert.Equal("loading0", output.ToString().Split('\n')[0].Trim());
        Assert.Contains("loading99", output.ToString());
        Assert.Equal("Intro", Engine.scene);
        Engine.Frame(0.01f);
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void MenuOpensWithTitleAdAndSignIn()
    {
        Start("Menu");
        Assert.All(new[] { "txt_GameTITLE", "btn_START", "btn_TOPscores", "btn_LikeRate" }, name => Assert.True(Shown(name)));
        Assert.All(new[] { "btn_Start_STG1", "btn_Start_STG2", "btn_Start_STG3", "StageSelectBG", "StageSelectBG_stg2",
            "StageSelectBG_stg3", "LoadingScreen", "LoadingText" }, name => Assert.False(Shown(name)));
        // The stub banner prints only after LoadAd, so this also shows that a request was loaded.
        Assert.Contains("ad: banner YOUR_AD_UNIT_ID at the Bottom", output.ToString());
        Assert.Contains("Play Games: sign-in", output.ToString());
    }

    /// <summary>
    /// Below a best of 100 only stage 1 opens, from 100 to 199 stages 1 and 2, from 200 all three,
    /// each with exactly one background.
    /// </summary>
    [Theory]
    [InlineData(99, 1, "StageSelectBG")]
    [InlineData(100, 2, "StageSelectBG_stg2")]
    [InlineData(199, 2, "StageSelectBG_stg2")]
    [InlineData(200, 3, "StageSelectBG_stg3")]
    public void StageSelectOpensTheStagesThatTheBestScoreEarns(int bestScore, int stages, string background)
    {
        Start("Menu", bestScore);
        Player.Click("btn_START");
        Assert.False(Shown("btn_START"));
        Assert.False(Shown("txt_GameTITLE"));
        for (int stage = 1; stage <= 3; stage++)
        {
            Assert.Equal(stage <= stages, Shown("btn_Start_STG" + stage));
        }
        Assert.Equal(new[] { background }, new[] { "StageSelectBG", "StageSelectBG_stg2", "StageSelectBG_stg3" }.Where(Shown));
    }

    [Theory]
    [InlineData("btn_Start_STG1", "Game")]
    [InlineData("btn_Start_STG2", "Game_STG2")]
    [InlineData("btn_Start_STG3", "Game_STG3")]
    public void StartStageShowsLoadingThenLoadsItsScene(string button, string scene)
    {
        // A best of 200 shows all three stage buttons, so any of them can be clicked.
        Start("Menu", 200);
        Player.Click("btn_START");
        Player.Click(button);
        Assert.False(Shown("CanvasButtons"));
        Assert.False(Shown("StageSelectBG_stg3"));
        Assert.True(Shown("LoadingScreen"));
        Assert.True(Shown("LoadingText"));
        // The loading screen is up right after the click; the stage scene comes with the next
        // frame, since LoadLevel only records it.
        Engine.Frame(0.01f);
        Assert.Equal(scene, Engine.scene);
    }

    [Fact]
    public void TopScoresListsTheReportedBest()
    {
        Start("Game");
        // Six right answers and then a wrong one end the game at a score of 6, which is reported
        // to the board.
        AnswerRight(6);
        Click(false);
        Engine.Frame(0.01f);
        Start("Menu");
        // Cleared after the menu's first frame, so lines[0] is the sign-in the top-scores click
        // does before showing the board.
        output.GetStringBuilder().Clear();
        Player.Click("btn_TOPscores");
        string[] lines = output.ToString().Trim().Split('\n');
        Assert.Equal("Play Games: sign-in", lines[0].Trim());
        Assert.StartsWith("leaderboard: YOUR_LEADERBOARD_ID ", lines[1]);
        // PlayGamesPlatform.Instance is static and keeps scores from earlier tests, so the check
        // is that 6 is among the board's scores, not that it is the only one.
        Assert.Contains("6", lines[1].Substring("leaderboard: YOUR_LEADERBOARD_ID ".Length).Split(", "));
    }

    [Fact]
    public void RateLikeAndSendTriviaOpenTheirPages()
    {
        Start("Menu");
        Player.Click("btn_LikeRate");
        Player.Click("btn_LikeFB");
        Player.Click("btn_SendUsTrivia");
        // Carriage returns are removed so the three lines match on any platform; they must appear
        // in click order.
        Assert.Contains("open: https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME\n"
            + "open: https://www.facebook.com/examplequizpage\n"
            + "open: mailto:YOUR_EMAIL?subject=Trivia\n", output.ToString().Replace("\r", ""));
    }

    [Theory]
    [InlineData(99, 0)]
    [InlineData(100, 100)]
    [InlineData(200, 200)]
    [InlineData(300, 300)]
    public void QuizOpensWithAQuestionItsAnswersAndTheStartBonus(int bestScore, int bonus)
    {
        // The bonus is 0 below a best of 100 and equals the best in the other rows; the score
        // starts at it.
        Start("Game", bestScore);
        // The fixture has 100 questions, which AllQuestionsRightCompletesTheQuiz depends on.
        Assert.Equal(100, questions.Length);
        Assert.Equal("XML FOUND", TextOf("XMLfound"));
        XElement question = Question();
        // Both sides are sorted, so where each answer sits on the buttons does not matter.
        Assert.Equal(new[] { "response", "resbad1", "resbad2" }.Select(a => (string)question.Attribute(a)).Order(), Answers().Order());
        Assert.Equal("Best: " + bestScore, TextOf("m_textBestScore"));
        Assert.Equal("Score: " + bonus, TextOf("m_idCurrentQuestion"));
        Assert.Contains("ad: banner YOUR_AD_UNIT_ID at the Bottom", output.ToString());
    }

    [Fact]
    public void OkStartsTheMusicAndShowsTheQuiz()
    {
        Start("Game");
        Player.Click("UIbuttonOK");
        Assert.Contains("sound: _AudioSourceBGM plays", output.ToString());
        Assert.False(Shown("UIbuttonOK"));
        Assert.False(Shown("bonuspicBG"));
        Assert.All(new[] { "UIquestion", "UIbutton1", "UIbutton2", "UIbutton3", "aldenNORM", "yayaNORM" }, name => Assert.True(Shown(name)));
    }

    [Fact]
    public void RightAnswerRaisesTheScoreAndBringsTheNextQuestion()
    {
        Start("Game");
        string question = TextOf("UIquestion");
        string button = Click(true);
        Assert.Equal("buttonGood", Sprite(button));
        // The ding is the last line the click prints, before any frame runs.
        Assert.EndsWith("sound: _AudioSourceFX plays _AudioTamaDING", output.ToString().Trim());
        // Only the next frame brings the next question and resets all three buttons to neutral.
        Engine.Frame(0.01f);
        Assert.Equal("Score: 1", TextOf("m_idCurrentQuestion"));
        Assert.NotEqual(question, TextOf("UIquestion"));
        Assert.All(new[] { "UIbutton1", "UIbutton2", "UIbutton3" }, b => Assert.Equal("buttonNeutral", Sprite(b)));
    }

    [Fact]
    public void EachRightAnswerMovesTheStoryOneStep()
    {
        Start("Game");
        Animator du30 = GameObject.Find("Du30").GetComponent<Animator>();
        Animator enemy = GameObject.Find("Enemy").GetComponent<Animator>();
        Assert.True(Shown("criminal01") && Shown("du30_step00_enterCriminal"));
        (string shown, string hidden)[] steps =
        {
            (null, null), ("du30_step02_du30say_stop", null), ("du30_step03_du30say_obey", "du30_step02_du30say_stop"),
            ("du30_step04_du30say_curse", "du30_step03_du30say_obey"), ("du30_step05_du30gun_aim1", "du30_step00_gunUP"),
            ("du30_step06_du30gun_aim2", "du30_step05_du30gun_aim1"), ("du30_step07_du30gun_aim3", "du30_step06_du30gun_aim2"),
            ("du30_step08_du30gun_beam", "du30_step07_du30gun_aim3"), ("du30_step00_gunUP", "criminal01"), ("criminal02", null),
        };
        // steps[score - 1] names an object that must be shown and one that must be hidden after
        // that many right answers, null skipping the check: after 5, du30_step05_du30gun_aim1
        // appears and du30_step00_gunUP is hidden; after 9, gunUP returns and criminal01 goes.
        for (int score = 1; score <= 10; score++)
        {
            AnswerRight(1);
            // One more frame after AnswerRight's own, so each step gets two frames to appear.
            Engine.Frame(0.01f);
            (string shown, string hidden) = steps[score - 1];
            Assert.True(shown == null || Shown(shown), "step " + score);
            Assert.True(hidden == null || !Shown(hidden), "step " + score);
            // Du30_Visible is true for scores 1 to 8 and false at 9 and 10; nmy_die is true only
            // at 8, and GetValueOrDefault reads false while it is unset; exactly one of the five
            // exit pictures shows at 9 and none otherwise.
            Assert.Equal(score < 9, du30.bools["Du30_Visible"]);
            Assert.Equal(score == 8, enemy.bools.GetValueOrDefault("nmy_die"));
            Assert.Equal(score == 9 ? 1 : 0, Enumerable.Range(1, 5).Count(n => Shown("du30_step09_du30exit_0" + n)));
        }
        Assert.Contains("plays _Audio_Du30_beamBlink_SFX", output.ToString());
        Assert.Contains("plays _Audio_Du30_beam_SFX", output.ToString());
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(5, 5)]
    public void WrongAnswerEndsTheGameAndKeepsOnlyABeatenBest(int bestScore, int savedBest)
    {
        // With (0, 2), two right answers beat a best of 0 and are saved; with (5, 5), 2 does not
        // beat 5, so 5 stays.
        Start("Game", bestScore);
        AnswerRight(2);
        Assert.Equal("buttonBad", Sprite(Click(false)));
        // The music stops before the game-over sound; carriage returns are removed so the two
        // lines match on Windows too.
        Assert.EndsWith("sound: _AudioSourceBGM stops\nsound: _AudioSourceFX plays _AudioMaliGOVER", output.ToString().Replace("\r", "").Trim());
        Engine.Frame(0.01f);
        Assert.All(new[] { "UIbuttonGameOver", "UIpictureGameover", "aldenGameover", "yayaGameover" }, name => Assert.True(Shown(name)));
        Assert.False(Shown("UIquestion") || Shown("UIbutton1"));
        Assert.Equal(savedBest, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("Best: " + savedBest, TextOf("m_textBestScore"));
    }

    [Fact]
    public void BossTimerGivesThirtySecondsThenEndsTheGame()
    {
        Start("Game");
        // After 91 right answers the timer text is not shown yet; a frame's time is simply added
        // to Time.time, so one 19.5 s frame moves the clock that far at once.
        AnswerRight(91);
        Assert.False(Shown("BossTimer_txt"));
        Engine.Frame(19.5f);
        Assert.Equal("Boss will escape: 10 secs!", TextOf("BossTimer_txt"));
        Assert.True(Shown("BossTimer_BG"));
        Assert.False(Shown("Bosstimer_BGFlashing"));
        Engine.Frame(0.1f);
        Assert.True(Shown("Bosstimer_BGFlashing"));
        // Frames of 19.5, 0.1 and 10.3 s add up to 29.9 s: the text reads 0 secs but the game is
        // not over; the 0.2 s frame passes 30 s and ends it.
        Engine.Frame(10.3f);
        Assert.Equal("Boss will escape: 0 secs!", TextOf("BossTimer_txt"));
        Assert.False(Shown("UIbuttonGameOver"));
        Engine.Frame(0.2f);
        Assert.False(Shown("BossTimer_txt") || Shown("BossTimer_BG") || Shown("Bosstimer_BGFlashing"));
        Assert.True(Shown("UIbuttonGameOver"));
        // The 91 right answers are saved as the new best.
        Assert.Equal(91, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void BossTimerHidesAtNinetyEight()
    {
        Start("Game");
        // 97 right answers show the timer; the 98th and its frame hide it without ending the game.
        AnswerRight(97);
        Assert.True(Shown("BossTimer_txt"));
        AnswerRight(1);
        Engine.Frame(0.01f);
        Assert.False(Shown("BossTimer_txt") || Shown("BossTimer_BG"));
        Assert.False(Shown("UIbuttonGameOver"));
    }

    [Fact]
    public void AllQuestionsRightCompletesTheQuiz()
    {
        Start("Game");
        // 100 right answers use every question in the fixture.
        AnswerRight(100);
        Engine.Frame(0.01f);
        Assert.All(new[] { "gameover_QuizComplete", "gameover_QuizCompPIC", "UIbuttonGameOver" }, name => Assert.True(Shown(name)));
        Assert.False(Shown("UIquestion"));
        Assert.Equal(100, PlayerPrefs.GetInt("BestScore"));
        Assert.EndsWith("sound: _AudioSourceBGM stops", output.ToString().Trim());
        // Engine.Run prints an exception's type name, so no caught exception occurred during the
        // run.
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void GameOverButtonGoesBackToTheMenu()
    {
        Start("Menu");
        // Reached through the menu, so the menu's banner is part of the count below.
        Player.Click("btn_START");
        Player.Click("btn_Start_STG1");
        Engine.Frame(0.01f);
        Click(false);
        Engine.Frame(0.01f);
        Player.Click("UIbuttonGameOver");
        Engine.Frame(0.01f);
        Assert.Equal("Menu", Engine.scene);
        Assert.True(Shown("btn_START"));
        // Only the new menu's banner is left: the menu's and the quiz's were destroyed with their scenes.
        string[] lines = output.ToString().Split('\n');
        // Menu, quiz and the new menu give three banners shown and two destroyed.
        Assert.Equal(lines.Count(line => line.Contains("ad: banner YOUR_AD_UNIT_ID at the Bottom")) - 1,
            lines.Count(line => line.Contains("ad: banner YOUR_AD_UNIT_ID destroyed")));
    }

    [Fact]
    public void QuizShowsXmlMissingWithoutItsQuestions()
    {
        // GetTempFileName makes an empty file, so the move overwrites it; the finally moves the
        // XML back for the tests that read it.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "XMLdata.xml"), aside = Path.GetTempFileName();
        File.Move(file, aside, true);
        try
        {
            Start("Game");
            Assert.Equal("XML MISSING", TextOf("XMLfound"));
        }
        finally
        {
            File.Move(aside, file);
        }
    }
}
