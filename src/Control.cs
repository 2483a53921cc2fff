/*
 * Drives the menu, select and dressing scenes from one component placed in each scene, branching
 * on the active scene name in Start and Update. Scene changes follow one pattern: a short wait,
 * MoveState raising tranState for two seconds so Update drives the curtain animator's "trans"
 * flag, then a scene load timed to that window. The static girl1First, set by GoGirl1 or GoGirl2
 * before GameScene loads, picks the girl dressed first. girl1 and girl2 report back through
 * DoneGirl1/DoneGirl2 and then call ChangeGirl1/ChangeGirl2 or ReadytoFinal, and FinalLook stages
 * the reveal while Update counts each score board up to that girl's totalp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class Control : MonoBehaviour
{
    private TDGAAccount account;
    /// <summary>
    /// Set in Awake to the newest Control, so girl1 and girl2 always reach the controller of the
    /// scene that is currently loaded.
    /// </summary>
    public static Control instance;
    public GameObject Girl1;
    public GameObject Girl2;
    public GameObject ChangeRoom;
    public GameObject Curtain;
    public GameObject PlayBtn;

    public GameObject GirlBtn1;
    public GameObject GirlBtn2;
    public GameObject GirlList1;
    public GameObject GirlList2;

    public GameObject doneBtn1;
    public GameObject doneBtn2;

    public GameObject exitBd;
    public GameObject exitBtn;

    public GameObject pointBd1;
    public GameObject pointBd2;
    public GameObject fireworks;

    public GameObject moreBtn;

    public GameObject replayBtn;
    public GameObject adBtn1;
    public GameObject adBtn2;

    AudioSource sounds;
    public AudioClip buttonsd;
    public Toggle soundBtn;
    Animator curAnim;

    /// <summary>
    /// Copied into the curtain animator's "trans" bool every frame by Update; MoveState raises it
    /// for two seconds, and ReadytoFinal raises it until FinalLook lowers it.
    /// </summary>
    public bool tranState = false;
    public bool mute;
    public bool exitbu;
    /// <summary>
    /// While true in MenuScene, Update slides the two girls toward their rest positions;
    /// StartPlayBtn sets it and Update clears it on arrival.
    /// </summary>
    public bool girlbu;
    /// <summary>
    /// g1done and g2done are read by the other girl's ReadyNext to decide between switching girls
    /// and starting the finale.
    /// </summary>
    public bool g1done;
    public bool g2done;

    public TextMeshProUGUI result1Text;
    public TextMeshProUGUI result2Text;
    GameObject promoAds;
    /// <summary>
    /// temp holds the lock index chosen in OnCLickLockButton and starts at -1, so isUnlock must
    /// only turn true after temp holds a valid index into lockGroup.
    /// </summary>
    public bool isUnlock = false;
    public GameObject[] lockGroup;
    public int temp = -1;
    /// <summary>
    /// Static so the choice made before loading survives into GameScene's Start.
    /// </summary>
    public static bool girl1First;
    /// <summary>
    /// Per-frame counters behind the score boards' running numbers.
    /// </summary>
    int run1;
    int run2;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {

        // Analytics start only on Android; the crash-reporting setup below runs on every platform.
        if (Application.platform == RuntimePlatform.Android)
        {
            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "xiaomi");
            account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        }
        //Bugly
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();

        // Stays null when no object of that name is in the scene; MakeGirl2 tests it before use.
        promoAds = GameObject.Find("promoAds");

        sounds = GetComponent<AudioSource>();

        // The animator is fetched only when the curtain is active at Start, and Update uses the
        // same check before touching it.
        if (Curtain && Curtain.activeSelf == true)
        {
            curAnim = Curtain.GetComponent<Animator>();
        }
        //背景音乐
        if (PlayerPrefs.HasKey("GameSound"))
        {
            if (PlayerPrefs.GetInt("GameSound") == 1)
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 0;
            }
        }

        // On the menu, the sound toggle is synced to the stored setting before the slide-in and
        // delayed Play button start.
        if (SceneManager.GetActiveScene().name == "MenuScene")
        {
            if (PlayerPrefs.HasKey("GameSound"))
            {
                if (PlayerPrefs.GetInt("GameSound") == 1)
                {

                    soundBtn.isOn = true;
                }
                else
                {
                    soundBtn.isOn = false;
                }
            }
            StartCoroutine(StartPlayBtn());
        }

        if (SceneManager.GetActiveScene().name == "GameScene")
        {

            // Only the girl chosen first keeps her model, item list and done button; MakeGirl1 or
            // MakeGirl2 brings in the other one later.
            if (girl1First)
            {
                Girl2.SetActive(false);
                GirlList2.SetActive(false);
                doneBtn2.SetActive(false);
            }
            else
            {
                Girl1.SetActive(false);
                GirlList1.SetActive(false);
                doneBtn1.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Curtain && Curtain.activeSelf == true)
        {
            curAnim.SetBool("trans", tranState);
        }

        if (isUnlock)
        {
            // Destroys the chosen lock once, then clears the flag so the same index is not
            // destroyed again on the next frame.
            Destroy(lockGroup[temp]);
            isUnlock = false;
        }

        if (SceneManager.GetActiveScene().name == "MenuScene")
        {
            if (girlbu)
            {
                // Girl1 moves right and Girl2 left at 8 units per second; once Girl1 reaches x
                // -4.05 both are snapped to fixed rest positions, so a frame that overshoots still
                // ends them in the same spot.
                Girl1.transform.Translate(Vector3.right * 8 * Time.deltaTime);
                Girl2.transform.Translate(Vector3.left * 8 * Time.deltaTime);
                if (Girl1.transform.position.x >= -4.05f)
                {
                    girlbu = false;
                    Girl1.transform.position = new Vector3(-4.05f, -3.78f, 77);
                    Girl2.transform.position = new Vector3(4.25f, -3.78f, 77);
                }
            }
            if (Input.GetKey(KeyCode.Escape))
            {
            }
        }

        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            if (pointBd1 && pointBd1.activeSelf)
            {
                // Counts up by one per frame once the board is shown; the text stops at totalp
                // while run1 keeps growing, so at 60 frames per second a score of 90 finishes in
                // 1.5 s.
                run1++;
                result1Text.text = run1.ToString();
                if (run1 >= Girl1.GetComponent<girl1>().totalp)
                {
                    result1Text.text = Girl1.GetComponent<girl1>().totalp.ToString();
                }
            }
            if (pointBd2 && pointBd2.activeSelf)
            {
                run2++;
                result2Text.text = run2.ToString();
                if (run2 >= Girl2.GetComponent<girl2>().totalp)
                {
                    result2Text.text = Girl2.GetComponent<girl2>().totalp.ToString();
                }
            }
        }
    }

    public void PlayButtonSd()
    {
        sounds.PlayOneShot(buttonsd);
    }


    /// <summary>
    /// Flips mute and stores GameSound (0 muted, 1 on), saving at once so Start restores it in the
    /// next scene. mute itself is not read from GameSound, so it begins false in each scene and the
    /// first call mutes.
    /// </summary>
    public void MuteSound()
    {
        if (PlayerPrefs.GetInt("Q", 0) == 1)
        {
        }
        PlayerPrefs.SetInt("Q", 1);
        Debug.LogError("333");
        mute = !mute;
        if (mute)
        {

            AudioListener.volume = 0;
            PlayerPrefs.SetInt("GameSound", 0);
        }
        else if (!mute)
        {

            AudioListener.volume = 1;
            PlayerPrefs.SetInt("GameSound", 1);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// girlbu is set at once and the Play button appears two seconds later, while the girls are
    /// still sliding in.
    /// </summary>
    IEnumerator StartPlayBtn()
    {
        girlbu = true;
        yield return new WaitForSeconds(2f);
        PlayBtn.SetActive(true);
    }


    /// <summary>
    /// The argument is inverted before use: passing true hides the exit board and passing false
    /// shows it.
    /// </summary>
    public void ShowExitUI(bool exit)
    {
        PlayButtonSd();
        exit = !exit;
        this.exitBd.SetActive(exit);
    }
    public void ExitGame()
    {
        PlayButtonSd();
        StartCoroutine(QuitGame());

    }
    /// <summary>
    /// The 0.5 s delay lets the click sound start before the application quits.
    /// </summary>
    IEnumerator QuitGame()
    {
        yield return new WaitForSeconds(0.5f);
        Application.Quit();
    }

    /// <summary>
    /// Callers wait the same two seconds after starting this, so their scene load lands as
    /// tranState drops.
    /// </summary>
    IEnumerator MoveState()
    {
        tranState = true;
        yield return new WaitForSeconds(2);
        tranState = false;
    }


    public  void BackMenu()
    {
        sounds.PlayOneShot(buttonsd);
        exitBd.SetActive(false);
        StartCoroutine(ExittoMenu());
    }

    /// <summary>
    /// Loads MenuScene 2.5 s after it starts: 0.5 s pause, then the 2 s curtain transition.
    /// </summary>
    IEnumerator ExittoMenu()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(MoveState());
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("MenuScene");
    }


    public void SelectScene()
    {
        Debug.LogError("444");
        sounds.PlayOneShot(buttonsd);
        StartCoroutine(StartSelectScene());

    }

    /// <summary>
    /// Loads SelectScene 3 s after the click: 1 s pause, then the 2 s transition.
    /// </summary>
    IEnumerator StartSelectScene()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(MoveState());
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("SelectScene");
    }

    public void MoreFSGirl()
    {
        Application.OpenURL("");
    }

    public void MoreNinja()
    {
        Application.OpenURL("");
    }

    /// <summary>
    /// ReplayGame and QuitGameUI both request an ad through SDKManager and return to the menu by
    /// the same path as BackMenu, without touching exitBd.
    /// </summary>
    public void ReplayGame()
    {
        sounds.PlayOneShot(buttonsd);
        SDKManager.GetInstance().AdShowRequest_Unity("Ad", 1001);
        Debug.LogError("5555");
        StartCoroutine(ExittoMenu());
    }

    public void QuitGameUI()
    {
        sounds.PlayOneShot(buttonsd);
        SDKManager.GetInstance().AdShowRequest_Unity("Ad", 1001);
        Debug.LogError("6666");
        StartCoroutine(ExittoMenu());
    }

    /// <summary>
    /// Only records which lock was picked and requests the rewarded ad; Update removes the lock
    /// later, once isUnlock is set to true.
    /// </summary>
    public void OnCLickLockButton(int id)
    {
        SDKManager.GetInstance().AdShowRequest_Unity("Reward", 4);
        temp = id;
        
    }
    



    /// <summary>
    /// Timeline from the call: select button hidden at 1 s, curtain starts at 2 s, GameScene loads
    /// at 4 s.
    /// </summary>
    IEnumerator GoGirl1()
    {
        yield return new WaitForSeconds(1f);
        GirlBtn1.SetActive(false);

        yield return new WaitForSeconds(1f);
        StartCoroutine(MoveState());

        // girl1First is set before the load so that GameScene's Start can pick Girl1 as the first
        // girl shown.
        girl1First = true;
        yield return new WaitForSeconds(2f);

        SceneManager.LoadScene("GameScene");
    }

    public void SelectGirl1()
    {
        sounds.PlayOneShot(buttonsd);
        SDKManager.GetInstance().AdShowRequest_Unity("Ad", 1001);
        Debug.LogError("7777");
        StartCoroutine(GoGirl1());
    }
    public void SelectGirl2()
    {
        sounds.PlayOneShot(buttonsd);
        SDKManager.GetInstance().AdShowRequest_Unity("Ad", 1001);
        Debug.LogError("8888");
        StartCoroutine(GoGirl2());
    }
    /// <summary>
    /// Same timeline as GoGirl1, but girl1First is cleared so GameScene's Start shows Girl2 first.
    /// </summary>
    IEnumerator GoGirl2()
    {
        yield return new WaitForSeconds(1f);
        GirlBtn2.SetActive(false);

        yield return new WaitForSeconds(1f);
        StartCoroutine(MoveState());

        girl1First = false;
        yield return new WaitForSeconds(2f);

        SceneManager.LoadScene("GameScene");
    }

    public void DoneGirl1()
    {
        g1done = true;
    }
    public void DoneGirl2()
    {
        g2done = true;
    }

    public void ChangeGirl1()
    {
        StartCoroutine(MakeGirl1());
    }
    public void ChangeGirl2()
    {
        StartCoroutine(MakeGirl2());
    }

    /// <summary>
    /// After 1 s the curtain starts, and 2 s later, while it covers the stage, Girl2 is swapped out
    /// for Girl1 with her list and done button.
    /// </summary>
    IEnumerator MakeGirl1()
    {
        yield return new WaitForSeconds(1);
        StartCoroutine(MoveState());
        yield return new WaitForSeconds(2f);
        Girl2.SetActive(false);
        GirlList2.SetActive(false);
        Girl1.SetActive(true);
        GirlList1.SetActive(true);

        doneBtn1.SetActive(true);
    }


    /// <summary>
    /// Mirror of MakeGirl1 that brings Girl2 in and hides Girl1.
    /// </summary>
    IEnumerator MakeGirl2()
    {
        yield return new WaitForSeconds(1);
        StartCoroutine(MoveState());
        if (promoAds)
        {

        }
        yield return new WaitForSeconds(2f);

        Girl2.SetActive(true);
        GirlList2.SetActive(true);
        Girl1.SetActive(false);
        GirlList1.SetActive(false);

        doneBtn2.SetActive(true);
    }

    /// <summary>
    /// Raises tranState directly instead of through MoveState, keeping the curtain up until
    /// FinalLook lowers it at 3 s.
    /// </summary>
    public void ReadytoFinal()
    {
        tranState = true;
        doneBtn2.SetActive(false);
        doneBtn1.SetActive(false);
        StartCoroutine(FinalLook());

    }

    /// <summary>
    /// Timeline from the call: 1 s girls and lists hidden, 3 s dressing room and exit button hidden
    /// and curtain lowered, 4 s both girls shown side by side, 6 s score boards shown and Update
    /// begins counting, 8 s fireworks, 10 s replay button.
    /// </summary>
    IEnumerator FinalLook()
    {
        yield return new WaitForSeconds(1);
        Girl1.SetActive(false);
        Girl2.SetActive(false);
        GirlList1.SetActive(false);
        GirlList2.SetActive(false);

        yield return new WaitForSeconds(2);
        ChangeRoom.SetActive(false);
        exitBtn.SetActive(false);

        tranState = false;
        yield return new WaitForSeconds(1);

        Girl1.SetActive(true);
        Girl2.SetActive(true);
        Girl1.transform.position = new Vector3(-2.35f, -0.52f, 82);
        Girl2.transform.position = new Vector3(2.17f, -0.55f, 82);
        yield return new WaitForSeconds(2);
        pointBd1.SetActive(true);
        pointBd2.SetActive(true);

        yield return new WaitForSeconds(2);
        // Only a strictly higher Girl1 score leaves the fireworks where they were placed; a tie or
        // a Girl2 lead moves them to x 4.25 on Girl2's side, so 100 against 100 takes the else
        // branch.
        if (Girl1.GetComponent<girl1>().totalp > Girl2.GetComponent<girl2>().totalp)
        {
            fireworks.SetActive(true);
        }
        else
        {
            fireworks.SetActive(true);
            fireworks.transform.position = new Vector3(4.25f, 0f, 76f);

        }

        yield return new WaitForSeconds(2);
        replayBtn.SetActive(true);




    }
}
