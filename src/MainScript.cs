/*
 * Runs one quiz scene. Start loads question records from the XMLdata text resource, shuffles their
 * indexes, restores the best score from PlayerPrefs, and shows the first question and a bottom
 * banner ad. OnClickButton grades a pressed answer button and raises a pending flag. Update then
 * acts on that flag once, either advancing score and question or saving the best score and
 * resetting. Update also plays a ten-step cutscene keyed to the score's last digit, and runs a
 * countdown while the score is between 91 and 97. Best scores go to PlayerPrefs under BestScore
 * and to a Play Games leaderboard, and the menu scene reads the same key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.UI;
using System;

using GoogleMobileAds.Api;


public class MainScript : MonoBehaviour {

    /// <summary>
    /// Shows whether the XMLdata resource was found when the questions were loaded.
    /// </summary>
    public Text XMLfound;

    public GameObject UIquestion;
    public GameObject UIbutton1;
    public GameObject UIbutton2;
    public GameObject UIbutton3;
    public GameObject UIbuttonOK;
    public GameObject UIbuttonGameOver;
    public GameObject UIpictureGameover;
    public GameObject aldenGameover;
    public GameObject yayaGameover;
    public GameObject gameover_QuizComplete;
    public GameObject gameover_QuizCompPIC;


    public AudioSource _AudioSourceBGM;
    public AudioSource _AudioSource1;
    public AudioSource _AudioSource2;
    public AudioSource _AudioSource3;
    private int ASource_OLD;
    private bool _AudioSourceSwitch;


    public GameObject aldenNORM;
    public GameObject yayaNORM;

    public GameObject yayaGGY;
    public GameObject yayaWOW;
    public GameObject yayaDSRT;

    public GameObject aldenGGY;
    public GameObject aldenWOW;
    public GameObject aldenDSRT;


    public GameObject bonuspicBG;
    public GameObject bonuspic01;
    public GameObject bonuspic02;
    public GameObject bonuspic03;
    public GameObject bonuspic04;
    public GameObject bonuspic05;
    public GameObject bonuspic06;
    public GameObject bonuspic07;
    public GameObject bonuspic08;
    public GameObject bonuspic09;
    public GameObject bonuspic10;
    public GameObject bonuspic11;

    public AudioSource _AudioSourceFX;
    public AudioClip _AudioTamaDING;
    public AudioClip _AudioMaliGOVER;

    public Text m_TextQtn;
    public Text m_textBestScore;
    /// <summary>
    /// Shows the running score text, set in Start and again after each graded answer.
    /// </summary>
    public Text m_idCurrentQuestion;

    /// <summary>
    /// Sprites put on answer buttons through overrideSprite: good or bad right after a click, and
    /// neutral again once Update has handled the answer.
    /// </summary>
    public Sprite buttonGood;
    public Sprite buttonBad;
    public Sprite buttonNeutral;

    /// <summary>
    /// One dictionary per question element, keyed value (question text), response (correct answer),
    /// and resbad1 and resbad2 (wrong answers).
    /// </summary>
    List<Dictionary<string, string>> m_lQuestions;
    /// <summary>
    /// Every Button under the object named Canvas, in hierarchy order; NextQuestion and Update
    /// treat indexes 0 to 2 as the three answer buttons.
    /// </summary>
    UnityEngine.UI.Button[] m_Btns;
    
    /// <summary>
    /// Shuffled order of question indexes; m_nCurrentId is a position in this list, so the question
    /// shown is m_lQuestions[m_nIds[m_nCurrentId]].
    /// </summary>
    List<int> m_nIds;
    List<int> m_nBannedIds;

    int m_nCurrentId;
    int m_nScore;
    /// <summary>
    /// Offset added to the displayed and saved score, picked in Start from the saved best: 0, 100,
    /// 200 or 300.
    /// </summary>
    int m_nScoreADDER;
    /// <summary>
    /// Count of correct answers in this run; the quiz counts as complete when it equals
    /// m_lQuestions.Count.
    /// </summary>
    int m_nQuestionsCounter;
    /// <summary>
    /// Set by OnClickButton when an answer is graded and cleared by Update when it handles it;
    /// while it is set, further clicks are ignored.
    /// </summary>
    bool m_bAnimationEffectAnswer;
    float m_fTimer;
    /// <summary>
    /// Time.time of the last graded click, checked in Update together with m_fTimer and
    /// m_fWaintingTime.
    /// </summary>
    float m_fRefTime;
    float m_fWaintingTime;
    /// <summary>
    /// Result of the last graded click, read by Update.
    /// </summary>
    bool m_bCorrectAnswer;
    int m_nSavedBestScore;

    public GameObject du30_step00_enterCriminal;
    public GameObject du30_step01_showDu30;
    public GameObject du30_step02_du30say_stop;
    public GameObject du30_step03_du30say_obey;
    public GameObject du30_step04_du30say_curse;
    public GameObject du30_step05_du30gun_aim1;
    public GameObject du30_step06_du30gun_aim2;
    public GameObject du30_step07_du30gun_aim3;
    public GameObject du30_step08_du30gun_shoot;
    public GameObject du30_step08_du30gun_beam;
    public AudioClip _Audio_Du30_beamBlink_SFX; 
    public AudioClip _Audio_Du30_beam_SFX;
    public GameObject du30_step00_gunUP;
    public GameObject du30_step09_du30exit_01;
    public GameObject du30_step09_du30exit_02;
    public GameObject du30_step09_du30exit_03;
    public GameObject du30_step09_du30exit_04;
    public GameObject du30_step09_du30exit_05;
    /// <summary>
    /// Exit caption number shown last, so that Update can avoid showing the same caption twice in a
    /// row.
    /// </summary>
    private int Du30_exit_txt_Old;

    /// <summary>
    /// Tracks cutscene progress: a step runs only when the last digit of StepCounter matches the
    /// score's last digit, and StepCounter then moves on by one.
    /// </summary>
    private int StepCounter;
    /// <summary>
    /// Counts cutscene cycles; cycle n shows criminal n, for n from 1 to 10.
    /// </summary>
    private int CriminalType;

    public GameObject criminal01;
    public GameObject criminal02;
    public GameObject criminal03;
    public GameObject criminal04;
    public GameObject criminal05;
    public GameObject criminal06;
    public GameObject criminal07;
    public GameObject criminal08;
    public GameObject criminal09;
    public GameObject criminal10;

    public Text BossTimer_txt;
    /// <summary>
    /// Seconds left in the boss countdown, decremented only while the score is between 91 and 97.
    /// </summary>
    private float BossTimer = 30;
    public GameObject BossTimer_BG;
    public GameObject Bosstimer_BGFlashing;

    public BannerView bannerView;

    /// <summary>
    /// Creates a standard banner anchored to the bottom and starts loading it; Start shows it right
    /// after.
    /// </summary>
    private void RequestBanner()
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
        // bannerView is only assigned once Start reaches RequestBanner, so the check covers a
        // scene torn down before that point.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    

    void Awake()
    {
    }

    public GameObject Du30;
    Animator Du30animator;

    public GameObject Enemy;
    Animator Enemyanimator;


    // Use this for initialization
    void Start ()
    {
        // Animators for the Du30 and Enemy objects; the cutscene steps in Update set their bool
        // parameters.
        Du30animator = Du30.GetComponent<Animator>();
        Enemyanimator = Enemy.GetComponent<Animator>();

        m_bCorrectAnswer = false;
        m_fWaintingTime = 0.5f;
        m_bAnimationEffectAnswer = false;
        m_nScore = 0;

        m_lQuestions = new List<Dictionary<string, string>>();

        // Fills m_lQuestions; the index list and the m_nIds[0] lookup below need at least one
        // question to have loaded.
        LoadGameFromXml();

        m_nIds = new List<int>();
        m_nBannedIds = new List<int>();

        // Filling the IDs list
        for (int i = 0; i < m_lQuestions.Count; i++)
        {
            m_nIds.Add(i);
        }
        
        // Shuffling the IDs list
        Shuffle(m_nIds);

        
        // Looked up by name, so the scene's canvas must be called Canvas.
        GameObject canvas = GameObject.Find("Canvas");

        m_Btns = canvas.GetComponentsInChildren<UnityEngine.UI.Button>();
        

        m_nCurrentId = 0;
        // Sets the first question text; NextQuestion below sets it again along with the three
        // answers.
        m_TextQtn.text = m_lQuestions[m_nIds[m_nCurrentId]]["value"];

        m_nQuestionsCounter = 0;

        m_nSavedBestScore = 0;
        // Reads the stored best score, which is 0 when none has been saved yet.
        LoadBestScore();
        
        m_textBestScore.text = "Best: " + m_nSavedBestScore;

        // Thresholds run in rising order so the last match wins: a saved best of 250 passes the
        // first two checks and leaves the offset at 200, and a best of 99 or less leaves it at 0.
        if (m_nSavedBestScore > 99)
        {
            m_nScoreADDER = 100;
        }

        if (m_nSavedBestScore > 199)
        {
            m_nScoreADDER = 200;
        }

        if (m_nSavedBestScore > 299)
        {
            m_nScoreADDER = 300;
        }

        // The score label starts at the offset, since no question has been answered yet.
        m_idCurrentQuestion.text = "Score: " + m_nScoreADDER;


        NextQuestion();

        RequestBanner();
        bannerView.Show();

    }

    // Update is called once per frame
    void Update ()
    {
        // Boss countdown runs only while the score is 91 to 97. It counts down from 30 seconds
        // using frame time, shows the whole seconds left truncated, and turns on the flashing
        // background below 11.
        if (m_nScore > 90 && m_nScore < 98)
        {
            BossTimer_txt.gameObject.SetActive(true);
            BossTimer_BG.SetActive(true);

            if(BossTimer < 11)
            {
                Bosstimer_BGFlashing.SetActive(true);
            }

            BossTimer -= Time.deltaTime;
            BossTimer_txt.text = "Boss will escape: " + (int)BossTimer + " secs!";
            // Time ran out: hide the countdown, keep the raw score as best if it is higher, play
            // the game-over clip and reset. ResetGame sets the score to 0, which stops this block
            // on later frames.
            if(BossTimer < 0)
            {
                BossTimer_txt.gameObject.SetActive(false);
                BossTimer_BG.SetActive(false);
                Bosstimer_BGFlashing.SetActive(false);

                if (m_nScore > m_nSavedBestScore)
                {
                    m_nSavedBestScore = m_nScore;
                    SaveBestScore();

                    m_textBestScore.text = "Best: " + m_nSavedBestScore;
                }

                _AudioSourceBGM.Stop();
                _AudioSourceFX.PlayOneShot(_AudioMaliGOVER, 1);
                ResetGame();
            }

        }

        // Reaching 98 ends the countdown display.
        if (m_nScore == 98)
        {
            BossTimer_txt.gameObject.SetActive(false);
            BossTimer_BG.SetActive(false);
            Bosstimer_BGFlashing.SetActive(false);
        }

        // Step 0 of a ten-step cutscene cycle. Each step needs both the score and StepCounter to
        // end in its digit, then bumps StepCounter, so each step runs once per correct answer. At
        // score 0 and StepCounter 0 this runs on the first frame, shows criminal 1 and sets
        // StepCounter to 1; step 1 then waits for score 1, and score 10 starts the cycle again
        // with criminal 2. Steps stop once every question is answered.
        if (m_nScore % 10 == 0 && StepCounter % 10 == 0 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;
            CriminalType++;

            // Only the criminal matching this cycle is shown; for cycles above 10 none is.
            if (CriminalType == 1)
            {
                criminal01.SetActive(true);
            }

            if (CriminalType == 2)
            {
                criminal02.SetActive(true);
            }

            if (CriminalType == 3)
            {
                criminal03.SetActive(true);
            }

            if (CriminalType == 4)
            {
                criminal04.SetActive(true);
            }

            if (CriminalType == 5)
            {
                criminal05.SetActive(true);
            }
            if (CriminalType == 6)
            {
                criminal06.SetActive(true);
            }
            if (CriminalType == 7)
            {
                criminal07.SetActive(true);
            }
            if (CriminalType == 8)
            {
                criminal08.SetActive(true);
            }
            if (CriminalType == 9)
            {
                criminal09.SetActive(true);
            }
            if (CriminalType == 10)
            {
                criminal10.SetActive(true);
            }
            
            du30_step00_enterCriminal.SetActive(true);

            // Clears any exit caption left over from the previous cycle.
            du30_step09_du30exit_01.SetActive(false);
            du30_step09_du30exit_02.SetActive(false);
            du30_step09_du30exit_03.SetActive(false);
            du30_step09_du30exit_04.SetActive(false);
            du30_step09_du30exit_05.SetActive(false);

        }

        // Step 1 brings Du30 on screen by switching the animator from Du30_Hide to Du30_Visible.
        if (m_nScore % 10 == 1 && StepCounter % 10 == 1 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;

            MonoBehaviour.print("step 1 enterDu30");
            Du30animator.SetBool("Du30_Hide", false);
            Du30animator.SetBool("Du30_Visible", true);

        }

        if (m_nScore % 10 == 2 && StepCounter % 10 == 2 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;

            du30_step02_du30say_stop.SetActive(true);
            MonoBehaviour.print("step 2 STOP");
        }

        // Steps 2 to 4 show the speech objects in the order stop, obey, curse, each one hiding the
        // one before it.
        if (m_nScore % 10 == 3 && StepCounter % 10 == 3 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;

            du30_step02_du30say_stop.SetActive(false);
            du30_step03_du30say_obey.SetActive(true);
        }

        if (m_nScore % 10 == 4 && StepCounter % 10 == 4 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;

            du30_step03_du30say_obey.SetActive(false);
            du30_step04_du30say_curse.SetActive(true);
        }

        // Steps 5 to 7 replace the raised gun with three aiming frames in turn; step 7 also plays
        // the blink sound.
        if (m_nScore % 10 == 5 && StepCounter % 10 == 5 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;
                
            du30_step00_gunUP.SetActive(false);
            du30_step05_du30gun_aim1.SetActive(true);
            du30_step04_du30say_curse.SetActive(false);
        }

        if (m_nScore % 10 == 6 && StepCounter % 10 == 6 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;
                
            du30_step05_du30gun_aim1.SetActive(false);
            du30_step06_du30gun_aim2.SetActive(true);
        }

        if (m_nScore % 10 == 7 && StepCounter % 10 == 7 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;
                
            du30_step06_du30gun_aim2.SetActive(false);

            du30_step07_du30gun_aim3.SetActive(true);

            _AudioSourceFX.PlayOneShot(_Audio_Du30_beamBlink_SFX, 1);
        }

        // Step 8 fires: the shoot and beam objects appear, and the animators get Du30_shoot and
        // nmy_die.
        if (m_nScore % 10 == 8 && StepCounter % 10 == 8 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;

            

            du30_step07_du30gun_aim3.SetActive(false);

            Du30animator.SetBool("Du30_shoot", true);
            Enemyanimator.SetBool("nmy_die", true);

            du30_step08_du30gun_shoot.SetActive(true);
            du30_step08_du30gun_beam.SetActive(true);
            _AudioSourceFX.PlayOneShot(_Audio_Du30_beam_SFX, 1);
        }

        // Step 9 undoes the cycle. It hides the current criminal, the beam and the shot, and
        // clears the animator bools so Du30 hides. It then raises the gun again and shows one exit
        // caption.
        if (m_nScore % 10 == 9 && StepCounter % 10 == 9 && m_nQuestionsCounter < m_lQuestions.Count)
        {
            StepCounter ++;

            Enemyanimator.SetBool("nmy_die", false);

            du30_step00_enterCriminal.SetActive(false);

            if (CriminalType == 1)
            {
                criminal01.SetActive(false);
            }

            if (CriminalType == 2)
            {
                criminal02.SetActive(false);
            }

            if (CriminalType == 3)
            {
                criminal03.SetActive(false);
            }

            if (CriminalType == 4)
            {
                criminal04.SetActive(false);
            }

            if (CriminalType == 5)
            {
                criminal05.SetActive(false);
            }
            if (CriminalType == 6)
            {
                criminal06.SetActive(false);
            }
            if (CriminalType == 7)
            {
                criminal07.SetActive(false);
            }
            if (CriminalType == 8)
            {
                criminal08.SetActive(false);
            }
            if (CriminalType == 9)
            {
                criminal09.SetActive(false);
            }
            if (CriminalType == 10)
            {
                criminal10.SetActive(false);
            }

            du30_step08_du30gun_shoot.SetActive(false);
            du30_step08_du30gun_beam.SetActive(false);

            Du30animator.SetBool("Du30_shoot", false);
            Du30animator.SetBool("Du30_Hide", true);
            Du30animator.SetBool("Du30_Visible", false);

            du30_step00_gunUP.SetActive(true);

            // Integer Random.Range excludes its upper bound, so this yields 1 to 4. A repeat of
            // the last caption is shifted: 4 becomes 2, and 1 to 3 move up by one, so 3 after 3
            // becomes 4.
            int Du30_exit_txt = UnityEngine.Random.Range(1, 5);

            if (Du30_exit_txt == Du30_exit_txt_Old)
            {
                if (Du30_exit_txt == 4 || Du30_exit_txt == 5)
                {
                    Du30_exit_txt -= 2;
                }
                else
                {
                    Du30_exit_txt += 1;
                }
            }

            if (Du30_exit_txt == 1)
            {
                du30_step09_du30exit_01.SetActive(true);
            }

            if (Du30_exit_txt == 2)
            {
                du30_step09_du30exit_02.SetActive(true);
            }

            if (Du30_exit_txt == 3)
            {
                du30_step09_du30exit_03.SetActive(true);
            }

            if (Du30_exit_txt == 4)
            {
                du30_step09_du30exit_04.SetActive(true);
            }

            if (Du30_exit_txt == 5)
            {
                du30_step09_du30exit_05.SetActive(true);
            }

            Du30_exit_txt_Old = Du30_exit_txt;

        }
        
        m_fTimer += Time.deltaTime - Time.deltaTime;

        // Handles an answer left pending by OnClickButton; the flag is cleared first so each click
        // is handled only once.
        if (m_fTimer < m_fRefTime + m_fWaintingTime)
        {
            if (m_bAnimationEffectAnswer)
            {
                m_bAnimationEffectAnswer = false;

                // Correct answer: one point, one more answered question, and a move to the next
                // position in m_nIds.
                if (m_bCorrectAnswer)
                {
                    m_nScore ++;
                    m_nQuestionsCounter ++;
                    m_nCurrentId ++;
                }
                else
                {
                    // Saving best score
                if (m_nScore + m_nScoreADDER > m_nSavedBestScore)
                {
                    // Wrong answer: the saved best includes the stage offset, so score 12 with
                    // offset 100 stores 112. ResetGame then shows the game-over screen.
                    m_nSavedBestScore = m_nScore + m_nScoreADDER;
                    SaveBestScore();

                    m_textBestScore.text = "Best: " + m_nSavedBestScore;
                }

                ResetGame();
                }

                // All questions answered: save the best score the same way, stop the music and
                // show the completion screen instead of another question.
                if (m_nQuestionsCounter == m_lQuestions.Count)
                {
                    // Saving best score
                if (m_nScore + m_nScoreADDER > m_nSavedBestScore)
                {
                    m_nSavedBestScore = m_nScore + m_nScoreADDER;

                    SaveBestScore();

                    m_textBestScore.text = "Best: " + m_nSavedBestScore;
                }

                _AudioSourceBGM.Stop();
                GameOver_AllAnswered();

                }

                // The displayed score is the number of answered questions plus the offset.
                m_idCurrentQuestion.text = "Score: " + (m_nQuestionsCounter + m_nScoreADDER);

                // Putting the buttons to a neutral color
                for (int i = 0; i < 3; i ++)
                {
                    // Clears the good or bad sprite that the click left on each answer button.
                    UnityEngine.UI.Image image = m_Btns[i].GetComponent<UnityEngine.UI.Image>(); 
                    image.overrideSprite = buttonNeutral;
                }

                // Calling the function that brings up the next question
                if (m_nQuestionsCounter < m_lQuestions.Count)
                {
                    // Skipped after the last question, since m_nIds has no further position to
                    // show.
                    NextQuestion();
                }
            }
        }
    }

    /// <summary>
    /// Restores the quiz view. It stops the three voice sources, restarts the background music,
    /// shows the question and answer buttons and returns both characters to their normal pose. It
    /// also hides every bonus picture and the OK button itself.
    /// </summary>
    public void Ok_Button()
    {
        _AudioSource1.Stop();
        _AudioSource2.Stop();
        _AudioSource3.Stop();

        _AudioSourceBGM.Play();

        UIquestion.SetActive(true);

        UIbutton1.SetActive(true);
        UIbutton2.SetActive(true);
        UIbutton3.SetActive(true);

        yayaWOW.SetActive(false);
            aldenWOW.SetActive(false);
            yayaDSRT.SetActive(false);
            aldenDSRT.SetActive(false);
            yayaGGY.SetActive(false);
            aldenGGY.SetActive(false);

        aldenNORM.SetActive(true);
        yayaNORM.SetActive(true);
        
        bonuspicBG.SetActive(false);
        bonuspic01.SetActive(false);
        bonuspic02.SetActive(false);
        bonuspic03.SetActive(false);
        bonuspic04.SetActive(false);
        bonuspic05.SetActive(false);
        bonuspic06.SetActive(false);
        bonuspic07.SetActive(false);
        bonuspic08.SetActive(false);
        bonuspic09.SetActive(false);
        bonuspic10.SetActive(false);
        bonuspic11.SetActive(false);
        
        


        UIbuttonOK.SetActive(false);
    }

    /// <summary>
    /// Grades a button by comparing its label with the current question's response text, which must
    /// match for CompareTo to return 0. It only records the result, sprite and sound, and leaves
    /// score changes to Update. A wrong answer stops the background music at once.
    /// </summary>
    public void OnClickButton(Button p_clickedBtn)
    {
        if (!m_bAnimationEffectAnswer)
        {
            if (p_clickedBtn.GetComponentInChildren<Text>().text.CompareTo(m_lQuestions[m_nIds[m_nCurrentId]]["response"]) == 0)
            {
                Image image = p_clickedBtn.GetComponent<Image>();
                image.overrideSprite = buttonGood;

                m_bCorrectAnswer = true;
                _AudioSourceFX.PlayOneShot(_AudioTamaDING, 1);
            }
            else
            {
                Image image = p_clickedBtn.GetComponent<Image>();
                image.overrideSprite = buttonBad;

                m_bCorrectAnswer = false;
                _AudioSourceBGM.Stop();
                _AudioSourceFX.PlayOneShot(_AudioMaliGOVER, 1);
            }

            // Marks when the answer was given and flags it for Update.
            m_fRefTime = Time.time;
            m_bAnimationEffectAnswer = true;
        }
    }

    /// <summary>
    /// Reads the XMLdata TextAsset from a Resources folder and adds one dictionary per question
    /// element, taking its value, response, resbad1 and resbad2 attributes. An absent attribute is
    /// stored as null, and other elements are skipped. If the asset is missing, the label says so
    /// and m_lQuestions stays empty.
    /// </summary>
    public void LoadGameFromXml()
    {
        TextAsset text = (TextAsset)Resources.Load("XMLdata", typeof(TextAsset));

        if (text != null)
        {
            XMLfound.text = "XML FOUND";

            XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(text.text));

            while (reader.Read())
            {
                XmlNodeType nType = reader.NodeType;

                if (nType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        
                        case "question":
                            Dictionary<string, string> q = new Dictionary<string, string>();

                            q.Add("value", reader.GetAttribute("value"));
                            q.Add("response", reader.GetAttribute("response"));
                            q.Add("resbad1", reader.GetAttribute("resbad1"));
                            q.Add("resbad2", reader.GetAttribute("resbad2"));

                            m_lQuestions.Add(q);
                            break;
                    }
                }
            }
        }
        else
        {
            XMLfound.text = "XML MISSING";
        }
    }

    /// <summary>
    /// Shows the question at position m_nCurrentId and puts the correct response on a random one of
    /// the three buttons; resbad1 and resbad2 fill the other two in button order. If id is 1,
    /// button 0 gets resbad1, button 1 the response and button 2 resbad2.
    /// </summary>
    public void NextQuestion()
    {
        m_TextQtn.text = m_lQuestions[m_nIds[m_nCurrentId]]["value"];

        System.Random r = new System.Random();
        // The upper bound of Next is exclusive, so the correct slot is 0, 1 or 2.
        int id = r.Next(0, 3);
        string good = string.Empty, other = string.Empty;
        int rndNum = 0, x = 1;

        System.Random r2 = new System.Random();

        m_nBannedIds.Add(m_nCurrentId);

        for (int i = 0; i < 3; i ++)
        {
            if (i == id)
            {
                good = m_lQuestions[m_nIds[m_nCurrentId]]["response"];
                m_Btns[i].GetComponentInChildren<Text>().text = good;
            }
            else
            {
                rndNum = r2.Next(0, m_nIds.Count);

                while (IsBannedId(rndNum))
                {
                    rndNum = r2.Next(0, m_nIds.Count);
                }

                m_nBannedIds.Add(rndNum);

                other = m_lQuestions[m_nIds[m_nCurrentId]]["resbad" + x];
                m_Btns[i].GetComponentInChildren<Text>().text = other;
                x++;
            }
        }

        // The banned list only lives for this call and is emptied before the next question.
        m_nBannedIds.Clear();
        _AudioSourceSwitch = false;
    }


    /// <summary>
    /// Linear search of m_nBannedIds for the given value.
    /// </summary>
    public bool IsBannedId(int p_nIdToTest)
    {
        for (int i = 0; i < m_nBannedIds.Count; i ++)
        {
            if (m_nBannedIds[i] == p_nIdToTest)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shuffles in place by swapping each position, from the end backwards, with a random position
    /// at or before it. With three items, n is 3, k is 0 to 2, and items k and 2 swap; then n is 2,
    /// k is 0 or 1, and items k and 1 swap. Lists of zero or one item are left unchanged.
    /// </summary>
    public void Shuffle(List<int> list)
    {
        int n = list.Count;
        System.Random rnd = new System.Random();

        while (n > 1)
        {
            int k = (rnd.Next(0, n)) % n;
            n --;

            int value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    /// <summary>
    /// Starts a fresh run: position 0, score 0 and a new shuffle of all question indexes. It then
    /// reloads the best score from PlayerPrefs and shows the game-over panel; callers save the best
    /// score before calling it.
    /// </summary>
    public void ResetGame()
    {
        // Reseting
        m_nCurrentId = 0;
        m_nScore = 0;

        m_nIds.Clear();

        for (int i = 0; i < m_lQuestions.Count; i++)
        {
            m_nIds.Add(i);
        }

        Shuffle(m_nIds);

        LoadBestScore();

        GameOver_HideQuiz();
    }

    public void SaveBestScore()
    {
        //No need to check because its checks on Update only if its greater then the current Best Score
        PlayerPrefs.SetInt("BestScore", m_nSavedBestScore);
        // Also reports the best score to the Play Games leaderboard; the callback ignores whether
        // the report succeeded.
        GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(m_nSavedBestScore, DuterteQuiz.GPGSIDs.leaderboard_top_dutertards, (bool success) =>
        { });
    }

    public void LoadBestScore()
    {
        // GetInt gives 0 when BestScore has never been saved.
        m_nSavedBestScore = PlayerPrefs.GetInt("BestScore");
    }

    /// <summary>
    /// Hides the question and answer UI and shows the ordinary game-over button and pictures;
    /// ResetGame uses it after a wrong answer or a timeout.
    /// </summary>
    public void GameOver_HideQuiz()
    {
        UIquestion.SetActive(false);

        UIbutton1.SetActive(false);
        UIbutton2.SetActive(false);
        UIbutton3.SetActive(false);
        
        UIbuttonGameOver.SetActive(true);
        UIpictureGameover.SetActive(true);
        aldenGameover.SetActive(true);
        yayaGameover.SetActive(true);
    }

    /// <summary>
    /// Hides the same UI as GameOver_HideQuiz, but shows the quiz-complete pictures instead of the
    /// character game-over ones.
    /// </summary>
    public void GameOver_AllAnswered()
    {
        UIquestion.SetActive(false);

        UIbutton1.SetActive(false);
        UIbutton2.SetActive(false);
        UIbutton3.SetActive(false);

        UIbuttonGameOver.SetActive(true);
        gameover_QuizComplete.SetActive(true);
        gameover_QuizCompPIC.SetActive(true);
        
        
    }

    /// <summary>
    /// Loading Menu destroys this scene's objects, and OnDestroy then removes the banner.
    /// </summary>
    public void Back2Menu()
    {
        Application.LoadLevel("Menu");
    }
}
