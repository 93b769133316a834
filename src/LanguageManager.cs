/*
 * Selects the UI set and message text for the device's system language and exposes them through
 * public fields. SelectLanguage fetches three sibling language components and copies the chosen
 * one's panels, buttons, Text components and toggles into the matching fields here. It fills label
 * and value strings from the pet held by GameData, then copies one row of the messages table into
 * the static message strings. Awake runs it once at load, and any later call overwrites every
 * field it assigns. Any language other than English, Spanish or French gets the English set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour {

    /// <summary>
    /// Sibling components on this same GameObject, one per language; all three are fetched on every
    /// call even though only one is copied from.
    /// </summary>
    private ENUI _english;
    private ESUI _spanish;
    private FRUI _french;

    /// <summary>
    /// Hidden from the Inspector because SelectLanguage overwrites the fields it assigns at runtime
    /// from the chosen language component, so editor values for those would not survive Awake;
    /// confirmButton, deepSleepButton and renameButton are not among the fields it assigns.
    /// </summary>
    [HideInInspector]
    public GameObject startGamePanel;
    [HideInInspector]
    public GameObject startRoguelikePanel;
    [HideInInspector]
    public GameObject achievementsPanel;
    [HideInInspector]
    public GameObject IAPPanel;
    [HideInInspector]
    public GameObject helpPanel;
    [HideInInspector]
    public GameObject populationPanel;
    [HideInInspector]
    public GameObject staticsPanel;
    [HideInInspector]
    public GameObject aboutPanel;
    [HideInInspector]
    public GameObject settingsPanel;
    [HideInInspector]
    public GameObject gameOverPanel;
    [HideInInspector]
    public GameObject renameNamePanel;
    [HideInInspector]
    public GameObject deepSleepPanel;
    [HideInInspector]
    public GameObject waitForConnectionPanel;
    [HideInInspector]
    public GameObject purchaseFailedPanel;
    [HideInInspector]
    public GameObject thanksForPurchasePanel;
    [HideInInspector]
    public GameObject loadingPanel;
    [HideInInspector]
    public GameObject confirmButton;
    [HideInInspector]
    public GameObject removeAdsButton;
    [HideInInspector]
    public GameObject deepSleepButton;
    [HideInInspector]
    public GameObject renameButton;
    [HideInInspector]
    public GameObject alreadyPurchasedButtonAds;

    /// <summary>
    /// Only references are stored here, taken from the chosen language component; SelectLanguage
    /// does not change their text.
    /// </summary>
    [HideInInspector]
    public Text specie;
    [HideInInspector]
    public Text age;
    [HideInInspector]
    public Text stage;
    [HideInInspector]
    public Text weight;
    [HideInInspector]
    public Text favoriteFood;
    [HideInInspector]
    public Text popolutationText;

    [HideInInspector]
    public PetAndWorldAnimation petAndWorld;
    [HideInInspector]
    public Toggle soundsToggle;
    [HideInInspector]
    public Toggle notificationToggle;

    /// <summary>
    /// Filled by SelectLanguage: the label prefixes end with a colon and a space, stringAges begins
    /// with a space, and the two Selected values are derived from the current pet.
    /// </summary>
    [HideInInspector]
    public string stringSpecie;
    [HideInInspector]
    public string stringAge;
    [HideInInspector]
    public string stringStage;
    [HideInInspector]
    public string stringStageSelected;
    [HideInInspector]
    public string stringWeight;
    [HideInInspector]
    public string stringFavoriteFood;
    [HideInInspector]
    public string stringFavoriteFoodSelected;
    [HideInInspector]
    public string stringAges;

    /// <summary>
    /// Static, so other code can read the current message without a reference to this component;
    /// they are shared by every instance, the most recent SelectLanguage call decides them, and
    /// they stay null until the first call.
    /// </summary>
    public static string WAKE_ME_UP;
    public static string SLEEP_ALL_DAY;
    public static string SLEEP_TWO_DAYS;
    public static string NOT_DREAM_FOREVER;
    public static string BAD_MOOD;
    public static string EAT_PEOPLE;
    public static string HUNGRY;
    public static string FEED_HIM;
    public static string SICK;
    public static string FEELS_BAD;

    /// <summary>
    /// Rows are languages in langIndex order (0 English, 1 Spanish, 2 French) and columns are the
    /// ten messages in the order of the static fields above; being a rectangular array, every row
    /// must hold ten entries, so a new message needs a column in all three rows plus an assignment
    /// at the end of SelectLanguage.
    /// </summary>
    private string[,] messages = new string[,]
    {
        { "I need you to wake me up!", "I’ve been sleeping all day", "I’ve been sleeping for two days now", "Do not leave me dreaming forever", "I'm in bad mood!", "I'll eat witnesses", "I'm hungry!", "Feed me, please", "I'm sick and feel bad!", "I need you" },
        { "¡Necesito que me despiertes!", "He dormido todo el día", "He dormido dos días seguidos", "No me dejes dormido para siempre", "¡Estoy de mal humor!", "Empezaré a comer testigos", "Tengo hambre", "Dame de comer por favor", "Estoy enfermo y me siento mal", "Te necesito" },
        { "Réveille-moi", "J'ai dormi toute la journée", "J'ai dormi deux jours consécutifs", "Ne me laisse pas endormi pour toujours", "Je suis en colère!", "Je vais manger des témoins", "J'ai faim", "Donne-moi à manger, je t'en prie", "Je suis malade et je me sens mal", "J'ai besoin de toi" }
    };

    /// <summary>
    /// Row of messages used by the final assignments; 0, 1 or 2, with 0 for any language the switch
    /// does not list.
    /// </summary>
    private int langIndex;

	// Use this for initialization
	void Awake () {
        // Running in Awake fills every field SelectLanguage assigns when the object loads, before
        // Start runs on this object.
        SelectLanguage();
	}

	/// <summary>
	/// Reads GameData.instance.pet for the stage and favourite food, so the game data and its pet
	/// must already exist whenever this runs, including the first call from Awake.
	/// </summary>
	public void SelectLanguage() {
        // Fetched again on every call, so the references follow whatever components are on the
        // object at that moment.
        _english = GetComponent<ENUI>();
        _spanish = GetComponent<ESUI>();
        _french = GetComponent<FRUI>();

        // Ejecutamos el idioma del sistema desde el menú inicial.
        string systemLanguage = Application.systemLanguage.ToString();
        switch (systemLanguage)
        {
            case "English":
                // Row 0 of messages; the block after this sets the same fields as the default
                // block below.
                langIndex = 0;
                startGamePanel = _english.startGamePanel;
                startRoguelikePanel = _english.startRoguelikePanel;
                achievementsPanel = _english.achievementsPanel;
                IAPPanel = _english.IAPPanel;
                helpPanel = _english.helpPanel;
                populationPanel = _english.populationPanel;
                staticsPanel = _english.staticsPanel;
                aboutPanel = _english.aboutPanel;
                settingsPanel = _english.settingsPanel;
                gameOverPanel = _english.gameOverPanel;
                renameNamePanel = _english.renameNamePanel;
                deepSleepPanel = _english.deepSleepPanel;
                waitForConnectionPanel = _english.waitForConnectionPanel;
                purchaseFailedPanel = _english.purchaseFailedPanel;
                thanksForPurchasePanel = _english.thanksForPurchasePanel;
                loadingPanel = _english.loadingPanel;
                removeAdsButton = _english.removeAdsButton;
                alreadyPurchasedButtonAds = _english.alreadyPurchasedButtonAds;
                petAndWorld = _english.petAndWorld;
                soundsToggle = _english.soundsToggle;
                notificationToggle = _english.notificationToggle;
                specie = _english.specie;
                age = _english.age;
                stage = _english.stage;
                // The stage is the enum name unchanged, e.g. Pet.enStage.Adolescence gives
                // "Adolescence" with no leading space, whereas the Spanish and French cases
                // produce a translated word with a leading space.
                stringStageSelected = GameData.instance.pet.stage.ToString();
                weight = _english.weight;
                favoriteFood = _english.favoriteFood;
                popolutationText = _english.popolutationText;
                // The stored food string passes through untranslated, e.g. "fish" stays "fish" and
                // a null value stays null.
                stringFavoriteFoodSelected = GameData.instance.pet.favoriteFood;
                #region primera linea
                stringSpecie = "SPECIE: ";
                stringAge = "AGE: ";
                stringWeight = "WEIGHT: ";
                #endregion
                #region segunda linea
                stringStage = "STATE: ";
                stringFavoriteFood = "FAV FOOD: ";

                #endregion
                #region tercera linea
                // Unlike the label prefixes above, this suffix begins with a space rather than
                // ending with one.
                stringAges = " CENTURIES";

                #endregion
                break;
            case "Spanish":
                // Row 1 of messages; apart from the two value lookups and the label words, this
                // block mirrors the English one field for field.
                langIndex = 1;
                startGamePanel = _spanish.startGamePanel;
                startRoguelikePanel = _spanish.startRoguelikePanel;
                achievementsPanel = _spanish.achievementsPanel;
                IAPPanel = _spanish.IAPPanel;
                helpPanel = _spanish.helpPanel;
                populationPanel = _spanish.populationPanel;
                staticsPanel = _spanish.staticsPanel;
                aboutPanel = _spanish.aboutPanel;
                settingsPanel = _spanish.settingsPanel;
                gameOverPanel = _spanish.gameOverPanel;
                renameNamePanel = _spanish.renameNamePanel;
                deepSleepPanel = _spanish.deepSleepPanel;
                waitForConnectionPanel = _spanish.waitForConnectionPanel;
                purchaseFailedPanel = _spanish.purchaseFailedPanel;
                thanksForPurchasePanel = _spanish.thanksForPurchasePanel;
                loadingPanel = _spanish.loadingPanel;
                removeAdsButton = _spanish.removeAdsButton;
                alreadyPurchasedButtonAds = _spanish.alreadyPurchasedButtonAds;
                petAndWorld = _spanish.petAndWorld;
                soundsToggle = _spanish.soundsToggle;
                notificationToggle = _spanish.notificationToggle;
                specie = _spanish.specie;
                age = _spanish.age;
                stage = _spanish.stage;
                // Maps each known stage to a Spanish word with a leading space, e.g. Adulthood
                // gives " adulto"; any other enum value gives " none".
                switch (GameData.instance.pet.stage)
                {
                    case Pet.enStage.Baby:
                        stringStageSelected = " bebé";
                        break;
                    case Pet.enStage.Adolescence:
                        stringStageSelected = " adolescente";
                        break;
                    case Pet.enStage.Adulthood:
                        stringStageSelected = " adulto";
                        break;
                    default:
                        stringStageSelected = " none";
                        break;
                }
                weight = _spanish.weight;
                favoriteFood = _spanish.favoriteFood;
                popolutationText = _spanish.popolutationText;
                // Matches the stored food string exactly and case-sensitively, e.g. "fish" gives "
                // pez", while "Fish", an unknown food or null falls through to " none".
                switch (GameData.instance.pet.favoriteFood)
                {
                    case "triton":
                        stringFavoriteFoodSelected = " tritón";
                        break;
                    case "fish":
                        stringFavoriteFoodSelected = " pez";
                        break;
                    case "witness":
                        stringFavoriteFoodSelected = " testigo";
                        break;
                    default:
                        stringFavoriteFoodSelected = " none";
                        break;
                }
                #region primera linea
                stringSpecie = "ESPECIE: ";
                stringAge = "EDAD: ";
                stringWeight = "PESO: ";
                #endregion
                #region segunda linea
                stringStage = "ESTADO: ";
                stringFavoriteFood = "PLATO FAV: ";

                #endregion
                #region tercera linea
                stringAges = " SIGLOS";

                #endregion
                break;
            case "French":
                // Row 2 of messages; the same structure as the Spanish block with French words.
                langIndex = 2;
                startGamePanel = _french.startGamePanel;
                startRoguelikePanel = _french.startRoguelikePanel;
                achievementsPanel = _french.achievementsPanel;
                IAPPanel = _french.IAPPanel;
                helpPanel = _french.helpPanel;
                populationPanel = _french.populationPanel;
                staticsPanel = _french.staticsPanel;
                aboutPanel = _french.aboutPanel;
                settingsPanel = _french.settingsPanel;
                gameOverPanel = _french.gameOverPanel;
                renameNamePanel = _french.renameNamePanel;
                deepSleepPanel = _french.deepSleepPanel;
                waitForConnectionPanel = _french.waitForConnectionPanel;
                purchaseFailedPanel = _french.purchaseFailedPanel;
                thanksForPurchasePanel = _french.thanksForPurchasePanel;
                loadingPanel = _french.loadingPanel;
                removeAdsButton = _french.removeAdsButton;
                alreadyPurchasedButtonAds = _french.alreadyPurchasedButtonAds;
                petAndWorld = _french.petAndWorld;
                soundsToggle = _french.soundsToggle;
                notificationToggle = _french.notificationToggle;
                specie = _french.specie;
                age = _french.age;
                stage = _french.stage;
                // Same stage mapping as the Spanish case, e.g. Baby gives " bébé" and any unlisted
                // value gives " none".
                switch (GameData.instance.pet.stage)
                {
                    case Pet.enStage.Baby:
                        stringStageSelected = " bébé";
                        break;
                    case Pet.enStage.Adolescence:
                        stringStageSelected = " adolescent";
                        break;
                    case Pet.enStage.Adulthood:
                        stringStageSelected = " adulte";
                        break;
                    default:
                        stringStageSelected = " none";
                        break;
                }
                weight = _french.weight;
                favoriteFood = _french.favoriteFood;
                popolutationText = _french.popolutationText;
                // Same exact, case-sensitive food match as the Spanish case, e.g. "witness" gives
                // " témoin" and anything unmatched gives " none".
                switch (GameData.instance.pet.favoriteFood)
                {
                    case "triton":
                        stringFavoriteFoodSelected = " triton";
                        break;
                    case "fish":
                        stringFavoriteFoodSelected = " poisson";
                        break;
                    case "witness":
                        stringFavoriteFoodSelected = " témoin";
                        break;
                    default:
                        stringFavoriteFoodSelected = " none";
                        break;
                }
                #region primera linea
                stringSpecie = "ESPÈCE: ";
                stringAge = "ÂGE: ";
                stringWeight = "POIDS: ";
                #endregion
                #region segunda linea
                stringStage = "ÉTAT: ";
                stringFavoriteFood = "PLAT FAV: ";

                #endregion
                #region tercera linea
                stringAges = " SIÈCLES";

                #endregion


                break;
            // Any other system language, e.g. German or Unknown, takes the English values with
            // langIndex 0; this block repeats the English case, so a field added to one needs
            // adding to the other.
            default:
                langIndex = 0;
                startGamePanel = _english.startGamePanel;
                startRoguelikePanel = _english.startRoguelikePanel;
                achievementsPanel = _english.achievementsPanel;
                IAPPanel = _english.IAPPanel;
                helpPanel = _english.helpPanel;
                populationPanel = _english.populationPanel;
                staticsPanel = _english.staticsPanel;
                aboutPanel = _english.aboutPanel;
                settingsPanel = _english.settingsPanel;
                gameOverPanel = _english.gameOverPanel;
                renameNamePanel = _english.renameNamePanel;
                deepSleepPanel = _english.deepSleepPanel;
                waitForConnectionPanel = _english.waitForConnectionPanel;
                purchaseFailedPanel = _english.purchaseFailedPanel;
                thanksForPurchasePanel = _english.thanksForPurchasePanel;
                loadingPanel = _english.loadingPanel;
                removeAdsButton = _english.removeAdsButton;
                alreadyPurchasedButtonAds = _english.alreadyPurchasedButtonAds;
                petAndWorld = _english.petAndWorld;
                soundsToggle = _english.soundsToggle;
                notificationToggle = _english.notificationToggle;
                specie = _english.specie;
                age = _english.age;
                stage = _english.stage;
                stringStageSelected = GameData.instance.pet.stage.ToString();
                weight = _english.weight;
                favoriteFood = _english.favoriteFood;
                popolutationText = _english.popolutationText;
                stringFavoriteFoodSelected = GameData.instance.pet.favoriteFood;
                #region primera linea
                stringSpecie = "SPECIE: ";
                stringAge = "AGE: ";
                stringWeight = "WEIGHT: ";
                #endregion
                #region segunda linea
                stringStage = "STATE: ";
                stringFavoriteFood = "FAV FOOD: ";

                #endregion
                #region tercera linea
                stringAges = " CENTURIES";

                #endregion
                break;
        }

        // Must run after the switch because it reads langIndex; e.g. on a Spanish system langIndex
        // is 1, so HUNGRY becomes messages[1,6], "Tengo hambre", and WAKE_ME_UP becomes
        // messages[1,0].
        WAKE_ME_UP     =   messages[langIndex,0];
        SLEEP_ALL_DAY  =   messages[langIndex,1];
        SLEEP_TWO_DAYS =   messages[langIndex,2];
        NOT_DREAM_FOREVER=   messages[langIndex,3];
        BAD_MOOD =   messages[langIndex,4];
        EAT_PEOPLE =   messages[langIndex,5];
        HUNGRY=   messages[langIndex,6];
        FEED_HIM =   messages[langIndex,7];
        SICK =   messages[langIndex,8];
        // Column 9 is the last of the ten; a new static message would take column 10 and need an
        // entry in every row.
        FEELS_BAD = messages[langIndex,9];
        
        
    }
}
