/*
 * Connects the game to ad and toast methods on the current Android activity, which it reaches
 * through the UnityPlayer Java class. Awake keeps the first instance alive across scenes, destroys
 * later copies and asks the activity to load interstitial and video ads. AdShowRequest_Unity
 * chooses an ad by a type string, and the interstitial path goes through a 60-second cooldown kept
 * by isShow and timer. The callback methods react to ad events: onAdClose sets PlayerPrefs flags
 * from the stored "ID", onAdClick unlocks by ID, and onShowMsg parses "id_status" strings into
 * toasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first object to run Awake; any later copy sees it set and destroys itself.
    /// </summary>
    private static SDKManager instance;
    private float time;
    /// <summary>
    /// ac and ao are shared by both show methods, and InitMi reads ao one second after
    /// ShowMIInterAD stored it.
    /// </summary>
    private AndroidJavaClass ac;
    private AndroidJavaObject ao;
    private GameObject item;
    /// <summary>
    /// isShow and timer form the interstitial cooldown: isShow blocks new interstitials, and Update
    /// clears it once timer passes 60 seconds.
    /// </summary>
    private bool isShow;
    private float timer;
    private int once;  //记录调用的次数

    public static SDKManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SDKManager();
        }
        return instance;
    }

    public void OnClickLock(GameObject obj)
    {
        item = obj;
    }

    void Awake()
    {
        // The object is renamed before the duplicate check, so a copy also carries this name for
        // the instant before it is destroyed.
        gameObject.name = "SDKManager";

        // A Unity object converts to false when it is null or destroyed, so only the first
        // surviving instance passes on to register itself.
        if (instance)
        {
            DestroyImmediate(gameObject);
            // Returning here stops a duplicate from asking the activity to load ads a second time.
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

        // On any other platform no ads are loaded at all.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                Debug.Log("MI 开始加载广告");
                androidJavaObject.Call("InitInterAD");
                androidJavaObject.Call("InitVideoAD");
            }
                

        }

    }
    // Start is called before the first frame update
    void Start()
    {
      
    }

    //是否在展示
    public bool isInterstitialAdHide(int id)
    {

        if (Application.platform == RuntimePlatform.Android)
        {

            using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                return androidJavaObject.Call<bool>("isInterstitialAdHide", id);
            }

        }
        // Off Android the ad is always reported as hidden.
        return true;
    }


    //方法名， 实例对象  开屏广告id   私有参数  参数
    //调用自己的unity功能
    void InitializeAds(string Method, AndroidJavaObject ao, string  adId, string openId, int gravity, int limit)
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            // The same Java object is both the call target and its first argument.
            ao.Call(Method, ao, adId, openId, gravity, limit);

        }
    }
    
    //展示广告
    public void  AdShowRequest_Unity(string Type, int ID = 0)
    {
        //调用安卓端原生功能
        if (Application.platform == RuntimePlatform.Android)
        {
           
            
            using (AndroidJavaClass AJN_UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                
                AndroidJavaObject AJO_currentActivity = AJN_UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
                if (AJO_currentActivity != null)
                {
                    // A Type that matches no branch does nothing.
                    if (Type == "Banner")
                    {
                                                
                        AJO_currentActivity.Call("UShowBanner");
                    }
                    else if (Type == "Ad") //插屏广告
                    {
                       ShowMIInterAD();
                    }
                    else if (Type == "CloseBanner") //关闭banner
                    {
                        AJO_currentActivity.Call("UCloseBanner");
                    } else if(Type == "Reward") //视频广告
                    {
                        ShowMIRewardVideoAD();
                    }
                }

            }
        }
        else
        {
            // Off Android, the ID is passed to onAdClick as if an ad were clicked; for example ID
            // 10000 sets Control.instance.isUnlock.
            onAdClick(ID);
            Debug.LogError(Type + "   " + ID);
        }
    }
    void Update()
    {
        if(isShow)
        {
            // The timer only runs while an interstitial is on cooldown.
            timer += Time.deltaTime;
            // Example: an interstitial shown at 0 s blocks every request for the next 60 s, and
            // the first request after that shows again.
            if(timer > 60)
            {
                isShow = false;
                timer = 0;
                Debug.Log("重置1分钟间隔的数据");
            }
        }
    }

    // 展示插屏广告
    public void ShowMIInterAD()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The using block disposes ac when it ends, but the activity object stays in ao for
            // InitMi.
            using (ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {

                ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
                if (!isShow)
                {
                    Debug.Log("我还没展示过插屏， once为1111111111时间为：" + timer);
                    //展示插屏广告
                    isShow = true;
                    ao.Call("ShowInterAD");
                    // Showing consumes the loaded interstitial, so a new one is loaded after a
                    // one-second delay.
                    StartCoroutine(InitMi());
                }
                else 
                {
                    Debug.Log("展示了插屏，上一次播放的时间在：" + timer + "::秒之前");
                }
            }
        }
    }

    //视频广告奖励
    public void ShowMIRewardVideoAD()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
                ao.Call("ShowVideoAD");
            }
        }
    }


    IEnumerator InitMi()
    {
        //延时是为了防止偶尔收到广告关闭回调的时候  没有收到广告点击回调， 导致  广告关闭后  广告界面变成黑色
        yield return new WaitForSeconds(1);
        // Calls whatever activity reference ao holds when the delay ends, which a reward call in
        // that second may have replaced.
        ao.Call("InitInterAD");
    }

    public void onAdReady(object obj)
    {


    }

    public void onAdClose(object obj)
    {
        // GetInt returns 0 when the key is missing, so a missing key, like any value outside 1–7,
        // leaves "OffClickAd" unchanged.
        switch (PlayerPrefs.GetInt("ID"))
        {
            case 1:
                //救命药
                PlayerPrefs.SetInt("OffClickAd", 1);
                // Only ID 1 also resets the game speed to normal.
                Time.timeScale = 1;
                break;
            case 2:
                //护盾 
                PlayerPrefs.SetInt("OffClickAd", 2);
                break;
            case 3:
                //导弹
                PlayerPrefs.SetInt("OffClickAd", 3);
                break ;
            case 4:
                //  回血
                PlayerPrefs.SetInt("OffClickAd", 4);

                break;
            case 5:
                //闪电
                PlayerPrefs.SetInt("OffClickAd", 5);
                break;
            case 6:
                PlayerPrefs.SetInt("OffClickAd", 6);
                break;
            case 7:
                PlayerPrefs.SetInt("OffClickAd", 7);
                break;
        }

        // For ID 2 the object named "Player" gets its "Player" tag back.
        if (PlayerPrefs.GetInt("ID") == 2)
        {
            GameObject.Find("Player").tag = "Player";
        }
    }

    public void onAdShow(object obj)
    {
    }

    public void onAdFailed(object obj)
    {
        print("WD_LOG--onAdFailed:" + obj);
    }


    public void onAdClick(object obj)
    {
        print("WD_LOG--onAdClick:" + obj);
        // The match is made on the string form, so an int 10000 and the string "10000" both reach
        // the unlock branch.
        if (obj.ToString() == "1")
        {
        }
        else if (obj.ToString() == "10000")
        {
            //解封
            print("WD_LOG--44");
            Control.instance.isUnlock = true;
        }
        else if (obj.ToString() == "5")
        {
            print("WD_LOG--55");
        }
        else if (obj.ToString() == "6")
        {
            print("WD_LOG--66");
        }

    }

    public void GetUnlockId()
    {
        // Removes the object named "Lock1" from the scene.
        Destroy(GameObject.Find("Lock1"));
    }
    public void onShowMsg(object obj)
    {


        print("WD_LOG--onShowMsg:" + obj);
        // A null message ends here, before any parsing.
        if (obj == null)
        {
            return;
        }
        string str = obj as string;
        // Example: "5_2" splits into "5" and "2", an ID and a status, where status 1 means shown,
        // 2 failed and 3 already claimed.
        string[] words = str.Split('_');
        // Input without exactly one underscore, such as "5" or "5_2_9", is ignored.
        if (words.Length != 2)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The class handle is released at once, while the activity object jo is kept for the
        // toast.
        jc.Dispose();
        if (jo != null)
        {
            print("onShow调用++++++++++++++++++++++++++++++++");
            if (words[1] == "1")//展示
            {


                switch (words[0])
                {
                    case "4":
                        print("case1+++++++++++++++++++++++++++");
                        break;
                    case "5":

                        break;
                    case "6":

                        break;
                    default:
                        break;
                }
            }
            else if (words[1] == "2")//展示失败
            {
                switch (words[0])
                {
                    case "1":
                    case "2":
                    case "3":                     
                    case "10000":
                    case "5":
                    case "6":
                        // Example: "10000_2" toasts the not-ready message, while an unlisted ID
                        // like "4_2" shows nothing.
                        StartCoroutine(StartContext(jo, "广告资源未准备好,请稍后再试"));
                        break;
                    default:
                        break;
                }
            }
            else if (words[1] == "3")//这个奖励已经领取过了
            {
                switch (words[0])
                {
                    case "1":
                    case "2":
                    case "3":
                        // IDs 1–3 fall through with no toast when the status is 3.
                        break;
                    case "10000":                     
                    case "5":
                    case "6":
                        StartCoroutine(StartContext(jo, "今日奖励已领取"));
                        break;
                    default:
                        break;
                }
            }
        }

    }

    IEnumerator StartContext(AndroidJavaObject ao, string obj)
    {
        // Waits until the current frame ends, then asks the activity to show the toast text.
        yield return new WaitForEndOfFrame();
        ao.Call("showToast", obj);
    }

}
