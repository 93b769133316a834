/*
 * Holds Inspector-assigned references to a set of UI panels, buttons, settings toggles, pet stat
 * text fields and the pet animation object, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ESUI : MonoBehaviour
{
    public GameObject startGamePanel, startRoguelikePanel, achievementsPanel, IAPPanel, helpPanel, populationPanel, staticsPanel, aboutPanel, settingsPanel, gameOverPanel, renameNamePanel, deepSleepPanel, waitForConnectionPanel, purchaseFailedPanel, thanksForPurchasePanel, loadingPanel, removeAdsButton, alreadyPurchasedButtonAds;
    public Toggle soundsToggle, notificationToggle;
    public Text specie, age, stage, weight, favoriteFood, popolutationText;
    public PetAndWorldAnimation petAndWorld;
}
