/*
 * Drives the pet game's screen: each frame it copies the pet's bars into the sliders, handles the
 * back key, and reacts to a change in the pet's state by swapping footer icons and locking or
 * unlocking the footer buttons. Panels and containers are opened through Show and Toggle methods
 * that first clear what is open; CleanScreen resets the view, and HomeScreen also restores the
 * footer. Panels, toggles and localised strings live on the LanguageManager found in Awake, and
 * the pet comes from GameData in Start, so both must run before Update.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

/*
 * This component use for manage all UI Elements, as Menu Events, events for click on the buttons, images of the buttons
 * and texts for labels on the help panels.
 */
public class UIManager : MonoBehaviour
{
    //References
    public PetManager petManager;
    /// <summary>
    /// Not set in the Inspector; Awake copies it from petManager, so petManager must be assigned
    /// there.
    /// </summary>
    [HideInInspector]
    public MainGameManager mainGameManger;
    /// <summary>
    /// Filled in Awake from a LanguageManager on this same GameObject; most panels, toggles and
    /// localised strings are reached through it.
    /// </summary>
    [HideInInspector]
    public LanguageManager language;
    /// <summary>
    /// Any Inspector value is replaced in Start by AdsManager.instance.
    /// </summary>
    public AdsManager adsManager;
    /// <summary>
    /// Cached in Start from GameData; the sliders, the state check and the name methods all read
    /// this one reference.
    /// </summary>
    private Pet _pet;

    //Bars in GamePlay
    public Slider healthSlider;
    public Slider energySlider;
    public Slider hungerSlider;
    public Slider moodSlider;
    public Image healthBarContainer;
    public Image hungerBarContainer;
    public Image energyBarContainer;
    public GameObject footerButtons;

    //Footer Buttons
    public Image foodButton;
    public Image sleepButton;
    public Image hygieneButton;
    public Image activityButton;
    public Image inventoryButton;
    public Image infoButton;
    public Image nameButton;

    //Alimentation Options
    public GameObject foodContainer;
    public GameObject higyeneContainer;

    //ActivityOptions
    public GameObject activityContainer;
    public GameObject playBoxContainer;

    //Inventory Options
    public GameObject inventoryContainer;

    //Info Options
    public GameObject infoContainer;
    public Image roguelikeButton, cartButton, achievementsButton, helpButton;
    public Image populationButton, staticsButton, aboutButton, settingsButton;
    public Text populationNumber;


    //Black Background
    public GameObject blackBackground;

    //Rename button
    public InputField nameOnInput;
    public Text petName;
    public Text placeHolder;


    //Augmentation Indicator
    public Text healthText;
    public Text energyText;
    public Text hungerText;
    public Text weightText;
    public Text witnessText;

    //Load Images To Start Playing
    public Image[] playImages;


    //Control when the state change
    private Pet.enState _lastStateChecked;

    //Sound
    public AudioSource source;
    public AudioClip buttonPressSound;
    public AudioClip randomPlaySound;

    //Flags
    [HideInInspector]
    public bool inHomeScreen = true;



    /// <summary>
    /// Runs before Start, so mainGameManger and language exist by the time Start sets the toggles.
    /// </summary>
    private void Awake()
    {
        mainGameManger = petManager.mainGameManager;
        language = GetComponent<LanguageManager>();
    }

    public void Start()
    {
        adsManager = AdsManager.instance;


        // Update reads _pet every frame, and Unity runs Start before the first Update, so it is
        // set in time.
        _pet = GameData.instance.pet;

        // A first launch opens the start panel, which also hides the footer.
        if (GameData.instance.isFirstTime)
        {
            ShowStartGamePanel();
        }

        // Only a stored 1 ticks the toggle; any other value, 0 included, leaves it off.
        if (GameData.instance.areSoundsOn == 1)
        {
            language.soundsToggle.isOn = true;
        }
        else
        {
            language.soundsToggle.isOn = false;
        }

        // Same rule as the sounds flag: only 1 ticks the toggle.
        if (GameData.instance.areNotificationsOn == 1)
        {
            language.notificationToggle.isOn = true;
        }
        else
        {
            language.notificationToggle.isOn = false;
        }

        // Seeding with the current state keeps the first Update from treating the starting state
        // as a change.
        _lastStateChecked = _pet.state;
    }

