// The host's part: builds what the game's main scene holds, in the order that the scripts' Awake and
// Start expect, presses the scene's buttons and prints a text view of the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Area730.Notifications;
using GoogleMobileAds.Api;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Holds the scene's scripts as public fields for the host and tests, plus three lists that Screen
/// reads: objects the scripts switch on and off, Images that are shown and hidden through enabled,
/// and every Text that Fill made.
/// </summary>
public class MainScene
{
    // Engine-typed fields that the scripts never show or hide: their objects start shown.
    static readonly string[] startShown = { "idle1", "idle2", "indicatorContainer", "actionContainer", "babyContainer" };

    // Shown and hidden by the scripts through the component itself (enabled) or its object.
    static readonly string[] startHidden = { "healthBarContainer", "hungerBarContainer", "energyBarContainer", "healthText", "energyText", "hungerText", "weightText", "witnessText" };

    // The food buttons' strings: name, hunger, energy, health, population.
    public const string triton = "triton,10,5,0,0", fish = "fish,20,0,5,0", witness = "witness,30,5,0,-100";

    public GameData gameData;
    public Pet pet;
    public MainGameManager mainGameManager;
    public UIManager ui;
    public LanguageManager language;
    public PetManager petManager;
    public IndicatorManager indicatorManager;
    public ActionCoroutines actionCoroutines;
    public CthulhuTouch touch;
    public SceneManager sceneManager;
    public SocialMedia socialMedia;
    /// <summary>
    /// Made inactive under VPContainer in Make, so the exit button can be pressed only after
    /// something activates this object.
    /// </summary>
    public GameObject menu;

    /// <summary>
    /// GameObjects that Fill switched off because startShown does not name them; Screen lists those
    /// that are active in the hierarchy.
    /// </summary>
    readonly List<GameObject> shownAndHidden = new List<GameObject>();
    /// <summary>
    /// Images named in startHidden; Fill disables the component and leaves its object active, so
    /// Screen checks both enabled and activeInHierarchy.
    /// </summary>
    readonly List<Image> framesShownAndHidden = new List<Image>();
    readonly List<Text> texts = new List<Text>();
    /// <summary>
    /// Button name to a pair: a function that locates the button's object, and the action it runs
    /// with the typed text. The locator is called at every check, so it reads the fields' current
    /// values, and OpenPanel can pick whichever panel is open at that moment.
    /// </summary>
    readonly Dictionary<string, KeyValuePair<Func<GameObject>, Action<string>>> buttons = new Dictionary<string, KeyValuePair<Func<GameObject>, Action<string>>>();

    // A new start of the game: the engine's scene and the scripts' statics are empty again.
    public static MainScene Build()
    {
        // The statics are cleared after the engine reset. AdsManager's Awake keeps the first
        // instance and destroys any later one, so a leftover static from an earlier Build would
        // make the new component destroy itself. The statics of GameData and StoreManager are
        // cleared for the same fresh start.
        Engine.Reset();
        GameData.instance = null;
        AdsManager.instance = null;
        StoreManager.instance = null;
        MainScene scene = new MainScene();
        scene.Make();
        scene.Buttons();
        return scene;
    }

