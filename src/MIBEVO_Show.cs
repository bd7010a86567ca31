/*
 * Runs Heyzap interstitial and incentivized ads from one instance that persists across scene
 * loads. Awake keeps the first instance, registers both display listeners and wires a child canvas
 * that stands in for real ads in debug builds. Interstitial "show" and "hide" states pause and
 * resume the game through Time.timeScale and AudioListener.volume. Incentivized results are
 * forwarded through two static events. Ads can be shown on the first enable of the session, on a
 * repeating countdown, or by calling ShowNow or ShowIncentivized directly.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Heyzap;

// ADVERTISING KIT

public class MIBEVO_Show : MonoBehaviour
{

    public bool show_on_first_run = false;
    public static MIBEVO_Show Instance;
    public bool show_on_timer = false;
    public float timer = 240;
    float timer_val;


    bool isPause;

    /// <summary>
    /// Static, so the first-run ad is shown at most once per app session, even across scene reloads
    /// or duplicate instances.
    /// </summary>
    static bool first_time_shown = false;

    /// <summary>
    /// Both events are static, so subscribers can attach without Instance. They are raised only
    /// from the Heyzap incentivized listener, never from the debug fake ad.
    /// </summary>
    public static event Action IncentivizedComplited;
    public static event Action IncentivizedIncomplited;

    public static bool IncentivizedAvailable
    {
        get
        {
            return Heyzap.HZIncentivizedAd.IsAvailable();
        }
    }

    /// <summary>
    /// A duplicate instance returns right after Destroy, so it never registers listeners or looks
    /// up the canvas.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        InitializeInterstitial();
        InitializeIncentivized();
        timer_val = timer;

        EventSystem eventSystem = EventSystem.current;
        if (eventSystem == null)
            Debug.LogError("It seems that the scene doesn't have EventSystem.");

        // The prefab needs an AdCanvas child holding FakeMessageText (with a Text) and CloseButton
        // (with a Button). Otherwise these lookups throw.
        adCanvasGO = transform.FindChild("AdCanvas").gameObject;

        fakeAdevertText = adCanvasGO.transform.FindChild("FakeMessageText").GetComponent<Text>();

        fakeAdevertButton = adCanvasGO.transform.FindChild("CloseButton").GetComponent<Button>();  
        fakeAdevertButton.onClick.AddListener(CloseFakeAd);
        // The fake ad canvas starts hidden until ShowFakeAd opens it.
        CloseFakeAd();
    }

    GameObject adCanvasGO;
    Button fakeAdevertButton;
    Text fakeAdevertText;
    

    void ShowFakeAd(string message)
    {
        adCanvasGO.SetActive(true);
        fakeAdevertText.text = message;
    }

    void CloseFakeAd()
    {
        adCanvasGO.SetActive(false);
    }

    static void InitializeIncentivized()
    {
        // States are matched by exact string; any other state is ignored.
        HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                if (IncentivizedComplited != null)
                {
                    IncentivizedComplited();
                }
                //bonus of player
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                if (IncentivizedIncomplited != null)
                {
                    IncentivizedIncomplited();
                }
                //bonus lost
            }
        };
        HZIncentivizedAd.SetDisplayListener(listener);
    }


    void InitializeInterstitial()
    {
        // Define the listener
        HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag)
        {
            // See below for possible states and tags
            if (adState.Equals("show"))
            {
                PauseOn();
            }

            if (adState.Equals("hide"))
            {
                PauseOff();
                // A new interstitial is fetched as soon as one closes, so the next ShowNow has one
                // loaded.
                HZInterstitialAd.Fetch();
            }


            if (adState.Equals("click"))
            {
                // Ad was clicked on
            }

            if (adState.Equals("failed"))
            {
                // Ad show failed
            }

            if (adState.Equals("available"))
            {
                // Ad has loaded successfully
            }

            if (adState.Equals("fetch_failed"))
            {
                // Ad couldn't be fetched
            }

            if (adState.Equals("audio_starting"))
            {
                // Ad is about to play audio
            }

            if (adState.Equals("audio_finished"))
            {
                // Ad finished playing audio or was muted, depending on if the device is muted

            }
        };

        HZInterstitialAd.SetDisplayListener(listener);
    }

    void OnEnable()
    {
        HZInterstitialAd.Fetch();
        HZIncentivizedAd.Fetch();
        if (show_on_first_run && !first_time_shown)
        {
            first_time_shown = true;
            ShowNow();
        }
    }

    /// <summary>
    /// isPause records whether the game was already paused, so that PauseOff restores that state
    /// instead of always resuming. For example, if timeScale is 0 when the ad opens, isPause
    /// becomes true and timeScale is 0 again after the ad closes.
    /// </summary>
    void PauseOn()
    {
        if (Time.timeScale == 0)
        {
            isPause = true;
        }
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }
    /// <summary>
    /// timeScale goes to 1 and then back to 0 if the game was paused before the ad. Volume is
    /// always set to 1, whatever it was before.
    /// </summary>
    void PauseOff()
    {
        Time.timeScale = 1;
        if (isPause)
        {
            Time.timeScale = 0;
            isPause = false;
        }
        AudioListener.volume = 1;
    }

    void Update()
    {
        if (!show_on_timer)
            return;

        // Time.deltaTime is scaled, so the countdown stops while timeScale is 0, including during
        // an interstitial. With timer 240, an ad is attempted every 240 seconds of game time.
        timer_val -= Time.deltaTime;

        // ShowNow resets timer_val even when no ad is available, so the next attempt waits another
        // full interval.
        if (timer_val <= 0)
        {
            ShowNow();
        }

    }


    public void ShowNow()
    {
        // The countdown restarts only in timer mode, so a manual call also postpones the next
        // timed ad.
        if (show_on_timer)
            timer_val = timer;

        // Editor and development builds show the fake canvas and never call Heyzap.
        if (Debug.isDebugBuild)
        {
            ShowFakeAd("Interstitial");
            return;
        }

        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
    }

    public void ShowIncentivized()
    {

        if (Debug.isDebugBuild)
        {
            ShowFakeAd("Incentivized");
            return;
        }

        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();

        }
        // A fetch is requested whether or not an ad was shown, so another one starts loading.
        HZIncentivizedAd.Fetch();
    }
}
