/*
 * Walks level 1 through an eight-step control tutorial. LateActive freezes time after 3.5 seconds
 * and shows the first instruction. Each step method acts only on level 1 while
 * GameManager.Instance.nextMsg is set and count equals its own step, from Ascend at 1 to Descend
 * at 8. A matching press resumes time, hides the instruction, clears nextMsg and starts
 * ShowNextMsg, which after 10 seconds shows the next instruction or, after step 8, shows the win
 * dialog and unlocks the next level. count is always one past the index of the last instruction
 * shown, so Inst needs at least eight entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class GameTutorial : MonoBehaviour
{
    /// <summary>
    /// Number of instructions shown so far: 0 until LateActive runs and 8 once the last one is up.
    /// </summary>
    int count;
    /// <summary>
    /// Instruction panels in step order; index k belongs to the step method that expects count k +
    /// 1.
    /// </summary>
    public GameObject[] Inst;
    public GameObject MsgPanel;
    public GameObject WinDialog;
    public GameObject MainCamera;
    // Use this for initialization
    void Start()
    {
        WinDialog.SetActive(false);
        StartCoroutine(LateActive());
    }

    /// <summary>
    /// Step 1. Clearing nextMsg before the coroutine starts makes repeat presses do nothing until
    /// the next instruction appears.
    /// </summary>
    public void Ascend()
    {
        if (GameManager.Instance.currentLevel == 1)
        {
            if (GameManager.Instance.nextMsg == true)
            {
                if (count == 1)
                {
                    Debug.Log("Ascend");
                    Time.timeScale = 1f;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    /// <summary>
    /// Step 2, following the same pattern as Ascend with count 2.
    /// </summary>
    public void TurnRight()
    {
        if (GameManager.Instance.currentLevel == 1)
        {
            if (GameManager.Instance.nextMsg == true)
            {
                if (count == 2)
                {
                    Time.timeScale = 1f;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    public void TurnLeft()
    {
        if (GameManager.Instance.currentLevel == 1)
        {
            if (GameManager.Instance.nextMsg == true)
            {
                if (count == 3)
                {
                    Time.timeScale = 1f;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    public void LeanForward()
    {
        if (GameManager.Instance.currentLevel == 1)
        {
            if (GameManager.Instance.nextMsg == true)
            {
                if (count == 4)
                {
                    Time.timeScale = 1f;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    public void LeanBackward()
    {
        if (GameManager.Instance.currentLevel == 1)
        {
            if (GameManager.Instance.nextMsg == true)
            {
                if (count == 5)
                {
                    Time.timeScale = 1f;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    public void LeanRight()
    {
        if (GameManager.Instance.currentLevel == 1)
        {
            if (GameManager.Instance.nextMsg == true)
            {
                if (count == 6)
                {
                    Time.timeScale = 1f;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    Debug.Log("Changed");
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    public void LeanLeft()
    {
        if (GameManager.Instance.currentLevel == 1)
        {
            if (GameManager.Instance.nextMsg == true)
            {
                if (count == 7)
                {
                    Time.timeScale = 1f;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    Debug.Log("Changed");
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    /// <summary>
    /// The last step. With count at 8, the ShowNextMsg that starts here takes the win branch.
    /// </summary>
    public void Descend()
    {
        if (GameManager.Instance.currentLevel == 1)
        {
            if (GameManager.Instance.nextMsg == true)
            {
                if (count == 8)
                {
                    Time.timeScale = 1f;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    /// <summary>
    /// A scaled-time wait. Freezing time afterwards holds play still while the first instruction,
    /// Inst[0], is read.
    /// </summary>
    IEnumerator LateActive()
    {
        yield return new WaitForSeconds(3.5f);
        Time.timeScale = 0f;
        MsgPanel.SetActive(true);
        Inst[count].SetActive(true);
        count = count + 1;
        GameManager.Instance.nextMsg = true;
    }

    /// <summary>
    /// For example, after Ascend count is 1, so 10 seconds later Inst[1] shows, count becomes 2 and
    /// TurnRight is armed. After Descend count is 8, so the win branch runs instead.
    /// </summary>
    IEnumerator ShowNextMsg()
    {
        yield return new WaitForSeconds(10f);
        if (count != 8)
        {
            // While gameoverStatus is set, as during a pause or after game over, time is left as
            // it is.
            if (GameManager.Instance.gameoverStatus == false)
            {
                Time.timeScale = 0f;
            }
            MsgPanel.SetActive(true);
            Inst[count].SetActive(true);
            count = count + 1;
            GameManager.Instance.nextMsg = true;
        }
        else if (count == 8)
        {
            // Setting gameoverStatus halts GamePlayScript's countdown, so after a win the run
            // cannot fail on time.
            WinDialog.SetActive(true);
            GameManager.Instance.gameoverStatus = true;
            MainCamera.GetComponent<RadarSystem>().enabled = false;
            // trackcounter holds the number of unlocked levels. It rises by one only when this
            // level is the last one unlocked, and it is never raised past 6. For example, 1 on
            // level 1 becomes 2. With no stored value it counts as 1, as level 1 is always open.
            int numOfTrackUnlck = PlayerPrefs.GetInt("trackcounter", 1);
            if (numOfTrackUnlck < 6)
            {
                if (GameManager.Instance.currentLevel == numOfTrackUnlck)
                {
                    PlayerPrefs.SetInt("trackcounter", GameManager.Instance.currentLevel + 1);
                }
            }
            if (!PlayerPrefsX.GetBool("sms_unlock_remove_ads"))
            {
                Debug.Log("Sequence 2");
            }
            // Freezes play behind the win dialog.
            Time.timeScale = 0f;
        }
    }
}