    /// <summary>
    /// Objects are only created and linked here. ActionCoroutines' Awake reads its PetManager's
    /// uiManager and GameData.instance.pet, so the links below must be in place before Awake runs;
    /// Program calls Engine.Load only after Build.
    /// </summary>
    void Make()
    {
        New<GoogleAnalyticsV4>();
        New<StoreManager>();
        // Set right after the component is added, because AdsManager's Awake passes adUnitId to
        // the BannerView it creates.
        New<AdsManager>().adUnitId = "example-banner";
        menu = new GameObject("menu");
        menu.SetActive(false);
        menu.transform.SetParent(new GameObject("VPContainer").transform);
        gameData = New<GameData>();
        pet = New<Pet>();
        pet.transform.SetParent(gameData.transform);
        mainGameManager = New<MainGameManager>();
        ui = New<UIManager>();
        language = ui.gameObject.AddComponent<LanguageManager>();
        Component[] languages = { ui.gameObject.AddComponent<ENUI>(), ui.gameObject.AddComponent<ESUI>(), ui.gameObject.AddComponent<FRUI>() };
        petManager = New<PetManager>();
        // Neither component is added here. Both are read from the object that New<PetManager>
        // made.
        indicatorManager = petManager.GetComponent<IndicatorManager>();
        actionCoroutines = petManager.GetComponent<ActionCoroutines>();
        touch = petManager.gameObject.AddComponent<CthulhuTouch>();
        sceneManager = New<SceneManager>();
        socialMedia = New<SocialMedia>();

        // Links that the scripts read from each other's fields, set by hand because Fill fills
        // only engine-typed fields.
        petManager.uiManager = ui;
        petManager.mainGameManager = mainGameManager;
        ui.petManager = petManager;
        touch.petManager = petManager;

        Fill(ui);
        Fill(petManager);
        Fill(indicatorManager);
        // The footer buttons go under footerButtons and the info buttons under infoContainer.
        // Hiding a container then makes its buttons inactive in the hierarchy, and IsPressable
        // returns false for them.
        Under(ui.footerButtons, ui.foodButton, ui.sleepButton, ui.hygieneButton, ui.activityButton, ui.inventoryButton, ui.infoButton, ui.nameButton);
        Under(ui.infoContainer, ui.roguelikeButton, ui.cartButton, ui.achievementsButton, ui.helpButton, ui.populationButton, ui.staticsButton, ui.aboutButton, ui.settingsButton);
        foreach (Image image in new[] { ui.foodButton, ui.sleepButton, ui.hygieneButton, ui.activityButton, ui.inventoryButton, ui.infoButton, ui.nameButton, ui.roguelikeButton, ui.cartButton, ui.achievementsButton, ui.helpButton, ui.populationButton, ui.staticsButton, ui.aboutButton, ui.settingsButton })
        {
            // Gives IsPressable a Button to find through GetComponentInParent, so these buttons
            // can be locked through interactable.
            image.gameObject.AddComponent<Button>();
        }
        Under(petManager.petSprite, petManager.idle1.transform, petManager.idle2.transform);
        foreach (GameObject sprite in new[] { petManager.idle1, petManager.idle2, petManager.adolescentSprite, petManager.adultSprite, indicatorManager.indicatorContainer })
        {
            sprite.AddComponent<SpriteRenderer>();
        }

        foreach (Component languageUI in languages)
        {
            GameObject petAndWorld = new GameObject("petAndWorld");
            // Fill skips field types outside UnityEngine namespaces, so the game's own
            // PetAndWorldAnimation field must be set by hand. It is set before Fill(languageUI),
            // and Fill leaves non-null fields alone. Fill returns its owner, which is why its
            // result can be passed to Set.
            Set(languageUI, "petAndWorld", Fill(petAndWorld.AddComponent<PetAndWorldAnimation>()));
            Fill(languageUI);
            // A shared Button parent for the remove-ads and already-purchased objects, so the
            // removeads button is locked whenever this Button is not interactable.
            GameObject buyButton = new GameObject("buyButton");
            buyButton.AddComponent<Button>();
            Under(buyButton, Get(languageUI, "removeAdsButton"), Get(languageUI, "alreadyPurchasedButtonAds"));
            Under(Get(languageUI, "IAPPanel"), buyButton.transform);
            Under(Get(languageUI, "settingsPanel"), Get(languageUI, "soundsToggle"), Get(languageUI, "notificationToggle"));
            Under(Get(languageUI, "staticsPanel"), Get(languageUI, "specie"), Get(languageUI, "age"), Get(languageUI, "stage"), Get(languageUI, "weight"), Get(languageUI, "favoriteFood"));
            Under(Get(languageUI, "populationPanel"), Get(languageUI, "popolutationText"), petAndWorld.transform);
            ((Toggle)Get(languageUI, "soundsToggle")).onValueChanged.AddListener(isOn => ui.Mute());
            ((Toggle)Get(languageUI, "notificationToggle")).onValueChanged.AddListener(isOn => ui.Notifications());
        }
    }

