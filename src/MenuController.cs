/*
 * Runs a game's front menu as three panels (main menu, bus selection, level selection), with
 * progress kept in PlayerPrefs under keys such as "Bus{n}Unlocked", "Level{n}Unlocked" and
 * "TotalCash". Play(1) opens bus selection, Play(2) records the shown bus and opens level
 * selection, and LevelHandler records the level and calls Play(3), which loads scene 1. The static
 * SelectedPlayer and SelectedLevel carry those choices into that scene. A locked bus is unlocked
 * by spending cash in Buy, and a bus or level can be unlocked by a rewarded video. For the video
 * path, WatchVideo sets flags that AdCallbackHandler reads once the video ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class MenuController : MonoBehaviour
{
    public GameObject menu, playerSelection, levelSelection, loading, playButton, buy, busLock, videoButton, videoPanel, OkButton;
    public Text videoPanelHeader, videoPanelBody, totalCash, price;
    public GameObject[] Buses;
    public GameObject[] Levels;
    public GameObject[] Locks;
    public int[] BusPrice;
    public AudioManager audioMngr;
    int requestedLevelToUnlock;
    /// <summary>
    /// Static so the chosen level outlives this scene; LevelHandler writes it just before the scene
    /// load.
    /// </summary>
    public static int SelectedLevel=1;

    public static int SelectedPlayer = 1;
    /// <summary>
    /// The bus on screen, counted from 1, so Buses and BusPrice are read at count-1; for example,
    /// count 2 shows Buses[1] priced at BusPrice[1].
    /// </summary>
    int count = 1;
    /// <summary>
    /// Set by WatchVideo and read by AdCallbackHandler to decide whether a finished video unlocks
    /// the current bus or the requested level.
    /// </summary>
    bool BusUnlockRequest, LevelUnlockRequest;
    private void Awake( )
    {
    }
    void RequestAds()
    {
        if (ChartboostSDK.Chartboost.isInitialized())
        
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        
        // The ad object is looked up by the name "Admob" on every call, so the scene must contain
        // an object with that name carrying this component.
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestBanner();
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
    }
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        RequestAds();
        // Bus 1 and level 1 are always marked unlocked, so there is always a playable bus and level.
        PlayerPrefs.SetInt("Bus1Unlocked", 1);
        PlayerPrefs.SetInt("Level1Unlocked", 1);
        ShowTotalScoreOrCash();
        
    }
    void ShowTotalScoreOrCash()
    {
        totalCash.text= GetTotalCash()+" $";
    }
    void CheckUnlockedLevels()
    {
        for(int i=0;i< Levels.Length; i++)
        {
            // Level index i maps to key number i+1, so Levels[0] reads "Level1Unlocked"; a key
            // never written reads as 0, which keeps that level locked.
            if(PlayerPrefs.GetInt("Level"+(i+1)+"Unlocked") ==1)
            {
                Levels[i].GetComponent<Button>().enabled = true;
                // Lock icons are only hidden here and never re-shown, so they start visible in the
                // scene.
                Locks[i].SetActive(false);
               
            }
            else
            {
                Levels[i].GetComponent<Button>().enabled = false;
            }
        }
    }
 
   void CheckLockedBuses()
    {
        // The price label is refreshed even for an unlocked bus, whose buy button is then hidden
        // anyway.
        price.text = BusPrice[count - 1].ToString() + " $";
        if ( PlayerPrefs.GetInt("Bus"+count+"Unlocked") == 1)
        {
            playButton.SetActive(true);
            buy.SetActive(false);
            busLock.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Bus" + count + "Unlocked") ==0)
        {
            buy.SetActive(true);
            playButton.SetActive(false);
            busLock.SetActive(true);
        }

        
        CheckUnityVideoAd();
    }
    void Update()
    {

    }
    void CheckUnityVideoAd()
    {
        // The video button is only changed while bus selection is visible, since it belongs to
        // that panel.
        if(playerSelection.activeSelf)
        {
            if (Advertisement.IsReady() && PlayerPrefs.GetInt("Bus" + count + "Unlocked") == 0)
            {
                videoButton.SetActive(true);

            }
            else
            {
                videoButton.SetActive(false);
            }
        }
        
    }
    void SetBusOnOff()
    {
        for (int i=0;i<Buses.Length;i++)
        {
            if(count-1==i)
            {
                Buses[i].SetActive(true);
            }
            else
            {
                Buses[i].SetActive(false);
            }
        }
    }
    public void Next()
    {
        audioMngr.playClickSound();
        // The upper bound is fixed at 3, so Next reaches at most the third bus whatever the length
        // of Buses.
        if (count < 3)
        {
            count++;
            SetBusOnOff();
            CheckLockedBuses();
        }
       
    }
    public void Back()
    {
        audioMngr.playClickSound();
        if (count > 1 )
        {
            count--;
            SetBusOnOff();
            CheckLockedBuses();
        }
    }
    /// <summary>
    /// step selects the transition: 1 leaves the main menu for bus selection, 2 moves on to level
    /// selection, and 3 starts the game.
    /// </summary>
    public void Play(int step)
    {
        audioMngr.playClickSound();
        if(step==1)
        {
            menu.SetActive(false);
            GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
            GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
            playerSelection.SetActive(true);
            CheckLockedBuses();
        }
        else if(step==2)
        {
            // The bus shown at the moment of this click becomes the player's choice.
            SelectedPlayer = count;
            playerSelection.SetActive(false);
            levelSelection.SetActive(true);
            CheckUnlockedLevels();
        }
        else if(step==3)
        {
            if (Advertisement.IsReady()) {
                Advertisement.Show();
            }
               
            // The loading panel is shown before the synchronous LoadScene call, which replaces
            // this scene.
            loading.SetActive(true);
            SceneManager.LoadScene(1);
        }
    }
    /// <summary>
    /// Goes back one panel: step 1 returns from bus selection to the main menu, and step 2 returns
    /// from level selection to bus selection.
    /// </summary>
    public void Menu(int step)
    {
        audioMngr.playClickSound();
       
        if (step==1)
        {
            RequestAds();
            menu.SetActive(true);
            playerSelection.SetActive(false);
        }
        else if (step == 2)
        {
            playerSelection.SetActive(true);
            CheckLockedBuses();
            levelSelection.SetActive(false);
        }
    }
    public void LevelHandler(int num)
    {
        SelectedLevel = num;
        Play(3);
    }
    public void Buy()
    {
        audioMngr.playClickSound();
        // Example: with 500 cash and a price of 300, the cash drops to 200 and the bus unlocks;
        // with 200 cash, the panel below reports too little cash.
        if (PlayerPrefs.GetInt("TotalCash",0) >= BusPrice[count-1])
        {
            DeductCash(BusPrice[count - 1]);
            UnlockBus();
            videoButton.SetActive(false);
            ShowTotalScoreOrCash();
            CheckLockedBuses();
        }
        else
        {
            // The video panel is reused as a message box, and hiding OK leaves only a close
            // choice.
            videoPanel.SetActive(true);
            videoPanelHeader.text = "Sorry";
            videoPanelBody.text = "You don't have enough cash to buy New Bus";
            OkButton.SetActive(false);
        }
    }
    void UnlockBus()
    {
        PlayerPrefs.SetInt("Bus" + count + "Unlocked", 1);
        videoPanel.SetActive(true);
        videoPanelHeader.text = "Congrats !";
        videoPanelBody.text = "You have successfully Unlocked New Bus";
        OkButton.SetActive(false);
        videoButton.SetActive(false);
    }
   public void WatchVideo(int num)
    {
        audioMngr.playClickSound();
        // 1 means the video is for a bus and 2 for a level; any other value keeps the flags from
        // the last call.
        if (num == 1)
        {
            BusUnlockRequest = true;
            LevelUnlockRequest = false;
        }
        else if (num == 2)
        {
            BusUnlockRequest = false;
            LevelUnlockRequest = true;
        }
        videoPanel.SetActive(true);
        videoPanelHeader.text = "Watch Video";
        videoPanelBody.text = "Watch Video To Unlock";
        OkButton.SetActive(true);
    }
    public void WatchVideoHandler(string str)
    {
        audioMngr.playClickSound();
        // "ok" starts the rewarded video, and "no" closes the panel and refreshes the bus buttons.
        if (str == "ok")
        {
            ShowVideo();
        }
        else if (str == "no")
        {
            CheckLockedBuses();
            videoPanel.SetActive(false);
        }

       


    }
    void PlayerSelectionHandler(int num)
    {
        SelectedPlayer = num;
    }
    string GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash",0).ToString();
    }
    /// <summary>
    /// Static so other scenes can add earnings to the stored total, which starts from 0 when the
    /// key is missing; a negative amount lowers it.
    /// </summary>
    public static void SetTotalCash(int amount)
    {
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash", 0)+amount);
    }
    void DeductCash(int amount)
    {
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash", 0) - amount);
    }
    public void ShowVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback =  AdCallbackHandler;
        StartCoroutine(ShowAdWhenReady(options));
    }
    /// <summary>
    /// Shows the rewarded placement if it is ready and otherwise turns the open panel into a
    /// notice, then yields once per frame until Unity Ads reports ready.
    /// </summary>
    IEnumerator ShowAdWhenReady(ShowOptions options)
    {
        if (Advertisement.IsReady())
            Advertisement.Show("rewardedVideo", options);
        else
        {
            videoPanelHeader.text = "Sorry";
            videoPanelBody.text = "No Video Available At the Moment.";
            OkButton.SetActive(false);
        }

        while (!Advertisement.IsReady())
        {
            yield return null;
        }
    }
    /// <summary>
    /// Only a Finished result unlocks anything; any other result replaces the panel text with a
    /// failure notice.
    /// </summary>
    void AdCallbackHandler(ShowResult result)
    {
        if(result==ShowResult.Finished)
        {
            if(BusUnlockRequest)
            {
                // UnlockBus writes the key for the current count, so the unlock applies to the bus
                // on screen.
                UnlockBus();
                CheckLockedBuses();
                busLock.SetActive(false);
            }
             else if(LevelUnlockRequest)
            {
                UnlockLevel();
                UnlockLevel();
            }

        }
        else
        {
            videoPanelHeader.text = "Failed";
            videoPanelBody.text = "Unlock Failed. The Video Was Skipped.";
            OkButton.SetActive(false);
        }
        
        
    }
    /// <summary>
    /// Stores the level number that the level unlock path writes, so this must run before that
    /// video is shown.
    /// </summary>
    public void LockName(int level)
    {
        audioMngr.playClickSound();
        requestedLevelToUnlock = level;
    }
    /// <summary>
    /// The key uses requestedLevelToUnlock from LockName, and the level buttons are re-checked so
    /// the new unlock shows at once.
    /// </summary>
    void UnlockLevel()
    {
        PlayerPrefs.SetInt("Level" + requestedLevelToUnlock + "Unlocked", 1);
        videoPanelHeader.text = "Congrats";
        videoPanelBody.text = "Level Unlocked Successfully.";
        OkButton.SetActive(false);
        CheckUnlockedLevels();
    }

    /// <summary>
    /// Opens the game's store page in the platform's browser or store app.
    /// </summary>
    public void ratePressed()
    {
        audioMngr.playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busgame");

    }
    public void morePressed()
    {
        audioMngr.playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleGameStudio");
    }
}
