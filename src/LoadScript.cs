/*
 * Shows a looping bat animation while the next stage loads, and picks that stage from
 * TitleControll.g_info_gameStage in Start. Stages 1, 2, 3 and 5 load a built-in scene directly.
 * Stages 7 to 9, and every other value, run a coroutine that fetches an asset bundle through the
 * cache and then loads a scene from it. Update runs both the animation clock and a time-out clock,
 * and the coroutines reset the time-out clock at each phase. Warning and time-out panels are shown
 * by moving them on screen, and their buttons either return to Scene1 or restart the time-out
 * wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AssetBundles;

public class LoadScript : MonoBehaviour
{
    public GameObject loadPanel;
    public Image loadImage;
    public AudioSource flap;
    public GameObject warnPanel;
    public Text warnText;
    public Text ProcText;

    public GameObject timeUpPanel;

    /// <summary>
    /// Animation clock. Any value above zero keeps it running, and it cycles between 1 and 3.4
    /// seconds.
    /// </summary>
    private float loadTimer;    //経過時間計測用
    /// <summary>
    /// Time-out clock. Zero means stopped; above zero it counts seconds since it was last reset to
    /// 1.
    /// </summary>
    private float timeUpTimer;

    /// <summary>
    /// Frames loaded from Resources in Start: one blank frame plus the five bat frames below.
    /// </summary>
    private Sprite blankSprite;
    private Sprite bat1Sprite;
    private Sprite bat2Sprite;
    private Sprite bat3Sprite;
    private Sprite bat4Sprite;
    private Sprite bat5Sprite;

    //StartはUpdateの1フレーム前に呼ばれる
    void Start()
    {
        blankSprite = Resources.Load<Sprite>("Image/blank");
        bat1Sprite = Resources.Load<Sprite>("Image/bat01");
        bat2Sprite = Resources.Load<Sprite>("Image/bat02");
        bat3Sprite = Resources.Load<Sprite>("Image/bat03");
        bat4Sprite = Resources.Load<Sprite>("Image/bat04");
        bat5Sprite = Resources.Load<Sprite>("Image/bat05");

        // Starting at 1 rather than 0 both switches the animation on and places it 0.4 s before
        // the first bat frame.
        loadTimer = 1f;

        warnText.text = string.Empty;
        ProcText.text = string.Empty;

        //警告パネル非表示
        warnPanel.transform.localPosition = new Vector3(5000, -5000, 0);

        //時間切れパネル非表示
        timeUpPanel.transform.localPosition = new Vector3(5000, -5000, 0);

        // The direct scene loads never set timeUpTimer, so the time-out panel can only appear on
        // the coroutine paths.
        if (TitleControll.g_info_gameStage == 1)
        {
            SceneManager.LoadSceneAsync("School Corridor");
        }
        else if (TitleControll.g_info_gameStage == 2)
        {
            SceneManager.LoadSceneAsync("Classroom");
        }
        else if (TitleControll.g_info_gameStage == 3)
        {
            SceneManager.LoadSceneAsync("School Restroom_WOMEN");
        }
        else if (TitleControll.g_info_gameStage == 5)
        {
            SceneManager.LoadSceneAsync("School Infirmery2");
        }
        else if (TitleControll.g_info_gameStage == 7)
        {
            // Arms the time-out clock before the download coroutine begins.
            timeUpTimer = 1f;
            StartCoroutine(StartLoadStage8());
        }
        else if (TitleControll.g_info_gameStage == 8)
        {
            timeUpTimer = 1f;
            StartCoroutine(StartLoadStage8());
        }
        else if (TitleControll.g_info_gameStage == 9)
        {
            timeUpTimer = 1f;
            StartCoroutine(StartLoadStage8());
        }
        else
        {
            timeUpTimer = 1f;
            StartCoroutine(StartLoadStage1());
        }

        // The interstitial is requested on every stage path, and OnDestroy releases the same
        // object.
        adMobObj = new AdMobControll();
        adMobObj.RequestInterstitial(true);

        flap.Play();
    }

    //Updateは定期周期で呼ばれる
    void Update()
    {
        // Example: starting at 1, frames change at 1.4, 1.8, 2.2, 2.6 and 3.0, and the blank frame
        // shows at 3.4 as the clock drops back to 1. That gives a 2.4 s cycle at 0.4 s per frame.
        // Below 1.4 no branch matches, so the previous sprite stays.
        if (loadTimer > 0f)
        {
            loadTimer += Time.deltaTime;

            // Thresholds are tested from the highest down, so only the latest frame reached is
            // applied.
            if (loadTimer >= 3.4)
            {
                loadImage.sprite = blankSprite;
                loadTimer = 1f;
            }
            else if (loadTimer >= 3.0)
            {
                loadImage.sprite = bat5Sprite;
            }
            else if (loadTimer >= 2.6)
            {
                loadImage.sprite = bat4Sprite;
            }
            else if (loadTimer >= 2.2)
            {
                loadImage.sprite = bat3Sprite;
            }
            else if (loadTimer >= 1.8)
            {
                loadImage.sprite = bat2Sprite;
            }
            else if (loadTimer >= 1.4)
            {
                loadImage.sprite = bat1Sprite;
            }
        }

        // Two limits apply. After 10 s the panel appears only if the device reports no network;
        // after 100 s it appears regardless. Setting the clock to 0 stops further checks until a
        // button or coroutine sets it to 1 again.
        if (timeUpTimer > 0f)
        {
            timeUpTimer += Time.deltaTime;
            if (timeUpTimer > 100f)
            {
                timeUpTimer = 0f;

                //時間切れパネル表示
                timeUpPanel.transform.localPosition = new Vector3(0, 0, 0);
            }
            else if (timeUpTimer > 10f)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    timeUpTimer = 0f;

                    //時間切れパネル表示
                    timeUpPanel.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
        }

    }

    /// <summary>
    /// Relies on Start having run, since adMobObj is only created there.
    /// </summary>
    void OnDestroy()
    {
        adMobObj.DestoroyInterstitial();
    }

    /// <summary>
    /// Static, so the bundle from an earlier visit to this scene can be unloaded before the next
    /// download replaces it.
    /// </summary>
    private static AssetBundle bundle = null;
    AdMobControll adMobObj = null;

    /// <summary>
    /// Waits for Caching to be ready, fetches the bundle from cache or network, then loads the
    /// scene it provides. ProcText reports each phase, and timeUpTimer is reset to 1 at each one,
    /// so every phase gets its own 10 s and 100 s windows.
    /// </summary>
    IEnumerator StartLoadStage1()
    {
        var wwwError = false;

        // Unload(false) frees the old bundle's data but leaves objects already loaded from it in
        // place.
        if (bundle != null)
        {
            //メモリ内のデータを削除
            bundle.Unload(false);
        }

        ProcText.text = "キャッシュ確認中";
        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        timeUpTimer = 1f;
        ProcText.text = "キャッシュ確認OK 接続中";

        // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        using (WWW www = WWW.LoadFromCacheOrDownload("https://downloads.example/stage1d?dl=1", 0))
        {
            yield return www;

            // Handle eventual errors
            if (www.error != null && www.error != string.Empty)
            {
                wwwError = true;
                Debug.Log("wwwng");
            }
            else
            {
                ProcText.text = "キャッシュ確認OK 接続OK";
                Debug.Log("wwwok");
            }

            bundle = www.assetBundle;

            // With no bundle, a network error gets the connection message and no error gets the
            // memory message. The coroutine then stops with the warning panel shown and the
            // time-out clock still running.
            if (bundle == null)
            {
                Debug.Log("bundleng");
                if (wwwError)
                {
                    warnText.text = "接続できませんでした\n通信状態を確認してください";
                }
                else
                {
                    warnText.text = "ロードできませんでした\nメモリ容量を確認してください";
                }

                warnPanel.transform.localPosition = new Vector3(0, 0, 0);
                yield break;
            }

            timeUpTimer = 1f;
            ProcText.text = "キャッシュ確認OK 接続OK\nロード中";
            // The scene comes from the bundle just loaded, which stays referenced in bundle while
            // the scene loads.
            yield return SceneManager.LoadSceneAsync("SCHOOL_twilight");
            ProcText.text = "キャッシュ確認OK 接続OK\nロードOK";
        }

    }

    /// <summary>
    /// Same step-by-step sequence as StartLoadStage1, differing only in the bundle fetched, the
    /// target scene and the debug logging.
    /// </summary>
    IEnumerator StartLoadStage8()
    {
        var wwwError = false;

        if (bundle != null)
        {
            //メモリ内のデータを削除
            bundle.Unload(false);
        }

        ProcText.text = "キャッシュ確認中";
        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        timeUpTimer = 1f;
        ProcText.text = "キャッシュ確認OK 接続中";

        // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        using (WWW www = WWW.LoadFromCacheOrDownload("https://downloads.example/stage8d?dl=1", 0))
        {
            yield return www;

            // Handle eventual errors
            if (www.error != null && www.error != string.Empty)
            {
                wwwError = true;
            }
            else
            {
                ProcText.text = "キャッシュ確認OK 接続OK";
            }

            bundle = www.assetBundle;

            if (bundle == null)
            {
                if (wwwError)
                {
                    warnText.text = "接続できませんでした\n通信状態を確認してください";
                }
                else
                {
                    warnText.text = "ロードできませんでした\nメモリ容量を確認してください";
                }

                warnPanel.transform.localPosition = new Vector3(0, 0, 0);
                yield break;
            }

            timeUpTimer = 1f;
            ProcText.text = "キャッシュ確認OK 接続OK\nロード中";
            yield return SceneManager.LoadSceneAsync("School Gymnasium");
            ProcText.text = "キャッシュ確認OK 接続OK\nロードOK";
        }

    }

    /// <summary>
    /// Keeps this object across scene loads, points AssetBundleManager at a source URL, and waits
    /// for its manifest request if one is returned. A null request is only logged.
    /// </summary>
    IEnumerator Initialize()
    {
        // Don't destory this gameobject as we depend on it to run the loading script
        DontDestroyOnLoad(gameObject);

        //ベースURLの設定
        AssetBundleManager.SetSourceAssetBundleURL("https://downloads.example/stage1.unity3d");

        // Initialize AssetBundleManifest which loads the AssetBundleManifest object.
        var request = AssetBundleManager.Initialize();
        if (request != null)
        {
            Debug.Log("request1ok");
            yield return StartCoroutine(request);
        }
        else
        {
            Debug.Log("request1ng");
        }
    }

    // Load level from assetBundle.
    protected IEnumerator InitializeLevelAsync(string sceneName, bool isAdditive)
    {
        // Start a load operation for the level
        var request = AssetBundleManager.LoadLevelAsync("stage1", sceneName, isAdditive);
        if (request == null)
        {
            Debug.Log("request2ng");
            yield break;
        }

        Debug.Log("request2ok");

        yield return StartCoroutine(request);
    }

    /// <summary>
    /// Warning panel button: leaves for Scene1.
    /// </summary>
    public void PushWarnOK()
    {
        SceneManager.LoadSceneAsync("Scene1");
    }

    /// <summary>
    /// Time-out panel answer to give up: also returns to Scene1.
    /// </summary>
    public void PushTimeupYes()
    {
        SceneManager.LoadSceneAsync("Scene1");
    }

    /// <summary>
    /// Answer to keep waiting: restarts the time-out clock at 1 and hides the panel. The network
    /// check can then show it again only after another 10 s.
    /// </summary>
    public void PushTimeupNo()
    {
        timeUpTimer = 1f;
        //時間切れパネル非表示
        timeUpPanel.transform.localPosition = new Vector3(5000, -5000, 0);
    }
}
