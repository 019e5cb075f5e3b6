/*
 * Runs the main menu screen: PanelActivity switches six panels at once and pauses the background
 * music only while the loading panel is up, while the other handlers pick which panels to show.
 * Music and sound on/off flags and the cash total live in PlayerPrefs and are copied to button
 * sprites and text on start and when returning. Play runs the Loading coroutine, which leads to
 * the store view, and LoadGamePlay shows the loading panel and after four seconds starts loading
 * the GamePlay scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last MenuManager to wake holds it.
    /// </summary>
    public static MenuManager instance;

    [Header("Panels")]
    public GameObject MenuPanel;
    public GameObject LevelSelectionPanel;
    public GameObject QuitPanel;
    public GameObject LoadingPanel;
    public GameObject StorePanel;
    public GameObject SettingPanel;
    public GameObject WatchVideo;
    public Text TotalCash1;
    public Text TotalCash2;

    [Header("Settings")]
    public Image Musicbtn;
    public Image Soundbtn;
    public Sprite[] MusicSoundOnOff;

    [Header("Store")]
    public GameObject StoreElements;
    public GameObject MenuElements;
    public AudioSource backgroundMusic;

    AsyncOperation asyncLoader;
    private float _TotalCash;
    bool isLoadingComplete;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A time scale near zero, as left by ShowQuit, would stall every scaled wait and Invoke,
        // so it is restored to 1.
        if (Time.timeScale < 0.1f)
        {
            Time.timeScale = 1;
        }
        // On first run the key is missing, so it is set to 1; the block below then turns music and
        // sound on and clears the flag, so these defaults are written once and later choices
        // persist.
        if (!PlayerPrefs.HasKey("isMusicSet"))
        {
            PlayerPrefs.SetInt("isMusicSet", 1);
        }

        if (PlayerPrefs.GetInt("isMusicSet") == 1)
        {
            PlayerPrefs.SetInt("IsMusicAuio", 1);
            PlayerPrefs.SetInt("IsSoundAuio", 1);
            PlayerPrefs.SetInt("isMusicSet", 0);
        }


        AudioListener.pause = false;
        backgroundMusic.gameObject.SetActive(false);
        backgroundMusic.gameObject.SetActive(true);
        backgroundMusic.Play();
        PanelActivity(true, false, false, false, false, false);
        CheckAudioBackup();
        // GetInt gives 0 when TotalCash was never saved.
        _TotalCash = PlayerPrefs.GetInt("TotalCash");
        TotalCash1.text = _TotalCash.ToString();
        TotalCash2.text = _TotalCash.ToString();
    }

    void Update()
    {
    }
    public void ShowMenu()
    {
        _TotalCash = PlayerPrefs.GetInt("TotalCash");
        TotalCash1.text = _TotalCash.ToString();
        ShowMenuObjects(true);
        ShowStore(false);
        PanelActivity(true, false, false, false, false, false);

        // Undoes the freeze set by ShowQuit.
        Time.timeScale = 1.0f;
    }
    public void ShowQuit()//展示Quit面板
    {
        // Skips a second call, so an already open quit panel is not reset.
        if (QuitPanel.activeSelf)
        {
            return;
        }
        PanelActivity(false, false, false, true, false, false);
        Time.timeScale = 0.0f;
    }
    public void OnClickSetting()//设置按钮
    {
        PanelActivity(false, true, false, false, false, false);
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }
    public void OnclickPlay()//点击开始游戏按钮
    {
        StopCoroutine(Loading("Store"));
        StartCoroutine(Loading("Store"));
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }
    public void OnClickYES()
    {
        Application.Quit();
    }
    public void OnClickNO()
    {
        ShowMenu();
    }
    public void OnClickRateUs()//评分按钮
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }
    public void OnClickMoreGames()//更多游戏
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    /// <summary>
    /// Store 
    /// </summary>
    public void OnClickAddCash()
    {
        WatchVideo.SetActive(true);

    }
    public void OnClickCancel()
    {
        WatchVideo.SetActive(false);
    }



    void ShowMenuObjects(bool isTrue = false)
    {
        MenuElements.SetActive(isTrue);
    }
    void ShowStore(bool isTrue = false)
    {
        StoreElements.SetActive(isTrue);
        // The lookup runs only when showing, so hiding works without a StoreManager in the scene;
        // showing needs one or this line throws.
        if (isTrue && FindObjectOfType<StoreManager>()._DialoguePanel.gameObject.activeSelf)
        {
            FindObjectOfType<StoreManager>()._DialoguePanel.gameObject.SetActive(false);
        }
    }
    public void ShowLevelSelection()
    {
        _TotalCash = PlayerPrefs.GetInt("TotalCash");
        TotalCash2.text = _TotalCash.ToString();
        ShowStore(false);
        PanelActivity(false, false, true, false, false, false);
    }
    /// <summary>
    /// Every call sets all six panels, so any flag left false hides that panel; for example
    /// ShowLevelSelection passes only isLevelSelection true.
    /// </summary>
    public void PanelActivity(bool isMenu = false, bool isSetting = false, bool isLevelSelection = false, bool isQuit = false, bool isLoading = false, bool isStore = false)
    {
        if (isLoading)
        {
            backgroundMusic.Pause();
        }
        else
        {
            backgroundMusic.UnPause();
        }
        MenuPanel.SetActive(isMenu);
        LevelSelectionPanel.SetActive(isLevelSelection);
        SettingPanel.SetActive(isSetting);
        QuitPanel.SetActive(isQuit);
        LoadingPanel.SetActive(isLoading);
        StorePanel.SetActive(isStore);
    }
    private void StartLoading()
    {
        PanelActivity(true, false, false, false, false, false);
    }
    /// <summary>
    /// A stored 0 turns music on and any other value turns it off; only the flag and sprite change
    /// here.
    /// </summary>
    public void OnClickMusic()
    {
        if (PlayerPrefs.GetInt("IsMusicAuio") == 0)
        {
            SetMusicAudioButton();
        }
        else
        {
            SetMusicAudioButton(false);
        }
    }
    public void OnClickSound()
    {
        if (PlayerPrefs.GetInt("IsSoundAuio") == 0)
        {
            SetSoundAudioButton();
        }
        else
        {
            SetSoundAudioButton(false);
        }
    }
    public void CheckAudioBackup()
    {

        if (PlayerPrefs.GetInt("IsMusicAuio") == 1)
        {
            SetMusicAudioButton();
        }
        else
        {
            SetMusicAudioButton(false);
        }
        if (PlayerPrefs.GetInt("IsSoundAuio") == 1)
        {
            SetSoundAudioButton();
        }
        else
        {
            SetSoundAudioButton(false);
        }
    }

    /// <summary>
    /// MusicSoundOnOff needs at least four sprites: 0 and 1 for music on and off, 2 and 3 for sound
    /// on and off.
    /// </summary>
    public void SetMusicAudioButton(bool isMusic = true)
    {
        if (isMusic)
        {
            PlayerPrefs.SetInt("IsMusicAuio", 1);
            Musicbtn.sprite = MusicSoundOnOff[0];
        }
        else
        {
            PlayerPrefs.SetInt("IsMusicAuio", 0);
            Musicbtn.sprite = MusicSoundOnOff[1];

        }
    }
    public void SetSoundAudioButton(bool isSound = true)
    {
        if (isSound)
        {
            PlayerPrefs.SetInt("IsSoundAuio", 1);
            Soundbtn.sprite = MusicSoundOnOff[2];
        }
        else
        {
            PlayerPrefs.SetInt("IsSoundAuio", 0);
            Soundbtn.sprite = MusicSoundOnOff[3];

        }
    }


    /// <summary>
    /// 加载场景
    /// </summary>
    public IEnumerator Loading(string text)
    {
        PanelActivity(false, false, false, false, true, false);
        yield return new WaitForSeconds(0.001f);
        if (text == "Store")
        {
            yield return new WaitForSeconds(1.5f);
            Store();
        }
        if (text == "Back")
        {
            yield return new WaitForSeconds(2);
            print("Back");
            ShowMenu();
        }

    }
    public void Store()
    {
        ShowMenuObjects(false);
        ShowStore(true);
        PanelActivity(false, false, false, false, false, true);
    }


    /// <summary>
    /// 加载游戏场景
    /// </summary>
    public void LoadGamePlay()
    {
        // Music pauses because the loading flag is set.
        PanelActivity(false, false, false, false, true, false);
        // Invoke finds the method by its name string and waits four scaled seconds, so renaming
        // loadlevelMain breaks this call without a compile error.
        Invoke("loadlevelMain", 4f);
    }
    private void loadlevelMain()
    {
        // The scene named GamePlay must be in the build for this load to succeed.
        asyncLoader = SceneManager.LoadSceneAsync("GamePlay");
    }
    public void quitGame()//退出游戏
    {
        CallAndroidUtil.GetInstance.CallAndroid("quitGame");
    }
    public void moreGame()//更多游戏
    {
        CallAndroidUtil.GetInstance.CallAndroid("moreGame");
    }
    public void YinSi()//隐私政策
    {
        CallAndroidUtil.GetInstance.CallAndroid("yinsi");
    }
    public void YuanSheng()//原生
    {
        // Range with int bounds excludes the upper bound, so ran is 0 to 100; the 36 values from 0
        // to 35 give about a 36 percent chance, and either branch only writes a log line.
        int ran = UnityEngine.Random.Range(0, 101);
        if (ran <= 35)
        {
            Debug.Log("触发原生!");
        }
        else
        {
            Debug.Log("未触发原生!");
        }
    }
}
