/*
 * Acts as the scene-persistent singleton that holds the pet. It saves the pet's stats and timers
 * to PlayerPrefs on pause or quit, and restores them on start or resume. On load it measures the
 * time since the last save and replays the pet's rules in 10-second steps to catch up. On save it
 * runs the same rules on a copy of the pet to schedule Android reminders for when the pet turns
 * hungry, sick or angry. Notification ids are counted in PlayerPrefs so pending reminders can be
 * cancelled later, and a deep-sleep flag suspends both replay and prediction.
 */
using UnityEngine;
using Area730.Notifications;
using System;



public class GameData : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own object.
    /// </summary>
    public static GameData instance = null;

    public string version = "2.0.3";

    public Pet pet;

    //Preferenes
    public bool isFirstTime;
    public bool clearPref;
    public bool removeAdsWasPurchased;

    [HideInInspector]
    public GoogleAnalyticsV4 googleAnalytics;

    private int _logOffSeconds;
    /// <summary>
    /// Seconds simulated per step when replaying offline time or predicting ahead; 10 means one
    /// LivingLogics call stands for 10 seconds.
    /// </summary>
    private int _loopOptimizer = 10;

    public DateTime currentDate;
    private DateTime _oldDate;
    /// <summary>
    /// Seconds between the saved timestamp and the current load, set by Load and consumed by
    /// RecoveryCuroutineStates.
    /// </summary>
    private double _totalSecond;

    public int areSoundsOn;
    public int areNotificationsOn;

    /// <summary>
    /// Last notification id handed out; ids start at 1 and are mirrored to PlayerPrefs so they can
    /// be cancelled after a restart.
    /// </summary>
    private int notiId;

    /// <summary>
    /// These flags are false while the offline replay or the prediction loop is running, and true
    /// otherwise.
    /// </summary>
    public bool hasRecoveryModeEnded = true;
    public bool hasPredictiveCoroutinesEnded = true;
    
    void Awake ()
    {
        googleAnalytics = GoogleAnalyticsV4.instance;

        // The Pet component is expected on this object's first child; Load and Save read and write
        // its fields directly.
        pet = transform.GetChild(0).gameObject.GetComponent<Pet>();

        //enforcing singleton pattern
        if (GameData.instance == null) {
            GameData.instance = this;
        } else if (GameData.instance != this) {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        // Load runs before WakeUpDeepSleepMode, so a start after deep sleep still sees the flag
        // set and skips the offline replay; the flag is cleared only afterwards.
        Load();

        WakeUpDeepSleepMode();

        // A first run has no saved pet, so its living loop is not started here.
        if(!isFirstTime)
        {
            pet.StartLiving();
        }

        StartGoogleAnalytics();
        SetGoogleAnalyticsScreen("Main Menu");
    }

	void Start ()
    {
        if(!isFirstTime)
        {
            NotificationsInit();
        }
	}


    public void NotificationsInit ()
    {
        ClearAllNotifications();
        CancelAllNotifications();
    }


    void OnApplicationQuit ()
    {

        // Nothing is saved or stopped unless the isInitializeGame preference is 1.
        if(PlayerPrefs.GetInt("isInitializeGame") ==  1)
        {
            StopGoogleAnalytics();
            Save();
            pet.StopAllPetCoroutines();
        }
    }

    public void OnApplicationPause(bool paused)
    {
        // Pausing saves and stops the pet's coroutines; resuming reloads, replays the time away
        // and restarts the living loop.
        if(paused)
        {
            if(PlayerPrefs.GetInt("isInitializeGame") == 1)
            {
                Save();
                pet.StopAllPetCoroutines();
            }
        } else
        {
            if(!isFirstTime)
            {
                Load();
                pet.StartLiving();
            }

        }
    }

    public void Save()
    {
        // With clearPref set, Save writes nothing, pairing with Load wiping every preference.
        if(!clearPref)
        {
            PlayerPrefs.SetInt("areSoundsOn", areSoundsOn);
            PlayerPrefs.SetInt("areNotificationsOn", areNotificationsOn);

            PlayerPrefs.SetString("version", version);
            PlayerPrefs.SetString("namePet", pet.namePet);
            PlayerPrefs.SetInt("hungerBar", pet.hungerBar);
            PlayerPrefs.SetInt("energyBar", pet.energyBar);
            PlayerPrefs.SetInt("healthBar", pet.healthBar);
            PlayerPrefs.SetInt("poopOnScreen", pet.poopOnScreen);
            PlayerPrefs.SetInt("stinkOnScreen", pet.stinkOnScreen);
            PlayerPrefs.SetInt("specie", (int)pet.specie);
            PlayerPrefs.SetInt("stage", (int)pet.stage);
            PlayerPrefs.SetInt("age", pet.age);
            PlayerPrefs.SetFloat("weight", pet.weight);
            PlayerPrefs.SetInt("population", pet.population);
            PlayerPrefs.SetString("favoriteFood", pet.favoriteFood);
            PlayerPrefs.SetInt("sick", pet.sick);
            PlayerPrefs.SetInt("weightAlert", pet.weightAlert);
            PlayerPrefs.SetInt("logOffSeconds", _logOffSeconds);

            PlayerPrefs.SetInt("hungerTimeCounter", pet.hungerTimeCouter);
            PlayerPrefs.SetInt("healthTimeCounter", pet.healthTimeCounter);
            PlayerPrefs.SetInt("energyTimeCounter", pet.energyTimeCounter);
            PlayerPrefs.SetInt("poopOnScreenTimeCounter", pet.poopOnScreenTimeCounter);
            PlayerPrefs.SetInt("stinkOnScreenTimeCounter", pet.stinkOnScreenTimeCounter);
            PlayerPrefs.SetInt("ageTimeCounter", pet.ageTimeCounter);

            // Only sleeping and dead survive a save; any action in progress is stored as idle so a
            // reload never resumes mid-action.
            if (pet.state == Pet.enState.sleeping || pet.state == Pet.enState.dead)
            {
                PlayerPrefs.SetInt("state", (int)pet.state);
            } else
            {
                PlayerPrefs.SetInt("state", (int)Pet.enState.idle);
            }

            // The save time is stored as DateTime.ToBinary text so Load can rebuild it exactly and
            // subtract it from the current time.
            PlayerPrefs.SetString("timeLapseOff", DateTime.Now.ToBinary().ToString());

            try
            {
                // Prediction schedules reminders from the stats just saved; if it throws, the
                // error is logged and the flag reset so it does not stay false.
                PredictiveCoroutineStates();
            } catch (Exception e)
            {
                Debug.Log("Horrible things happened!");
                hasPredictiveCoroutinesEnded = true;
            }

        }
    }

    public void Load()
    {
        CancelAllNotifications();

        // With clearPref set, all preferences are wiped and the method returns before the replay
        // and the menu activation below.
        if (clearPref)
        {
            Debug.Log("Se borraron lo datos");
            isFirstTime = true;
            PlayerPrefs.DeleteAll();
            return;
        }else
        {
            // A stored save timestamp marks an existing game; without it the player is treated as
            // new, with sounds and notifications on.
            if (PlayerPrefs.GetString("timeLapseOff", string.Empty) != string.Empty)
            {
                _logOffSeconds = PlayerPrefs.GetInt("logOffSeconds");
                currentDate = DateTime.Now;
                // Example: saved at 10:00:00 and loaded at 10:05:00 gives _totalSecond 300, which
                // the replay covers in 31 steps of 10 seconds.
                DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("timeLapseOff")));
                TimeSpan timeDifference = currentDate.Subtract(oldDate);
                _totalSecond = timeDifference.TotalSeconds;

                isFirstTime = false;

                areSoundsOn = PlayerPrefs.GetInt("areSoundsOn", 1);
                areNotificationsOn = PlayerPrefs.GetInt("areNotificationsOn", 1);

                pet.namePet = PlayerPrefs.GetString("namePet");
                pet.hungerBar = PlayerPrefs.GetInt("hungerBar");
                pet.energyBar = PlayerPrefs.GetInt("energyBar");
                pet.healthBar = PlayerPrefs.GetInt("healthBar");
                pet.weight = PlayerPrefs.GetFloat("weight");
                pet.population = PlayerPrefs.GetInt("population");
                pet.age = PlayerPrefs.GetInt("age");
                pet.favoriteFood = PlayerPrefs.GetString("favoriteFood");
                pet.sick = PlayerPrefs.GetInt("sick");
                pet.weightAlert = PlayerPrefs.GetInt("weightAlert");

                pet.poopOnScreen = PlayerPrefs.GetInt("poopOnScreen");
                pet.stinkOnScreen = PlayerPrefs.GetInt("stinkOnScreen");
                // A missing key reads as 0, which maps to Cthulhu, Baby and idle.
                pet.specie = (Pet.enSpecie)Enum.ToObject(typeof(Pet.enSpecie), PlayerPrefs.GetInt("specie"));
                pet.stage = (Pet.enStage)Enum.ToObject(typeof(Pet.enStage), PlayerPrefs.GetInt("stage"));
                pet.state = (Pet.enState)Enum.ToObject(typeof(Pet.enState), PlayerPrefs.GetInt("state"));

                pet.hungerTimeCouter = PlayerPrefs.GetInt("hungerTimeCounter");
                pet.healthTimeCounter = PlayerPrefs.GetInt("healthTimeCounter");
                pet.energyTimeCounter = PlayerPrefs.GetInt("energyTimeCounter");
                pet.poopOnScreenTimeCounter = PlayerPrefs.GetInt("poopOnScreenTimeCounter");
                pet.stinkOnScreenTimeCounter = PlayerPrefs.GetInt("stinkOnScreenTimeCounter");
                pet.ageTimeCounter = PlayerPrefs.GetInt("ageTimeCounter");

                // Stats must be loaded before the replay, since it advances them from their saved
                // values.
                RecoveryCuroutineStates();
            }
            else
            {
                isFirstTime = true; 
                areSoundsOn = 1;
                areNotificationsOn = 1;
            }

        }

        // An object named VPContainer must exist in the scene; its first child is switched on
        // after every load that does not wipe the data.
        GameObject menuContainer = GameObject.Find("VPContainer");
        menuContainer.transform.GetChild(0).gameObject.SetActive(true);
     }


    public void CreateNotification (string alertAction, string message, int seconds)
    {
        try
        {
            // The id is raised and stored before scheduling, so even a failed schedule uses up an
            // id that CancelAllNotifications will later cancel.
            notiId++;
            PlayerPrefs.SetInt("notiId", notiId);
            NotificationBuilder builder = new NotificationBuilder(notiId, alertAction, message);
            // The delay is passed in milliseconds, hence seconds times 1000.
            builder.setTicker(alertAction)
                .setDefaults(-1)
                .setAlertOnlyOnce(true)
                .setDelay(seconds * 1000)
                .setRepeating(false)
                .setAutoCancel(false)
                .setInterval(0)
                .setColor("#85bc71");
            AndroidNotifications.scheduleNotification(builder.build());
        } catch (Exception e)
        {
            Debug.Log("Fatal error while setting notifications" + e);
        }

        Debug.Log("Notification: " + alertAction + message + "in " + seconds + "seconds");
    }

	public void ClearAllNotifications ()
	{
        AndroidNotifications.clearAll();
        Debug.Log("Removed All Notifications");
    }

    public void CancelAllNotifications ()
    {
        notiId = PlayerPrefs.GetInt("notiId");
        if (notiId > 0)
        {
            // Cancels ids 1 to notiId; the reset to 0 below makes the next reminder reuse id 1.
            for (int i = 1; i <= notiId; i++)
            {
                AndroidNotifications.cancelNotification(i);
            }
            PlayerPrefs.SetInt("notiId", 0);
        }
        Debug.Log("Cacelled All Notifications");
    }

    public void StartGoogleAnalytics()
    {
        try
        {
            googleAnalytics.StartSession();
        }
        catch (Exception e)
        {
            Debug.Log("Fatal analytics error");
        }
    }

    public void StopGoogleAnalytics()
    {
        try
        {
            googleAnalytics.StopSession();
        }
        catch (Exception e)
        {
            Debug.Log("Fatal analytics error" + e);
        }
    }

    public void SetGoogleAnalyticsScreen(string screen)
    {
        try
        {
            googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName(screen));
        }
        catch (Exception e)
        {
            Debug.Log("Fatal analytics error");
        }
    }

    /// <summary>
    /// Sets the deep-sleep flag and, when notifications are on, replaces pending reminders with
    /// three at 86400, 172800 and 255600 seconds (24, 48 and 71 hours), then quits the app.
    /// </summary>
    public void EnterDeepSleepMode()
    {
        PlayerPrefs.SetInt("inDeepSleep", 1);
        CancelAllNotifications();

        if(areNotificationsOn == 1)
        {
            CreateNotification(LanguageManager.WAKE_ME_UP, LanguageManager.SLEEP_ALL_DAY, 86400);
            CreateNotification(LanguageManager.WAKE_ME_UP, LanguageManager.SLEEP_TWO_DAYS, 172800);
            CreateNotification(LanguageManager.WAKE_ME_UP, LanguageManager.NOT_DREAM_FOREVER, 255600);

        }

        Application.Quit();
    }

    public void WakeUpDeepSleepMode()
    {
        PlayerPrefs.SetInt("inDeepSleep", 0);

    }

    /// <summary>
    /// Replays the time away in 10-second LivingLogics steps: 259200 seconds or more sets the pet
    /// dead outright; otherwise it runs floor(_totalSecond / 10) + 1 steps, stopping early on death
    /// and after at most 4321 steps (43210 seconds).
    /// </summary>
    public void RecoveryCuroutineStates()
    {
        if(PlayerPrefs.GetInt("inDeepSleep") == 1)
        {
            return;
        }

        hasRecoveryModeEnded = false;

        if (_totalSecond >= 259200)
        {
            pet.state = Pet.enState.dead;
            hasRecoveryModeEnded = true;
        } else
        {
            // Example: 95 seconds offline gives a bound of 9.5, so i runs 0 to 9 and ten 10-second
            // steps cover 100 seconds.
            for (int i = 0; i <= _totalSecond / _loopOptimizer ; i++)
            {
                pet.LivingLogics(_loopOptimizer);
                if (pet.state == Pet.enState.dead)
                {
                    hasRecoveryModeEnded = true;
                    break;
                }
                if (i >= 4320)
                {
                    break;
                }
            }
        }

        hasRecoveryModeEnded = true;
    }

    public void PredictiveCoroutineStates()
    {
        // In deep sleep the reminders that EnterDeepSleepMode planned are kept.
        if (PlayerPrefs.GetInt("inDeepSleep") == 1)
        {
            return;
        }

        // Existing reminders are cleared first so each save leaves only the newly predicted set.
        CancelAllNotifications();

        // No reminders are planned with notifications off, or when the pet is already at zero
        // hunger or zero health, or angry.
        if(areNotificationsOn == 0 || PlayerPrefs.GetInt("inDeepSleep") == 1 || pet.hungerBar == 0 || pet.healthBar == 0 || pet.moodState == Pet.enMoodState.angry)
        {
            return;
        }


        // The simulation runs on an instantiated copy of the pet object so the live pet keeps its
        // stats; the copy is destroyed after the loop.
        GameObject clone = Instantiate(transform.GetChild(0).gameObject);


        Pet petClone = clone.GetComponent<Pet>();

        int i = 0;

        bool hungerNotificationSet = false;
        bool sicknessNotificationSet = false;

        hasPredictiveCoroutinesEnded = false;
        
        // Looks ahead 4321 steps of 10 seconds; a reminder's delay is the step index times 10, so
        // a condition first met at step 3 is scheduled 30 seconds out.
        for(i = 0; i <= 4320; i++)
        {
            petClone.LivingLogics(_loopOptimizer);

            // Anger schedules one reminder and ends the look-ahead; hunger at or below 10 and
            // sickness each schedule at most one reminder.
            if(petClone.moodState == Pet.enMoodState.angry)
            {
                CreateNotification(LanguageManager.BAD_MOOD, LanguageManager.EAT_PEOPLE , (i * _loopOptimizer));

                break;
            }

            if(petClone.hungerBar <= 10 && !hungerNotificationSet)
            {
                hungerNotificationSet = true;

                CreateNotification(LanguageManager.HUNGRY, LanguageManager.FEED_HIM, (i * _loopOptimizer));
            }

            if(petClone.sick == 1 && !sicknessNotificationSet)
            {
                sicknessNotificationSet = true;

                CreateNotification(LanguageManager.SICK, LanguageManager.FEELS_BAD, (i * _loopOptimizer));

            }
        }

        Destroy(clone);

        hasPredictiveCoroutinesEnded = true;

        

    }


}
