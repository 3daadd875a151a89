/*
 * Runs one level scene: it reads the saved level index, sets up that level and its popups, checks
 * each frame for a clear or a failure, and handles the buttons on the result, pause, start and
 * rate panels. Start reads the index stored under the level key into levelId, and Update uses that
 * same levelId to pick an interstitial helper once the level is cleared; the levelup flag lets
 * that success path run once per scene load. Popups come from coroutines that wait and then set
 * Time.timeScale to 0, and the handlers for their buttons set it back to 1. Progress moves on by
 * writing the level key and loading a scene, whose Start then reads the key again. Most ad calls
 * are guarded so they run only on an Android device outside the editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.Advertisements;
using ChartboostSDK;

namespace Utiltiy  
{ 
  public class GameManagerMaster : MonoBehaviour
    {
        [Space(10)]
        [Header("UI Panel")]
        public GameObject success;  
        /// <summary>
        /// Shown instead of the plain failed panel when the fail counter is already 1 or more;
        /// SkipYesButton and SkipNoButton close out its choice.
        /// </summary>
        public GameObject failOneCanvas;
        public GameObject failed;
        public GameObject pause;
        public GameObject start;
        public GameObject rateus;
        /// <summary>
        /// Hidden in Start and shown again by startok and resume, so the pause button is only
        /// usable while the level is running.
        /// </summary>
        public GameObject pausebutton;

        [Space(10)]
        [Header("Audio")]
        public AudioClip ohno;
        public AudioClip FailAudio;

        [Space(10)]
        [Header("Others")]
        public bool levelup;
        /// <summary>
        /// Loads the level geometry, stops the camera rotation, and provides RCC, whose CanvasGroup
        /// is made non-interactive while the fail or pause panels are up.
        /// </summary>
        public LevelManager LevelManager;
        public GameObject m_InsPanel;
        public GameObject m_UpButton;

        /// <summary>
        /// PlayerPrefs key holding the zero-based index of the level to load. Start,
        /// NextLevelWatchVideo and SuccessRestart use it, and MarkLevelCompleted passes it on.
        /// </summary>
        private const string levelKey = "Level";
        /// <summary>
        /// Zero-based index read once in Start. Level number = levelId + 1, so index 0 is level 1
        /// and index 9 is level 10.
        /// </summary>
        private int levelId;

        /// <summary>
        /// Raised from outside this class to report a failure. Update consumes it on the next frame
        /// and clears it, so each raise starts the fail window only once.
        /// </summary>
        public bool isfailed;



        /// <summary>
        /// The ad networks are set up only on Android device builds. The banner is removed before
        /// initAdmob and shown again after it, so the scene never holds two "defaultBanner"
        /// instances.
        /// </summary>
        private void Start()
        {
            if (Application.platform ==RuntimePlatform.Android && !Application.isEditor)
            {
                Advertisement.Initialize(Adpack.Unity_ID);
                admob.Admob.Instance().removeBanner("defaultBanner");
                admob.Admob.Instance().initAdmob(Adpack.AD_MOB_ID, Adpack.AD_MOB_INTERSTITIAL_ID);
                admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
                Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
                Heyzap.HZInterstitialAd.fetch("default");
                admob.Admob.Instance().loadInterstitial();
                AppLovin.SetSdkKey(Adpack.APPLOVIN_SDK_KEY);
                AppLovin.InitializeSdk();
                AppLovin.SetUnityAdListener(gameObject.name);
                AppLovin.PreloadInterstitial(null);
            }
            // Time.timeScale is reset because the previous scene may have been left while a popup
            // held it at 0, for example after Restart from the pause panel.
            levelup = true;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Time.timeScale = 1;
            pausebutton.SetActive(false);
            // GetInt returns 0 when the key was never written, so a first run loads level 1. Any
            // stored value outside 0 to 9 matches no case, so no level is loaded and no start
            // window appears.
            levelId = PlayerPrefs.GetInt(levelKey);

            switch (levelId)
            {
                case 0:
                   
                    // Each case follows the same pattern: reset the arrow and cleared state, set
                    // CurrentLevel to levelId + 1, schedule the start popup, then build the level.
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 1;
                    StartCoroutine(startwindow());                    
                    LevelManager.LevelOne();
                    break;

                case 1:
                   
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 2;
                     StartCoroutine(startwindow());
                    LevelManager.LevelTwo();
                    break;

                case 2:
                    
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 3;
                    StartCoroutine(startwindow());                    
                    LevelManager.LevelThree();
                    break;

                case 3:
                    
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 4;
                    // Only level 4 also schedules the rate-us prompt. WaitForSeconds uses scaled
                    // time, and startwindow sets timeScale to 0 after 2 s. The remaining 8 s
                    // therefore count only after startok resumes time, so the prompt appears about
                    // 8 s into play.
                    StartCoroutine(rateuswindow());
                    StartCoroutine(startwindow());                   
                    LevelManager.LevelFour();
                    break;

                case 4:
                    
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 5;
                    StartCoroutine(startwindow());                  
                    LevelManager.LevelFive();
                    break;

                case 5:
                   
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 6;
                    StartCoroutine(startwindow());
                    LevelManager.LevelSix();
                    break;

                case 6:
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 7;
                    StartCoroutine(startwindow());
                    LevelManager.LevelSeven();
                    break;

                case 7:                    
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 8;
                    StartCoroutine(startwindow());                    
                    LevelManager.LevelEight();
                    break;

                case 8:                  
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 9;
                    StartCoroutine(startwindow());                   
                    LevelManager.LevelNine();
                    break;

                case 9:
                   
                    LevelState.makeArrowNeeded();
                    LevelState.levelUncleared();
                    LevelState.CurrentLevel = 10;
                    StartCoroutine(startwindow());                   
                    LevelManager.LevelTen();
                    break;
            }
        }
        
        private void Update()
        {
            // Escape is the Android back button. It tries one interstitial and then pauses. Unlike
            // PauseMenu, it leaves the RCC canvas interactive and the pause and up buttons
            // visible.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
                {
                    if (Heyzap.HZInterstitialAd.IsAvailable())
                    {
                        Heyzap.HZInterstitialAd.Show();
                    }
                    else if (admob.Admob.Instance().isInterstitialReady())
                    {
                        admob.Admob.Instance().showInterstitial();
                    }
                }
                pause.SetActive(true);
                Time.timeScale = 0;
            }

            // The flag is cleared right after the coroutine starts, so the fail window is not
            // stacked again on the next frame.
            if (isfailed)
            {
                StartCoroutine(failwindow());               
                isfailed = false;
            }


            // Interstitials rotate through five helpers by level. Index n uses ShowAd((n mod 5) + 1),
            // so index 5 uses ShowAd1 and index 9 uses ShowAd5.
            switch (levelId)
            {
                case 0:

                    // Inside each case, the order is: ad, success popup, progress write, then a
                    // state reset. Setting levelup to false last keeps this block from running on
                    // later frames, even though successwindow calls levelUncleared again 2 s
                    // later.
                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd1());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;

                case 1:

                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd2());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;

                case 2:

                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd3());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;

                case 3:

                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd4());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;

                case 4:

                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd5());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;

                case 5:

                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd1());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;

                case 6:

                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd2());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;

                case 7:

                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd3());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;

                case 8:

                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd4());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;

                case 9:

                    if (LevelState.levelCleared() && levelup)
                    {
                        StartCoroutine(ShowAd5());
                        StartCoroutine(successwindow());
                        MarkLevelCompleted();
                        LevelState.levelUncleared();
                        levelup = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Each ShowAdN waits 1.5 s so the ad follows the moment of clearing, then tries one network
        /// and falls back to a second. When neither is ready, nothing is shown.
        /// </summary>
        private IEnumerator ShowAd1()
        {
            // Order here is AppLovin first, then AdMob. The 1.5 s wait uses scaled time, so if a
            // popup freezes time first, the ad waits until time resumes.
            yield return new WaitForSeconds(1.5f);
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {
                if (AppLovin.HasPreloadedInterstitial(null))
                {
                    AppLovin.ShowInterstitial();
                }
                else if (admob.Admob.Instance().isInterstitialReady())
                {
                    admob.Admob.Instance().showInterstitial();
                }
            }                 
        }

        /// <summary>
        /// Unity Ads first, then AdMob.
        /// </summary>
        private IEnumerator ShowAd2()
        {
            yield return new WaitForSeconds(1.5f);
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (admob.Admob.Instance().isInterstitialReady())
                {
                    admob.Admob.Instance().showInterstitial();
                }
            }
        }

        /// <summary>
        /// Heyzap first, then AppLovin.
        /// </summary>
        private IEnumerator ShowAd3()
        {
            yield return new WaitForSeconds(1.5f);
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {
                if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                }
                else if (AppLovin.HasPreloadedInterstitial(null))
                {
                    AppLovin.ShowInterstitial();
                }
            }
        }

        /// <summary>
        /// Unity Ads first, then Heyzap.
        /// </summary>
        private IEnumerator ShowAd4()
        {
            yield return new WaitForSeconds(1.5f);
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                }

            }
        }

        /// <summary>
        /// AdMob first, then AppLovin.
        /// </summary>
        private IEnumerator ShowAd5()
        {
            yield return new WaitForSeconds(1.5f);
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {
                if (admob.Admob.Instance().isInterstitialReady())
                {
                    admob.Admob.Instance().showInterstitial();
                }
                else if (AppLovin.HasPreloadedInterstitial(null))
                {
                    AppLovin.ShowInterstitial();
                }
            }
        }



        /// <summary>
        /// Waits 1 s of scaled time, then alternates between panels by the fail counter. A count of
        /// 0 shows the plain failed panel and raises the counter. A count of 1 or more shows
        /// failOneCanvas and resets it. A negative count matches neither branch, so only the sound
        /// plays and time freezes.
        /// </summary>
        private IEnumerator failwindow()
        {
            yield return new WaitForSeconds(1.0f);
            GetComponent<AudioSource>().PlayOneShot(FailAudio, 0.7f);
            if(LevelState.getfailCounter() >= 1)
                {
                 failOneCanvas.SetActive(true);
                 LevelState.resetfailCounter();
                }
            else if (LevelState.getfailCounter() == 0)
                {
                  failed.SetActive(true);
                  LevelState.increasefailCounter();
                }
            // Vehicle controls are disabled and time is frozen, whichever panel was chosen above.
            LevelManager.RCC.GetComponent<CanvasGroup>().interactable = false;
            Time.timeScale = 0;
        }
    
        /// <summary>
        /// Public entry for UI events. It starts the same coroutine that the success path in Update
        /// uses.
        /// </summary>
        public void ShowSuccessPopUp()
        {
            StartCoroutine(successwindow());
        }
        /// <summary>
        /// The instructions panel is hidden at once, before the 2 s wait, so it cannot cover the
        /// success panel. levelUncleared runs again at the end so the cleared state stays reset
        /// after the popup.
        /// </summary>
        private IEnumerator successwindow()
        {
            
            m_InsPanel.SetActive(false);
            
            Debug.Log("success");
            yield return new WaitForSeconds(2f);
            LevelManager.stopcamerarotation();
            success.SetActive(true);
            Time.timeScale = 0;
            LevelState.levelUncleared();
        }

        /// <summary>
        /// Public wrapper that lets a button replay the start popup.
        /// </summary>
        public void ShowStartPopUp()
        {
            StartCoroutine(startwindow());
        }
        /// <summary>
        /// Waits 2 s of scaled time before showing the panel. If timeScale is already 0, the panel
        /// does not appear until time resumes.
        /// </summary>
        private IEnumerator startwindow()
        {
            yield return new WaitForSeconds(2f);
            start.SetActive(true);
            Time.timeScale = 0;
        }

        /// <summary>
        /// Starts from Start only for level 4. It freezes time when shown, and Rateus, cargame or
        /// later unfreeze it.
        /// </summary>
        private IEnumerator rateuswindow()
        {
            yield return new WaitForSeconds(10.0f);
            rateus.SetActive(true);
            Time.timeScale = 0;
        }

        public void Rateus()
        {
            Application.OpenURL("market://details?id=" + Adpack.PACKAGE_NAME);
            rateus.SetActive(false);
            Time.timeScale = 1;
        }





        /// <summary>
        /// The "no" answer on failOneCanvas. It swaps to the plain failed panel and keeps time
        /// frozen.
        /// </summary>
        public void SkipNoButton()
        {
            failOneCanvas.SetActive(false);
            failed.SetActive(true);
            Time.timeScale = 0;
        }

        /// <summary>
        /// The "yes" answer on failOneCanvas. It only records progress through MarkLevelCompleted,
        /// which does nothing at index 9. It closes no panel and leaves timeScale unchanged.
        /// </summary>
        public void SkipYesButton()
        {
            MarkLevelCompleted();
        }

        /// <summary>
        /// Waits 2 s of scaled time and then freezes time.
        /// </summary>
        private IEnumerator doneok()
        {
            yield return new WaitForSeconds(2f);
            Time.timeScale = 0;
        }

        /// <summary>
        /// InstructionsDown shows m_UpButton, so the call to it must stay before the line that
        /// hides m_UpButton; otherwise the up button would stay visible over the pause panel. The
        /// ad is requested before the panel opens and time freezes.
        /// </summary>
        public void PauseMenu()
        {
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {
                if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                }
                else if (admob.Admob.Instance().isInterstitialReady())
                {
                    admob.Admob.Instance().showInterstitial();
                }
            }
            pause.SetActive(true);
            LevelManager.RCC.GetComponent<CanvasGroup>().interactable = false;
            InstructionsDown();
            pausebutton.SetActive(false);
            m_UpButton.SetActive(false);
            Time.timeScale = 0;

        }
        
        /// <summary>
        /// Loads the level scene without writing the level key. The level Start picks is whatever
        /// is stored under that key when this runs.
        /// </summary>
        public void nextLevel()
        {
            admob.Admob.Instance().removeBanner("defaultBanner");
            SceneManager.LoadSceneAsync("CrazyLevelScene");
        }

        /// <summary>
        /// Resumes time and plays the ohno clip at volume 0.4. Only Heyzap is tried for an ad here.
        /// </summary>
        public void okdone()
        {
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {

                if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                }

            }
            Time.timeScale = 1;
            GetComponent<AudioSource>().PlayOneShot(ohno, 0.4f);
        }

        /// <summary>
        /// Hides the failed panel but keeps time frozen at 0.
        /// </summary>
        public void skip()
        {
            failed.SetActive(false);
            Time.timeScale = 0;
           
        }

        /// <summary>
        /// Closes the start popup, resumes time, and shows the up and pause buttons that Start kept
        /// hidden. The Chartboost call has no platform check.
        /// </summary>
        public void startok()
        {
            Chartboost.showInterstitial(CBLocation.HomeScreen);
            start.SetActive(false);
            Time.timeScale = 1;
            m_UpButton.SetActive(true);
            pausebutton.SetActive(true);
        }

        /// <summary>
        /// Undoes PauseMenu, including re-enabling the RCC canvas group that PauseMenu and
        /// failwindow disable.
        /// </summary>
        public void resume()
        {
            Time.timeScale = 1;
            pausebutton.SetActive(true);
            m_UpButton.SetActive(true);
            pause.SetActive(false);
            LevelManager.RCC.GetComponent<CanvasGroup>().interactable = true;
 
        }




        /// <summary>
        /// Reloads the active scene by build index. The level key is not touched, so the same level
        /// loads, and the new scene's Start sets timeScale back to 1.
        /// </summary>
        public void Restart()
        {
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {
                if (AppLovin.HasPreloadedInterstitial(null))
                {
                    AppLovin.ShowInterstitial();
                }
                else if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                }
            }
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        }

        /// <summary>
        /// Removes the banner before leaving, so it does not carry over into the menu scene.
        /// </summary>
        public void Home()
        {
            admob.Admob.Instance().removeBanner("defaultBanner");
            if (AppLovin.HasPreloadedInterstitial(null))
            {
                AppLovin.ShowInterstitial();
            }
            Application.LoadLevel("MainMenu");
        }

        /// <summary>
        /// Closes the rate-us prompt without opening the store; it does the same as later.
        /// </summary>
        public void cargame()
        {
            Time.timeScale = 1;
            rateus.SetActive(false);
        }

        public void later()
        {
            Time.timeScale = 1;
            rateus.SetActive(false);
        }

        /// <summary>
        /// Shows the failed panel without hiding any other panel and without changing timeScale.
        /// </summary>
        public void skipno()
        {
            failed.SetActive(true);
        }


        /// <summary>
        /// Writes the next level's index under the level key, as CLProgress does, and clears
        /// TotalScore before loading the level scene, whose Start reads that key.
        /// </summary>
        public void NextLevelWatchVideo()
        {
            // No upper limit is applied. From index 9 this stores 10, which matches no case in
            // Start's switch.
            PlayerPrefs.SetInt(levelKey, levelId + 1);
            PlayerPrefs.SetInt("TotalScore", 0);
           
            SceneManager.LoadSceneAsync("CrazyLevelScene");
        }

        /// <summary>
        /// Progress is passed on only for indices 0 to 8. For example, levelId 4 calls updateLevel
        /// with the level key and 4, then zeroes TotalScore. At index 9 (the last level), neither
        /// call happens.
        /// </summary>
        private void MarkLevelCompleted()
        {
            if (levelId < 9)
            {
                GetComponent<CLProgress>().updateLevel(levelKey, levelId);
                PlayerPrefs.SetInt("TotalScore", 0);
            }
        }

        /// <summary>
        /// Rewrites the current index before reloading, so the replay loads this level even if
        /// MarkLevelCompleted already moved the stored value forward.
        /// </summary>
        public void SuccessRestart()
        {
            PlayerPrefs.SetInt(levelKey, levelId);
           
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        }

        /// <summary>
        /// Hides the success panel only; timeScale stays at 0.
        /// </summary>
        public void aftersSuccess()
        {
            success.SetActive(false);
        }


        /// <summary>
        /// InstructionsUp and InstructionsDown keep the panel and the up button in opposite states:
        /// one is visible when the other is hidden.
        /// </summary>
        public void InstructionsUp()
        {
            m_InsPanel.SetActive(true);
            m_UpButton.SetActive(false);
        }

           public void InstructionsDown()
           {
                m_InsPanel.SetActive(false);
                m_UpButton.SetActive(true);
           }
    }
}
