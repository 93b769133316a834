/*
 * Keeps the room's on-screen elements in step with the pet every frame: the poop and stink objects
 * follow the pet's flags, and once the game is initialized the sickness, weight and population
 * alert icons follow theirs, with a shared backing sprite shown while any icon is on. It rebuilds
 * the stage layout whenever the pet's stage changes, toggles the play activity objects, and at
 * start picks a sun, half sun or moon from the device clock.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndicatorManager : MonoBehaviour {

    [HideInInspector]
    public PetManager petManager;

    [HideInInspector]
    private Pet _pet;

    [HideInInspector]
    public MainGameManager mainGameManger;

    public GameObject foodContainer;

    public GameObject indicatorContainer;

    public GameObject actionContainer;

    public GameObject playContainer;
    
    public GameObject playPray;
    public GameObject playDestroyCity;
    public GameObject playSinkBoat;
    public GameObject playNightmare;
    public GameObject playVirus;

    public GameObject healContainer;

    public GameObject poopContainer;
    public GameObject stinkContainer;
    public GameObject cleanContainer;
    public GameObject bathContainer;

    public GameObject weightIndicator;
    public GameObject sicknessIndicator;
    public GameObject peopleIndicator;

    public GameObject babyContainer;
    public GameObject adolescentContainer;
    public GameObject adultContainer;

    public GameObject sun;
    public GameObject midSun;
    public GameObject moon;

    public int theTime;

    private SpriteRenderer indicatorSprite;

    /// <summary>
    /// Stage seen on the previous check; a mismatch with the pet's stage triggers ChangeStage once.
    /// </summary>
    private Pet.enStage _lastStageChecked;

	void Start () {

        // PetManager must be on this same object with its mainGameManager assigned before this
        // Start runs.
        petManager = GetComponent<PetManager>();
        mainGameManger = petManager.mainGameManager;
        _pet = mainGameManger.pet;

        indicatorSprite = indicatorContainer.GetComponent<SpriteRenderer>();

        ChangeIndicatorDayOrNight();

        ChangeStage();

        _lastStageChecked = _pet.stage;
	}
	
	void Update ()
    {
        LogicScreenElements();

        if(_lastStageChecked != _pet.stage)
        {
            ChangeStage();
            _lastStageChecked = _pet.stage;
        }

    }

    public void LogicScreenElements()
    {

        // Objects are toggled only when their state differs from the pet's flag; values other than
        // 0 or 1 leave them unchanged.
        if(_pet.poopOnScreen == 1 && !poopContainer.activeSelf)
        {
            poopContainer.SetActive(true);
        }
        else if(_pet.poopOnScreen == 0 && poopContainer.activeSelf)
        {
            poopContainer.SetActive(false);
        }

        if (_pet.stinkOnScreen == 1 && !stinkContainer.activeSelf)
        {
            stinkContainer.SetActive(true);
        }
        else if (_pet.stinkOnScreen == 0 && stinkContainer.activeSelf)
        {
            stinkContainer.SetActive(false);
        }

        TopIndicators();
    }

    public void TopIndicators()
    {

        // Until the game is initialized the alert icons are left as they are.
        if (!mainGameManger.isInitialize)
        {
            return;
        }

        if (_pet.sick == 1 && !sicknessIndicator.activeSelf)
        {
            sicknessIndicator.SetActive(true);
        }
        else if (_pet.sick == 0 && sicknessIndicator.activeSelf)
        {
            sicknessIndicator.SetActive(false);
        }

        if (_pet.weightAlert == 1 && !weightIndicator.activeSelf)
        {
            weightIndicator.SetActive(true);
        }
        else if(_pet.weightAlert == 0 && weightIndicator.activeSelf)
        {
            weightIndicator.SetActive(false);
        }

        if(_pet.populationAlert == 1 && !peopleIndicator.activeSelf)
        {
            peopleIndicator.SetActive(true);
        }
        else if (_pet.populationAlert == 0 && peopleIndicator.activeSelf)
        {
            peopleIndicator.SetActive(false);
        }

        // The backing sprite is shown while at least one of the three icons is active and hidden
        // when none is.
        if (sicknessIndicator.activeSelf || peopleIndicator.activeSelf || weightIndicator.activeSelf)
        {
            if (!indicatorSprite.enabled)
            {
                indicatorSprite.enabled = true;
            }
        }else if(!sicknessIndicator.activeSelf && !peopleIndicator.activeSelf && !weightIndicator.activeSelf)
        {
            if (indicatorSprite.enabled)
            {
                indicatorSprite.enabled = false;
            }
        }

    }

    /// <summary>
    /// Turns off the floor objects, footer buttons and alert icons; Update keeps running, so on the
    /// next frame poop, stink and, once initialized, alert icons come back wherever the pet's flags
    /// are still set.
    /// </summary>
    public void HideAllObjectsOnScreen()
    {
        poopContainer.SetActive(false);
        stinkContainer.SetActive(false);
        petManager.uiManager.footerButtons.SetActive(false);
        petManager.uiManager.CleanScreen();

        indicatorSprite.enabled = false;
        sicknessIndicator.SetActive(false);
        peopleIndicator.SetActive(false);
        weightIndicator.SetActive(false);
    }

    /// <summary>
    /// Opens the play container and turns on the object for the chosen item without turning the
    /// others off; PlayHideActivity clears all five plus the container.
    /// </summary>
    public void PlayShowActivity (ActionCoroutines.enPlayItem item)
    {
        playContainer.SetActive(true);
        switch (item)
        {
            case ActionCoroutines.enPlayItem.cardio:
                playDestroyCity.SetActive(true);
                break;
            case ActionCoroutines.enPlayItem.meditation:
                playPray.SetActive(true);
                break;
            case ActionCoroutines.enPlayItem.muscle:
                playSinkBoat.SetActive(true);
                break;
            case ActionCoroutines.enPlayItem.virus:
                playVirus.SetActive(true);
                break;
            case ActionCoroutines.enPlayItem.game:
                playNightmare.SetActive(true);
                break;
        }
    }

    public void PlayHideActivity()
    {
        playDestroyCity.SetActive(false);
        playPray.SetActive(false);
        playSinkBoat.SetActive(false);
        playVirus.SetActive(false);
        playNightmare.SetActive(false);
        playContainer.SetActive(false);

    }

    /// <summary>
    /// A Baby shows the baby container alone at local (30, 7); from Adolescence on it moves to (30,
    /// 56) and the older containers are added cumulatively.
    /// </summary>
    public void ChangeStage()
    {
        switch (GameData.instance.pet.stage)
        {
            case Pet.enStage.Baby:
                babyContainer.transform.localPosition = new Vector3(30, 7);
                adolescentContainer.SetActive(false);
                adultContainer.SetActive(false);
                break;
            case Pet.enStage.Adolescence:
                babyContainer.transform.localPosition = new Vector3(30, 56);
                adolescentContainer.SetActive(true);
                adultContainer.SetActive(false);
                break;
            case Pet.enStage.Adulthood:
                babyContainer.transform.localPosition = new Vector3(30, 56);
                adolescentContainer.SetActive(true);
                adultContainer.SetActive(true);
                break;
        }
    }


    /// <summary>
    /// The device hour picks the sky: 0–5 and 19–23 moon, 6–7 and 18 half sun, 8–17 sun. Example:
    /// 18:30 gives hour 18, so midSun is shown.
    /// </summary>
    public void ChangeIndicatorDayOrNight()
    {
        // The "HH" format yields a two-digit 24-hour value from 00 to 23.
        theTime = int.Parse(System.DateTime.Now.ToString("HH"));
        if (theTime >= 0 && theTime < 6)
        {
            DisableDayOrNightObj();
            moon.SetActive(true);
        }
        else if (theTime >= 6 && theTime < 8)
        {
            DisableDayOrNightObj();
            midSun.SetActive(true);
        }
        else if (theTime >= 8 && theTime < 18)
        {
            DisableDayOrNightObj();
            sun.SetActive(true);
        }
        else if (theTime >= 18 && theTime < 19)
        {
            DisableDayOrNightObj();
            midSun.SetActive(true);
        }
        else if (theTime >= 19)
        {
            DisableDayOrNightObj();
            moon.SetActive(true);
        }
    }

    /// <summary>
    /// Called before each branch turns one on, so only one sky object stays active.
    /// </summary>
    public void DisableDayOrNightObj()
    {
        midSun.SetActive(false);
        sun.SetActive(false);
        moon.SetActive(false);
    }


}
