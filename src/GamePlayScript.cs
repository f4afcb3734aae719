/*
 * Runs one level of the game scene. Start reads GameManager.Instance.currentLevel to switch on
 * that level's objects, set up the radar, load the countdown into timerText and slide that level's
 * intro panel in and out. The countdown lives only in timerText: timer parses it, subtracts one
 * each second and starts GameOver when it would fall below 1. GameManager.Instance.gameoverStatus
 * is shared state that halts the countdown: GameOver and Paused set it, while Continue, the Reward
 * path in Update and the scene buttons clear it. Paused, Continue and the intro coroutine each
 * call StopAllCoroutines so that the delayed freeze and the intro cannot undo each other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamePlayScript : MonoBehaviour
{
    /// <summary>
    /// Holds the remaining seconds as text and is the only store of the countdown, so anything
    /// written here must parse as an integer, because timer reads it back with int.Parse on every
    /// tick.
    /// </summary>
    public Text timerText;
    public GameObject HelpScreen;
    public GameObject PauseScreen;
    public GameObject GameoverDialog;
    bool isGamePaused = false;

    /// <summary>
    /// Intro panels, one per level, that slide to local x 0 to show and back to x -850 to hide;
    /// level numbers outside 1 to 6 use LevelPre5.
    /// </summary>
    public GameObject LevelPre1;
    public GameObject LevelPre2;
    public GameObject LevelPre3;
    public GameObject LevelPre4;
    public GameObject LevelPre5;
    public GameObject LevelPre6;

    /// <summary>
    /// Content roots for each level; enableLevels activates the one that matches the current level
    /// and deactivates the other five.
    /// </summary>
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
    public GameObject Level4;
    public GameObject Level5;
    public GameObject Level6;

    public Rigidbody Player;
    public GameObject MainCamera;
    public GameObject RadarText;
    public AudioSource BGsound;
    public AudioSource LevelFail;
    int count2;
    // Use this for initialization
    void Start()
    {
        // Only level 2 shows the radar text.
        if (GameManager.Instance.currentLevel == 2)
        {
            RadarText.SetActive(true);
        }
        // On level 1 the radar component is left as it is and only its Show flag is cleared; every
        // other level enables it.
        if (GameManager.Instance.currentLevel != 1)
        {
            MainCamera.GetComponent<RadarSystem>().enabled = true;
        }
        else
        {
            MainCamera.GetComponent<RadarSystem>().Show = false;
        }

        // Replay and Next reload the scene without unpausing audio, so it is cleared here; time is
        // reset as well because the static timeScale carries over a scene load.
        AudioListener.pause = false;
        Time.timeScale = 1;
        HelpScreen.SetActive(false);
        if (ConsoliAds.Instance.admobBanner)
        {
            ConsoliAds.Instance.HideBanner();
        }
        // The first tick comes 3 seconds after Start, as the intro panel finishes, and then one
        // tick follows each second.
        InvokeRepeating("timer", 3f, 1f);
        enableLevels();
        StartCoroutine(NotificationEnabler());
        count2 = 1;
        // Starting seconds are 150 on level 1 and 270 on every other level, including numbers
        // outside 1 to 6.
        switch (GameManager.Instance.currentLevel)
        {
            case 1:
                timerText.text = "150";
                break;
            case 2:
                timerText.text = "270";
                break;
            case 3:
                timerText.text = "270";
                break;
            case 4:
                timerText.text = "270";
                break;
            case 5:
                timerText.text = "270";
                break;
            case 6:
                timerText.text = "270";
                break;
            default:
                timerText.text = "270";
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reward is set outside this class. Handling it here revives a finished run: clearing
        // gameoverStatus lets timer count again, the game-over dialog slides off to x -850 and the
        // countdown restarts at 120 seconds.
        if (GameManager.Instance.Reward)
        {
            GameManager.Instance.Reward = false;
            GameManager.Instance.gameoverStatus = false;
            Time.timeScale = 1f;
            MainCamera.GetComponent<RadarSystem>().enabled = true;
            iTween.MoveTo(GameoverDialog, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .2f));
            timerText.text = "120";
        }
    }

    /// <summary>
    /// Called once a second by InvokeRepeating. For example, the text "3" becomes 2 and is written
    /// back. From "1" the value 0 is below 1, so GameOver starts and the text stays at 1. GameOver
    /// sets gameoverStatus, so later ticks do nothing until the flag is cleared.
    /// </summary>
    void timer()
    {
        if (!GameManager.Instance.gameoverStatus)
        {
            int secondsLeft = int.Parse(timerText.text);
            secondsLeft--;
            if (secondsLeft < 1)
            {
                StartCoroutine(GameOver());
            }
            else
            {
                timerText.text = secondsLeft.ToString();
            }
        }
    }

    /// <summary>
    /// Shows the current level's intro panel for 3 seconds of scaled time, then slides it back out.
    /// </summary>
    IEnumerator NotificationEnabler()
    {
        switch (GameManager.Instance.currentLevel)
        {
            case 1:
                iTween.MoveTo(LevelPre1, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                yield return new WaitForSeconds(3f);
                iTween.MoveTo(LevelPre1, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            case 2:
                iTween.MoveTo(LevelPre2, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                yield return new WaitForSeconds(3f);
                iTween.MoveTo(LevelPre2, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            case 3:
                iTween.MoveTo(LevelPre3, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                yield return new WaitForSeconds(3f);
                iTween.MoveTo(LevelPre3, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            case 4:
                iTween.MoveTo(LevelPre4, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                yield return new WaitForSeconds(3f);
                iTween.MoveTo(LevelPre4, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            case 5:
                iTween.MoveTo(LevelPre5, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                yield return new WaitForSeconds(3f);
                iTween.MoveTo(LevelPre5, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            case 6:
                iTween.MoveTo(LevelPre6, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                yield return new WaitForSeconds(3f);
                iTween.MoveTo(LevelPre6, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            default:
                iTween.MoveTo(LevelPre5, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                yield return new WaitForSeconds(3f);
                iTween.MoveTo(LevelPre5, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
        }
        // This also ends any other coroutine on this component that is still running. A pause
        // during the intro has already ended this one, so its LateGamePause is not cut short.
        StopAllCoroutines();
    }

    /// <summary>
    /// A level number outside 1 to 6 matches no branch and leaves every level object as it was set
    /// in the scene.
    /// </summary>
    void enableLevels()
    {
        if (GameManager.Instance.currentLevel == 1)
        {
            Level1.SetActive(true);
            Level2.SetActive(false);
            Level3.SetActive(false);
            Level4.SetActive(false);
            Level5.SetActive(false);
            Level6.SetActive(false);
        }
        else if (GameManager.Instance.currentLevel == 2)
        {
            Level2.SetActive(true);
            Level1.SetActive(false);
            Level3.SetActive(false);
            Level4.SetActive(false);
            Level5.SetActive(false);
            Level6.SetActive(false);
        }
        else if (GameManager.Instance.currentLevel == 3)
        {
            Level3.SetActive(true);
            Level1.SetActive(false);
            Level2.SetActive(false);
            Level4.SetActive(false);
            Level5.SetActive(false);
            Level6.SetActive(false);
        }
        else if (GameManager.Instance.currentLevel == 4)
        {
            Level4.SetActive(true);
            Level1.SetActive(false);
            Level2.SetActive(false);
            Level3.SetActive(false);
            Level5.SetActive(false);
            Level6.SetActive(false);
        }
        else if (GameManager.Instance.currentLevel == 5)
        {
            Level5.SetActive(true);
            Level1.SetActive(false);
            Level2.SetActive(false);
            Level3.SetActive(false);
            Level4.SetActive(false);
            Level6.SetActive(false);
        }
        else if (GameManager.Instance.currentLevel == 6)
        {
            Level6.SetActive(true);
            Level1.SetActive(false);
            Level2.SetActive(false);
            Level4.SetActive(false);
            Level5.SetActive(false);
            Level3.SetActive(false);
        }
    }

    /// <summary>
    /// Setting gameoverStatus first stops timer from starting this again on the next tick. The
    /// other steps then stop the music, show ad 3, switch off the radar and slide the dialog in.
    /// </summary>
    IEnumerator GameOver()
    {
        GameManager.Instance.gameoverStatus = true;
        LevelFail.Play();
        BGsound.Stop();
        Debug.Log("Sequence 3");
        ConsoliAds.Instance.ShowAd(3);
        MainCamera.GetComponent<RadarSystem>().enabled = false;
        iTween.MoveTo(GameoverDialog, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
        yield return new WaitForSeconds(.5f);
    }

    public void showHelpScreen()
    {
        HelpScreen.SetActive(true);
        Debug.Log("show help screen :)");
    }

    /// <summary>
    /// Reloads the current scene; Start then rebuilds the level from currentLevel and restarts the
    /// countdown.
    /// </summary>
    public void replayBtn()
    {
        GameManager.Instance.gameoverStatus = false;
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Advances currentLevel and reloads the same scene, so Start builds the next level. After
    /// level 6 the value 7 takes the default cases: the LevelPre5 panel, 270 seconds and no level
    /// object changed.
    /// </summary>
    public void NextBtn()
    {
        GameManager.Instance.gameoverStatus = false;
        Time.timeScale = 1f;
        GameManager.Instance.currentLevel += 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Loads scene index 0 and, unlike Replay and Next, also unpauses audio itself.
    /// </summary>
    public void mainMenuBtn()
    {
        GameManager.Instance.gameoverStatus = false;
        AudioListener.pause = false;
        Time.timeScale = 1f;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Resumes from pause. It also hides the current intro panel in case pause was pressed while it
    /// showed, and ends a LateGamePause still waiting from a pause under 1 second ago.
    /// </summary>
    public void Continue()
    {
        StopAllCoroutines();
        Time.timeScale = 1f;
        MainCamera.GetComponent<RadarSystem>().enabled = true;

        // Level 1 slides its panel out in 0.2 seconds and the others in 0.5. This only shows on
        // screen if pause came during the intro; otherwise the panel is already at -850.
        switch (GameManager.Instance.currentLevel)
        {
            case 1:
                iTween.MoveTo(LevelPre1, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .2f));
                break;
            case 2:
                iTween.MoveTo(LevelPre2, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            case 3:
                iTween.MoveTo(LevelPre3, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            case 4:
                iTween.MoveTo(LevelPre4, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            case 5:
                iTween.MoveTo(LevelPre5, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            case 6:
                iTween.MoveTo(LevelPre6, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
            default:
                iTween.MoveTo(LevelPre5, iTween.Hash("x", -850f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
                break;
        }
        // Clearing gameoverStatus lets timer count down again.
        GameManager.Instance.gameoverStatus = false;
        AudioListener.pause = false;
        iTween.MoveTo(PauseScreen, iTween.Hash("x", -850f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
        HelpScreen.SetActive(false);
    }

    /// <summary>
    /// gameoverStatus also serves as the pause flag, so timer stops counting while paused, and
    /// GameTutorial's ShowNextMsg does not freeze time itself while it is set.
    /// </summary>
    public void Paused()
    {
        GameManager.Instance.gameoverStatus = true;
        AudioListener.pause = true;
        MainCamera.GetComponent<RadarSystem>().enabled = false;
        Debug.Log("Sequence 2");
        ConsoliAds.Instance.ShowAd(2);
        PauseScreen.SetActive(true);
        iTween.MoveTo(PauseScreen, iTween.Hash("x", 0f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
        // Time stops only after 1 second so the 0.5 second scaled-time slide-in can finish first.
        // The intro's coroutine ends here so it cannot cancel that; Continue slides the panel out.
        StopAllCoroutines();
        StartCoroutine(LateGamePause());
    }

    IEnumerator LateGamePause()
    {
        yield return new WaitForSeconds(1f);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Only requests ad 4 here; this class adds time only once GameManager.Instance.Reward is set,
    /// which Update checks every frame.
    /// </summary>
    public void WatchVideo()
    {
        Debug.Log("Video btn clicked");
        ConsoliAds.Instance.ShowAd(4);
    }
}