    public void Update()
    {

        // Sliders are refreshed every frame, before input and state checks.
        RefreshUI();

        // The Android back key arrives as Escape: it quits from the home screen, otherwise it
        // returns to the clean screen, which is home.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (inHomeScreen)
            {
                Application.Quit();
            }
            else
            {
                CleanScreen();
                inHomeScreen = true;
                // The footer comes back unless the start or game-over panel, which keep their
                // own buttons, still hides it.
                footerButtons.SetActive(!language.startGamePanel.activeSelf && !language.gameOverPanel.activeSelf);
            }
        }

        //When states change, change the footer sprites
        if (_lastStateChecked != _pet.state)
        {
            // Stored first so the sprite and button work below runs once per change, not every
            // frame.
            _lastStateChecked = _pet.state;
            ChangeSpriteWhenAction();
            // Runs after ChangeSpriteWhenAction; for a sleeping pet it returns early and keeps the
            // active sleep icon set just before.
            SetAllToggleButtonInteractable();
        }

        // The population count is copied only while its panel is visible.
        if (language.populationPanel.activeSelf)
        {
            language.popolutationText.text = _pet.population.ToString();
        }
    }

    public void OnApplicationPause(bool paused)
    {
        // Pausing shows the loading panel; resuming calls HomeScreen, whose ClosePanels takes the
        // loading panel down again.
        if (paused)
        {
            ShowLoadingPanel();
        }
        else
        {
            HomeScreen();
        }
    }

    public void RefreshUI()
    {
        healthSlider.value = _pet.healthBar;
        energySlider.value = _pet.energyBar;
        hungerSlider.value = _pet.hungerBar;
        // Mood is the plain average of the three bars, e.g. 90, 60 and 30 give 60.
        moodSlider.value = (_pet.healthBar + _pet.energyBar + _pet.hungerBar) / 3;
    }

    //Load From Resource
    public void LoadSprite(Image imageP, string spriteName)
    {
        // Resources.Load returns null when no sprite has that name, so an unknown name clears the
        // image instead of reaching the catch.
        try
        {
            imageP.sprite = Resources.Load<Sprite>(spriteName);
        }
        catch
        {
            Debug.Log("Fail load resource");
        }
    }

    //Display the screen at the start
    public void CleanScreen()
    {
        // Closes panels and containers but leaves footerButtons and inHomeScreen as they are;
        // HomeScreen adds those.
        ClosePanels();
        CloseContainers();
        SetToDefaultImageButtonOnContainers();
        SetToDefaultImageButtonFooter();
        blackBackground.SetActive(false);
        // Comes after the footer reset so a sleeping pet keeps its active sleep icon.
        KeepSleepButtonActive();
        // Every path through CleanScreen hides a banner opened by InfoButtonToggle.
        adsManager.HideBanner();
    }

    /// <summary>
    /// Used on resume, by CloseButton and by the closing branch of the inventory and info toggles.
    /// </summary>
    public void HomeScreen()
    {
        CleanScreen();
        inHomeScreen = true;
        blackBackground.SetActive(false);
        footerButtons.SetActive(true);
    }

    //Deactivate all panels in the game (pop-ups)
    public void ClosePanels()
    {
        // The start and game-over panels are not in this list, so they survive ClosePanels and
        // CleanScreen; Update's back-key path checks them for that reason.
        language.startRoguelikePanel.SetActive(false);
        language.achievementsPanel.SetActive(false);
        language.IAPPanel.SetActive(false);
        language.helpPanel.SetActive(false);
        language.populationPanel.SetActive(false);
        language.staticsPanel.SetActive(false);
        language.aboutPanel.SetActive(false);
        language.settingsPanel.SetActive(false);
        language.renameNamePanel.SetActive(false);
        language.deepSleepPanel.SetActive(false);
        language.waitForConnectionPanel.SetActive(false);
        language.purchaseFailedPanel.SetActive(false);
        language.thanksForPurchasePanel.SetActive(false);
        language.loadingPanel.SetActive(false);
    }

    //Deactivate all containers in the game
    void CloseContainers()
    {
        foodContainer.SetActive(false);
        higyeneContainer.SetActive(false);
        activityContainer.SetActive(false);
        playBoxContainer.SetActive(false);
        inventoryContainer.SetActive(false);
        infoContainer.SetActive(false);
    }

    //Change to the deafault image on container images (usePanelButton)
    void SetToDefaultImageButtonOnContainers()
    {
        // Loads the plain icon for each info-container button, undoing whichever one a Show method
        // lit.
        LoadSprite(staticsButton, "staticsIcon");
        LoadSprite(aboutButton, "aboutIcon");
        LoadSprite(settingsButton, "settingsIcon");
        LoadSprite(populationButton, "populationIcon");
        LoadSprite(helpButton, "helpIcon");
        LoadSprite(cartButton, "cart");
        LoadSprite(achievementsButton, "achievements");
        LoadSprite(roguelikeButton, "gameIcon");
    }

    //Change To deafault image on footer
    void SetToDefaultImageButtonFooter()
    {
        LoadSprite(foodButton, "foodIcon");
        LoadSprite(infoButton, "infoIcon");
        LoadSprite(hygieneButton, "hygieneIcon");
        LoadSprite(activityButton, "playIcon");
        LoadSprite(inventoryButton, "inventory");
        LoadSprite(sleepButton, "sleepIcon");
    }

    //Change To when blackbackground is on image on footer
    void SetToActiveImageButtonFooter()
    {
        // Used when the footer is locked; each of the six footer icons gets its inactive version.
        LoadSprite(foodButton, "foodIconInactive");
        LoadSprite(infoButton, "infoIconInactive");
        LoadSprite(hygieneButton, "hygieneIconInactive");
        LoadSprite(activityButton, "playIconInactive");
        LoadSprite(inventoryButton, "inventoryInactive");
        LoadSprite(sleepButton, "sleepIconInactive");
    }

    //Display this when images panels (not container)
    void SetBackgroundPanels()
    {
        // Closes panels but not containers, so a panel opened from the info or inventory container
        // keeps that container on screen; footer icons are not reset.
        ClosePanels();
        SetToDefaultImageButtonOnContainers();
        // Marks a pop-up as open so the back key returns home instead of quitting.
        inHomeScreen = false;
        blackBackground.SetActive(true);
    }

    public void KeepSleepButtonActive()
    {
        // Other states leave the sleep icon as the caller set it.
        if (_pet.state.Equals(Pet.enState.sleeping))
        {
            LoadSprite(sleepButton, "sleepIconActive");
        }
    }

    public void ShowStartGamePanel()
    {
        SetBackgroundPanels();
        language.startGamePanel.SetActive(true);
        // Stays hidden until HomeScreen or the back key brings it back.
        footerButtons.SetActive(false);
    }

    public void ShowGameOverPanel()
    {
        SetBackgroundPanels();
        language.gameOverPanel.SetActive(true);
        footerButtons.SetActive(false);
    }

    public void ShowRogueLikePanel()
    {
        SetBackgroundPanels();
        LoadSprite(roguelikeButton, "gameIconActive");
        language.startRoguelikePanel.SetActive(true);
    }

    public void ShowAchievementsPanel()
    {
        SetBackgroundPanels();
        LoadSprite(achievementsButton, "achievementsActive");
        language.achievementsPanel.SetActive(true);
    }

    public void ShowIAPPanel()
    {
        SetBackgroundPanels();
        LoadSprite(cartButton, "cartActive");
        language.IAPPanel.SetActive(true);
        // Both purchase buttons are hidden first, so exactly one of the two below ends up active.
        ClearAllButtonsOnIAPPanel();

        if (GameData.instance.removeAdsWasPurchased)
        {
            // GetComponentInParent starts at the object itself and climbs its parents, taking the
            // first Button found.
            language.alreadyPurchasedButtonAds.GetComponentInParent<Button>().interactable = false;
            language.alreadyPurchasedButtonAds.SetActive(true);

        }
        else
        {
            // Set in both branches, so the Button's interactable state follows
            // removeAdsWasPurchased each time the panel opens.
            language.alreadyPurchasedButtonAds.GetComponentInParent<Button>().interactable = true;
            language.removeAdsButton.SetActive(true);

        }
    }

    public void ShowHelpPanel()
    {
        SetBackgroundPanels();
        ClosePanels();
        language.helpPanel.SetActive(true);
        LoadSprite(helpButton, "helpIconActive");
    }

    public void ShowPopulationPanel()
    {
        SetBackgroundPanels();
        language.populationPanel.SetActive(true);
        LoadSprite(populationButton, "populationIconActive");
        // The animation restarts each time the panel is opened.
        language.petAndWorld.StartAnimation();
    }

    public void ShowStaticsPanel()
    {
        // Texts are filled before the panel is shown, so it opens with current values.
        RefreshInfoPanel();
        SetBackgroundPanels();
        language.staticsPanel.SetActive(true);
        LoadSprite(staticsButton, "staticsIconActive");
    }

    public void ShowAboutUsPanel()
    {
        SetBackgroundPanels();
        LoadSprite(aboutButton, "aboutIconActive");
        language.aboutPanel.SetActive(true);
    }

    public void ShowSettingsPanel()
    {
        SetBackgroundPanels();
        LoadSprite(settingsButton, "settingsIconActive");
        language.settingsPanel.SetActive(true);
    }

    public void ShowWaitingForConnectionPanel()
    {
        SetBackgroundPanels();
        // The footer is hidden while a purchase waits; OnClickAcceptButtonOnFailedPurchased shows
        // it again.
        footerButtons.SetActive(false);
        language.waitForConnectionPanel.SetActive(true);

    }

    public void ShowThanksForPurchasePanel()
    {
        SetBackgroundPanels();
        language.waitForConnectionPanel.SetActive(false);
        language.thanksForPurchasePanel.SetActive(true);
    }

    public void ShowPurchaseFailedPanel()
    {
        SetBackgroundPanels();
        language.waitForConnectionPanel.SetActive(false);
        language.purchaseFailedPanel.SetActive(true);
    }

    public void ShowDeepSleepPanel()
    {
        PlayPressedButtonSound();
        // Swaps the statics panel for the deep-sleep one without SetBackgroundPanels, so the black
        // background and inHomeScreen stay as the statics panel left them; CloseDeepSleepPanel
        // swaps back.
        language.staticsPanel.SetActive(false);
        language.deepSleepPanel.SetActive(true);
    }

    public void ShowRenamePanel()
    {
        SetBackgroundPanels();
        ClosePanels();
        language.renameNamePanel.SetActive(true);
        // The current name goes into the placeholder, which shows only while the field's text is
        // empty.
        SetActualNameOnInput();
    }

    public void ShowLoadingPanel()
    {
        SetBackgroundPanels();
        language.loadingPanel.SetActive(true);
    }

    public void CloseDeepSleepPanel()
    {
        PlayPressedButtonSound();
        language.deepSleepPanel.SetActive(false);
        language.staticsPanel.SetActive(true);
    }

    public void CloseButton()
    {
        // The sound plays before HomeScreen closes everything.
        PlayPressedButtonSound();
        HomeScreen();
    }

    public void FoodButtonToggle()
    {
        PlayPressedButtonSound();
        // A second press closes only this container and restores its icon; opening first clears
        // every other container and panel through CleanScreen.
        if (foodContainer.activeSelf)
        {
            foodContainer.SetActive(false);
            LoadSprite(foodButton, "foodIcon");
        }
        else
        {
            CleanScreen();
            foodContainer.SetActive(true);
            LoadSprite(foodButton, "foodIconActive");
        }
    }

    public void HygieneButtonToggle()
    {
        PlayPressedButtonSound();
        // Same open and close pattern as FoodButtonToggle.
        if (higyeneContainer.activeSelf)
        {
            higyeneContainer.SetActive(false);
            LoadSprite(hygieneButton, "hygieneIcon");
        }
        else
        {
            CleanScreen();
            higyeneContainer.SetActive(true);
            LoadSprite(hygieneButton, "hygieneIconActive");
        }
    }

    public void ActivityButtonToggle()
    {
        PlayPressedButtonSound();
        // Same open and close pattern as FoodButtonToggle.
        if (activityContainer.activeSelf)
        {
            activityContainer.SetActive(false);
            LoadSprite(activityButton, "playIcon");
        }
        else
        {
            CleanScreen();
            activityContainer.SetActive(true);
            LoadSprite(activityButton, "playIconActive");
        }
    }

    public void InventoryButtonToggle()
    {
        PlayPressedButtonSound();
        if (inventoryContainer.activeSelf)
        {
            // Closing goes through HomeScreen, which also takes down the IAP panel opened with the
            // container and shows the footer.
            HomeScreen();
            inventoryContainer.SetActive(false);
            LoadSprite(inventoryButton, "inventory");
        }
        else
        {
            CleanScreen();
            inventoryContainer.SetActive(true);
            LoadSprite(inventoryButton, "inventoryActive");
            // Opens the shop panel alongside the container, which sets inHomeScreen false and
            // shows the black background.
            ShowIAPPanel();
        }
    }

    public void InfoButtonToggle()
    {
        PlayPressedButtonSound();
        if (infoContainer.activeSelf)
        {
            HomeScreen();
            infoContainer.SetActive(false);
            LoadSprite(infoButton, "infoIcon");
        }
        else
        {
            CleanScreen();
            infoContainer.SetActive(true);
            LoadSprite(infoButton, "infoIconActive");
            ShowStaticsPanel();
            // Shown after CleanScreen, since CleanScreen hides the banner; it stays up until the
            // next CleanScreen.
            adsManager.ShowBanner();
        }
    }

    //This logic used to new Footeer design
    public void SetAllToggleButtonInteractable()
    {
        // A sleeping pet returns before any change, leaving the interactable flags and the sleep
        // icon as they were.
        if(_pet.state == Pet.enState.sleeping)
        {
            return;
        }

        bool isInteractable = false;

        // Only the idle state enables the footer; any other action state locks all buttons, the
        // name button included.
        if (_pet.state == Pet.enState.idle)
        {
            isInteractable = true;
        }

        hygieneButton.GetComponent<Button>().interactable = isInteractable;
        foodButton.GetComponent<Button>().interactable = isInteractable;
        activityButton.GetComponent<Button>().interactable = isInteractable;
        sleepButton.GetComponent<Button>().interactable = isInteractable;
        infoButton.GetComponent<Button>().interactable = isInteractable;
        inventoryButton.GetComponent<Button>().interactable = isInteractable;
        nameButton.GetComponent<Button>().interactable = isInteractable;

        // A locked footer gets the inactive icons; an idle pet gets the default set.
        if (!isInteractable)
        {
            SetToActiveImageButtonFooter();
        }

        else
        {
            SetToDefaultImageButtonFooter();
        }
    }

    public void OnClickRemoveAdsButton()
    {
        PlayPressedButtonSound();
        Soomla.Store.StoreManager.instance.PurchaseProduct();
    }

    public void OnClickRestorePurchaseButton()
    {
        PlayPressedButtonSound();
        StoreManager.instance.RestorePurchasedProducts();
    }

    public void OnClickDeepSleepButton()
    {
        // Unlike the other click handlers, this plays no sound itself.
        GameData.instance.EnterDeepSleepMode();
    }

    //This function manage all to show on ui when state change
    public void ChangeSpriteWhenAction()
    {
        // Only these five states light an icon; idle and any other state leave the footer sprites
        // untouched here, and cleaning and healing both light the hygiene icon.
        switch (_pet.state)
        {
            case Pet.enState.eating:
                LoadSprite(foodButton, "foodIconActive");
                break;
            case Pet.enState.sleeping:
                LoadSprite(sleepButton, "sleepIconActive");
                break;
            case Pet.enState.cleaning:
                LoadSprite(hygieneButton, "hygieneIconActive");
                break;
            case Pet.enState.playing:
                LoadSprite(activityButton, "playIconActive");
                // Playing also opens the play box, which CleanScreen's CloseContainers later
                // hides.
                playBoxContainer.SetActive(true);
                break;
            case Pet.enState.healing:
                LoadSprite(hygieneButton, "hygieneIconActive");
                break;
        }
    }

    public void RefreshInfoPanel()
    {
        // The stage and favourite food are read again, as they change after Awake.
        language.SelectLanguage();
        // Each line is a localised prefix plus the value, e.g. weight 12 becomes the weight prefix
        // followed by 12 T; species and the selected stage and food are upper-cased.
        language.specie.text = language.stringSpecie + _pet.specie.ToString().ToUpper();
        language.age.text = language.stringAge + _pet.age.ToString() + language.stringAges;
        language.weight.text = language.stringWeight + _pet.weight.ToString() + " T";
        language.stage.text = language.stringStage + language.stringStageSelected.ToUpper();
        language.favoriteFood.text = language.stringFavoriteFood + language.stringFavoriteFoodSelected.ToUpper();
    }

    //Call this function on Rename Button
    public void UserInputName()
    {
        // The field's raw text is passed on without trimming or checks.
        petManager.SetName(nameOnInput.text);
    }

    //Call This function when opens rename menu to show actual name
    public void SetActualNameOnInput()
    {
        placeHolder.text = _pet.namePet;
    }

    public void UpdateName()
    {
        // Reads the name back from the pet rather than from the input field.
        petName.text = _pet.namePet;
    }

    //Call this function on every ui "click" for sound
    public void PlayPressedButtonSound()
    {
        source.PlayOneShot(buttonPressSound);
    }
    public void Mute()
    {
        // The assignment stores 1 or 0 in GameData, and the same value becomes the listener
        // volume, so a ticked toggle gives full volume 1 and an unticked one silences all audio.
        AudioListener.volume = (GameData.instance.areSoundsOn = language.soundsToggle.isOn ? 1 : 0);
    }

    public void Notifications()
    {
        // Only stores 1 or 0; nothing here schedules or cancels notifications.
        GameData.instance.areNotificationsOn = language.notificationToggle.isOn ? 1 : 0;
    }

    public void OnClickRenameButton()
    {
        // HomeScreen runs first, then SetName; UpdateName reads _pet.namePet last, so the label
        // shows the name as SetName left it.
        CloseButton();
        UserInputName();
        UpdateName();
    }

    public void OnClickAcceptButtonOnFailedPurchased()
    {
        // ShowIAPPanel's ClosePanels removes the failed-purchase panel, and the footer hidden
        // while waiting comes back.
        ShowIAPPanel();
        footerButtons.SetActive(true);
    }

    void ClearAllButtonsOnIAPPanel()
    {
        language.removeAdsButton.SetActive(false);
        language.alreadyPurchasedButtonAds.SetActive(false);
    }

    public void CleanBarsContainersImages()
    {
        // Only the Image components are disabled; their GameObjects and the sliders stay active.
        hungerBarContainer.enabled = false;
        healthBarContainer.enabled = false;
        energyBarContainer.enabled = false;
    }

    public void CleanTextIndicators()
    {
        // Hides all five indicators; each Active method shows just its own again.
        healthText.gameObject.SetActive(false);
        energyText.gameObject.SetActive(false);
        hungerText.gameObject.SetActive(false);
        weightText.gameObject.SetActive(false);
        witnessText.gameObject.SetActive(false);
    }

    //Puts the text when a value is augmented or decrement
    public void ActiveWeightText(int value)
    {
        weightText.gameObject.SetActive(true);
        // e.g. 5 gives +5 Tons, -3 gives -3 Tons, and 0 gives 0 Tons with no sign.
        weightText.text = value > 0 ? "+" + value.ToString() + " Tons" : value.ToString() + " Tons"; //isPositive
    }

    public void ActiveWitnessText(int value)
    {
        witnessText.gameObject.SetActive(true);
        // Same sign rule: only values above zero get a plus.
        witnessText.text = value > 0 ? "+" + value.ToString() + " Witness" : value.ToString() + " Witness"; //isPositive
    }

    public void ActiveHealthText(int value)
    {
        healthText.gameObject.SetActive(true);
        // No unit is added, e.g. 7 shows +7 and -2 shows -2.
        healthText.text = value > 0 ? "+" + value.ToString() : value.ToString(); //isPositive
    }

    public void ActiveEnergyText(int value)
    {
        energyText.gameObject.SetActive(true);
        energyText.text = value > 0 ? "+" + value.ToString() : value.ToString(); //isPositive
    }

    public void ActiveHungerText(int value)
    {
        hungerText.gameObject.SetActive(true);
        hungerText.text = value > 0 ? "+" + value.ToString() : value.ToString(); //isPositive
    }

}