    /// <summary>
    /// Each component gets its own new object, named after the component's type.
    /// </summary>
    static T New<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    // Every public engine-typed field left empty and not hidden from the inspector gets its own
    // object, named after the field.
    T Fill<T>(T owner) where T : Component
    {
        // Public instance fields, inherited ones included. Private fields and fields with
        // [HideInInspector] stay as the scripts leave them.
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // A field is skipped when it already holds a value, is hidden from the inspector, or
            // has a type outside a UnityEngine namespace. The "" + guards against a null namespace
            // for global types. For example, a Text field is filled, while an int or Pet field is
            // left alone.
            if (field.GetValue(owner) != null || field.IsDefined(typeof(HideInInspector)) || !("" + type.Namespace).StartsWith("UnityEngine")) continue;
            // An Image[] field gets one Image per enPlayItem name, five in all, in enum order, so
            // index i matches enPlayItem value i. Each Image goes under the owner's
            // playBoxContainer.
            if (type == typeof(Image[]))
            {
                GameObject box = (GameObject)Get(owner, "playBoxContainer");
                List<Image> images = new List<Image>();
                foreach (string item in Enum.GetNames(typeof(ActionCoroutines.enPlayItem)))
                {
                    images.Add((Image)Part(item, typeof(Image)));
                    Under(box, images[images.Count - 1]);
                }
                field.SetValue(owner, images.ToArray());
                continue;
            }
            // Components and GameObjects each get a new object named after the field. Any other
            // UnityEngine type is built through its parameterless constructor.
            Object value = typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) ? Part(field.Name, type) : (Object)Activator.CreateInstance(type);
            value.name = field.Name;
            field.SetValue(owner, value);
            // A startHidden Image is hidden by disabling the component, while any other
            // startHidden component is hidden by deactivating its object. A GameObject that
            // startShown does not name starts inactive and is tracked for Screen. Any other
            // component stays active and is not tracked.
            if (Array.IndexOf(startHidden, field.Name) >= 0 && value is Image)
            {
                ((Image)value).enabled = false;
                framesShownAndHidden.Add((Image)value);
            }
            else if (Array.IndexOf(startHidden, field.Name) >= 0)
            {
                ((Component)value).gameObject.SetActive(false);
            }
            else if (value is GameObject && Array.IndexOf(startShown, field.Name) < 0)
            {
                ((GameObject)value).SetActive(false);
                shownAndHidden.Add((GameObject)value);
            }
            // Every Text, shown or hidden, is tracked; Screen filters them when it prints.
            if (value is Text) texts.Add((Text)value);
        }
        return owner;
    }

    /// <summary>
    /// Returns the new GameObject itself when that type is asked for, and otherwise the component
    /// added to it.
    /// </summary>
    static Object Part(string name, Type type)
    {
        GameObject gameObject = new GameObject(name);
        return type == typeof(GameObject) ? gameObject : (Object)gameObject.AddComponent(type);
    }

    /// <summary>
    /// Looks a public field up by name; a field that is not set yet yields null.
    /// </summary>
    static Object Get(Component owner, string field)
    {
        return (Object)owner.GetType().GetField(field).GetValue(owner);
    }

    static void Set(Component owner, string field, Object value)
    {
        owner.GetType().GetField(field).SetValue(owner, value);
    }

    /// <summary>
    /// Both the parent and the children may be either a GameObject or a Component; a component
    /// moves its whole object.
    /// </summary>
    static void Under(Object parent, params Object[] children)
    {
        Transform parentTransform = parent is GameObject ? ((GameObject)parent).transform : ((Component)parent).transform;
        foreach (Object child in children)
        {
            (child is GameObject ? ((GameObject)child).transform : ((Component)child).transform).SetParent(parentTransform);
        }
    }

    // Each button: where it sits (it works only while that is on screen and interactable) and what
    // the scene's button calls.
    void Buttons()
    {
        // The panel is hidden before petManager.Invoke is called, so start can be pressed only
        // once per panel showing.
        Button("start", () => language.startGamePanel, text => { language.startGamePanel.SetActive(false); petManager.Invoke(); });
        Button("food", () => ui.foodButton.gameObject, text => ui.FoodButtonToggle());
        Button("sleep", () => ui.sleepButton.gameObject, text => petManager.Sleep());
        Button("hygiene", () => ui.hygieneButton.gameObject, text => ui.HygieneButtonToggle());
        Button("activity", () => ui.activityButton.gameObject, text => ui.ActivityButtonToggle());
        Button("inventory", () => ui.inventoryButton.gameObject, text => ui.InventoryButtonToggle());
        Button("info", () => ui.infoButton.gameObject, text => ui.InfoButtonToggle());
        Button("name", () => ui.nameButton.gameObject, text => ui.ShowRenamePanel());
        // The three food buttons share foodContainer, so all of them can be pressed only while
        // that container is open.
        Button("triton", () => ui.foodContainer, text => petManager.Feed(triton));
        Button("fish", () => ui.foodContainer, text => petManager.Feed(fish));
        Button("witness", () => ui.foodContainer, text => petManager.Feed(witness));
        Button("clean", () => ui.higyeneContainer, text => petManager.Clean());
        Button("bath", () => ui.higyeneContainer, text => petManager.Bath());
        Button("heal", () => ui.higyeneContainer, text => petManager.Heal());
        Button("play", () => ui.activityContainer, text => petManager.Play());
        // Nothing adds a Button at the pet sprite, so IsPressable sees only whether the sprite is
        // active in the hierarchy.
        Button("tap", () => petManager.petSprite, text => touch.OnTouchDown());
        Button("statistics", () => ui.staticsButton.gameObject, text => ui.ShowStaticsPanel());
        Button("population", () => ui.populationButton.gameObject, text => ui.ShowPopulationPanel());
        Button("help", () => ui.helpButton.gameObject, text => ui.ShowHelpPanel());
        Button("about", () => ui.aboutButton.gameObject, text => ui.ShowAboutUsPanel());
        Button("settings", () => ui.settingsButton.gameObject, text => ui.ShowSettingsPanel());
        Button("achievements", () => ui.achievementsButton.gameObject, text => ui.ShowAchievementsPanel());
        Button("shop", () => ui.cartButton.gameObject, text => ui.ShowIAPPanel());
        Button("game", () => ui.roguelikeButton.gameObject, text => ui.ShowRogueLikePanel());
        Button("deepsleep", () => language.staticsPanel, text => ui.ShowDeepSleepPanel());
        Button("confirm", () => language.deepSleepPanel, text => ui.OnClickDeepSleepButton());
        Button("cancel", () => language.deepSleepPanel, text => ui.CloseDeepSleepPanel());
        // A missing argument renames to the empty string rather than null.
        Button("rename", () => language.renameNamePanel, text => { ui.nameOnInput.text = text ?? string.Empty; ui.OnClickRenameButton(); });
        // Flips the toggle's isOn. With Unity's Toggle, a changed isOn fires onValueChanged, and
        // the listeners added in Make then call ui.Mute or ui.Notifications.
        Button("sounds", () => language.settingsPanel, text => language.soundsToggle.isOn = !language.soundsToggle.isOn);
        Button("notifications", () => language.settingsPanel, text => language.notificationToggle.isOn = !language.notificationToggle.isOn);
        // The typed argument is passed on as the URL.
        Button("link", () => language.aboutPanel, text => socialMedia.GoToURL(text));
        Button("minigame", () => language.startRoguelikePanel, text => sceneManager.PlayMiniGame());
        Button("removeads", () => language.removeAdsButton, text => ui.OnClickRemoveAdsButton());
        Button("restore", () => language.IAPPanel, text => ui.OnClickRestorePurchaseButton());
        Button("accept", () => language.purchaseFailedPanel, text => ui.OnClickAcceptButtonOnFailedPurchased());
        // Located through OpenPanel. When no listed panel is open, the locator returns null and
        // close cannot be pressed.
        Button("close", OpenPanel, text => ui.CloseButton());
        Button("restart", () => language.gameOverPanel, text => petManager.RestartGame());
        Button("exit", () => menu, text => mainGameManager.QuitGame());
    }

    /// <summary>
    /// Registering a name again replaces its earlier entry.
    /// </summary>
    void Button(string name, Func<GameObject> where, Action<string> press)
    {
        buttons[name] = new KeyValuePair<Func<GameObject>, Action<string>>(where, press);
    }

    GameObject OpenPanel()
    {
        // The first active panel in this fixed order wins when more than one is open.
        foreach (GameObject panel in new[] { language.startRoguelikePanel, language.achievementsPanel, language.IAPPanel, language.helpPanel, language.populationPanel, language.staticsPanel, language.aboutPanel, language.settingsPanel, language.renameNamePanel, language.deepSleepPanel, language.purchaseFailedPanel, language.thanksForPurchasePanel })
        {
            if (panel.activeInHierarchy) return panel;
        }
        return null;
    }

    public IEnumerable<string> ButtonNames
    {
        get { return buttons.Keys; }
    }

    public bool IsPressable(string name)
    {
        // Throws KeyNotFoundException for an unknown name. Press checks the name first, and Screen
        // passes only registered names.
        GameObject where = buttons[name].Key();
        if (where == null || !where.activeInHierarchy) return false;
        // The search starts at the located object itself and goes up its parents. A button with no
        // Button component, such as tap, counts as pressable whenever it is active.
        Button button = where.GetComponentInParent<Button>();
        return button == null || button.interactable;
    }

    // Presses the button as a player would, then runs one frame; false when it is not on screen,
    // locked or unknown.
    public bool Press(string name, string text = null)
    {
        // The name is checked first, because IsPressable indexes the dictionary directly.
        if (!buttons.ContainsKey(name) || !IsPressable(name)) return false;
        buttons[name].Value(text);
        Engine.Frame();
        return true;
    }

    public string Screen()
    {
        StringBuilder view = new StringBuilder();
        // Time is printed with one decimal in the invariant culture, so 12.34 s appears as 12.3 on
        // any machine.
        view.AppendFormat(CultureInfo.InvariantCulture, "time {0:0.0} s | {1} {2} | animation {3}\n", Engine.time, pet.namePet, pet.state, petManager.petAnimations.playing);
        view.AppendFormat("health {0} energy {1} hunger {2} mood {3} | population {4} | {5}, age {6}, weight {7}\n", ui.healthSlider.value, ui.energySlider.value, ui.hungerSlider.value, ui.moodSlider.value, pet.population, pet.stage, pet.age, pet.weight);
        List<string> shown = new List<string>();
        // Only GameObjects that Fill switched off are listed here, and only while they are active,
        // including their parents.
        foreach (GameObject gameObject in shownAndHidden)
        {
            if (gameObject.activeInHierarchy) shown.Add(gameObject.name);
        }
        foreach (Image frame in framesShownAndHidden)
        {
            if (frame.enabled && frame.gameObject.activeInHierarchy) shown.Add(frame.name);
        }
        view.Append("shown: ").Append(string.Join(", ", shown)).Append('\n');
        List<string> shownTexts = new List<string>();
        foreach (Text text in texts)
        {
            // Texts that are inactive or empty are left out. Each shown text prints as its field
            // name followed by its quoted content.
            if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text)) shownTexts.Add(text.name + " \"" + text.text + "\"");
        }
        view.Append("texts: ").Append(string.Join(", ", shownTexts)).Append('\n');
        List<string> footer = new List<string>();
        // Footer buttons that can be pressed now, in a fixed order, so a locked or hidden footer
        // button drops out of this line.
        foreach (string name in new[] { "food", "sleep", "hygiene", "activity", "inventory", "info", "name" })
        {
            if (IsPressable(name)) footer.Add(name);
        }
        // The banner reads as hidden until AdsManager has created one.
        view.Append("footer: ").Append(string.Join(" ", footer)).Append(" | banner ").Append(BannerView.current != null && BannerView.current.isShown ? "shown" : "hidden").Append('\n');
        // The toggle states print only while the settings panel is open, and the world animation
        // only while the population panel is open.
        if (language.settingsPanel.activeInHierarchy) view.Append("sounds ").Append(language.soundsToggle.isOn ? "on" : "off").Append(" | notifications ").Append(language.notificationToggle.isOn ? "on" : "off").Append('\n');
        if (language.populationPanel.activeInHierarchy) view.Append("world animation ").Append(language.petAndWorld.petAndWorldAnimation.playing).Append('\n');
        view.Append("reminders:");
        foreach (Notification reminder in AndroidNotifications.scheduled.Values)
        {
            // Reminders print in id order because the schedule is a SortedDictionary. The delay is
            // rounded down to whole seconds, so 90500 ms prints as 90 s.
            view.AppendFormat(" [{0} in {1} s: {2} / {3}]", reminder.id, reminder.delayMilliseconds / 1000, reminder.title, reminder.text);
        }
        return view.Append('\n').ToString();
    }
}
