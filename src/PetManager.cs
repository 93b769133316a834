/*
 * Drives the virtual pet's lifecycle and the player's care actions, working on the shared pet
 * object held by GameData.instance. On a first run it applies default stats and keeps the pet
 * hidden until a timed birth sequence shows it; otherwise it restores the pet sprites, UI and
 * sleep tint at once. Each frame it checks the pet state to play the death, mood or refusal
 * animation. Every care action clears the screen and checks a stat precondition, then starts
 * either the matching coroutine on the required ActionCoroutines component or its negative-answer
 * coroutine; all but Sleep first wake a sleeping pet and then require the idle state.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (ActionCoroutines))]
[RequireComponent (typeof (IndicatorManager))]
public class PetManager : MonoBehaviour {

	public UIManager uiManager;
    public MainGameManager mainGameManager;

	[HideInInspector]
	public ActionCoroutines actionCoroutines;

	[HideInInspector]
	public Pet pet;

	[HideInInspector]
	public IndicatorManager indicatorManager;

	public GameObject bornSprite;
    public Animator petAnimations;
  
    public Animator foodController;
    public Animator petBorn;

    public bool isInitialize;

    public GameObject petSprite;
    public GameObject idle1;
    public GameObject idle2;
    public GameObject adolescentSprite;
    public GameObject adultSprite;

	/// <summary>
	/// Runs before Start, so the cached pet and any first-run defaults are ready when Start chooses
	/// between InitializeGame and hiding the pet.
	/// </summary>
	void Awake () {
		this.pet = GameData.instance.pet;

		this.indicatorManager = GetComponent <IndicatorManager>();
		this.actionCoroutines = GetComponent <ActionCoroutines>();

		if (GameData.instance.isFirstTime) {
            SetDefaultValues();
        }
	}

    void Start () {
        if (!GameData.instance.isFirstTime) {
            InitializeGame();
        }
        else {
            // On a first run the sprites stay hidden until Invoke or RestartGame runs the birth
            // sequence, which ends in InitializeGame.
            EnablePetByState(false);
        }
    }

    void Update () {
		UpdateLastState();
    }

    /// <summary>
    /// Called every frame; while the pet stays dead, GameOver runs again on each frame, and the
    /// early return skips the mood and refusal checks.
    /// </summary>
    void UpdateLastState () {
        if (pet.state == Pet.enState.dead) {
            GameOver();
            return;
        }
       
		if (pet.state == Pet.enState.idle) {
            PlayMood();
        }

        if (pet.state == Pet.enState.negativeAnswer) {
            petAnimations.Play("negative");
		}
    }

    public void InitializeGame () {
        // The persisted flag and mainGameManager.isInitialize are set before the death check, so
        // they are set even when the game goes straight to game over.
        PlayerPrefs.SetInt("isInitializeGame", 1);
        mainGameManager.isInitialize = true;
        
        // A dead pet skips all sprite and UI restoration and goes straight to game over.
        if (pet.state == Pet.enState.dead) {
            GameOver();
            return;
        }
        EnablePetByState(true);
        pet.CheckWeight();
        pet.CheckPopulation();
        uiManager.HomeScreen();
        uiManager.UpdateName();
        uiManager.KeepSleepButtonActive();
        PlayMood();

        // Runs after PlayMood, so a pet saved while sleeping ends on the grey tint and sleep
        // animation rather than its mood animation.
        if (pet.state == Pet.enState.sleeping) {
            this.SetPetBlackColor();
            this.petAnimations.Play("sleep");
		}

        if (pet.moodState == Pet.enMoodState.angry) {
            uiManager.ShowPopulationPanel();
            Debug.Log("show porpulation panel");
        }

        uiManager.UpdateName();
        uiManager.SetActualNameOnInput();
    }

    /// <summary>
    /// Birth sequence: hides the background, the game-over panel and the pet, shows bornSprite for
    /// animLenght seconds, then hands over to InitializeGame and pet.StartLiving.
    /// </summary>
    IEnumerator WaitForAnimationToPlay (float animLenght) {
		this.uiManager.blackBackground.SetActive(false);

        if (this.uiManager.language.gameOverPanel != null) {
            this.uiManager.language.gameOverPanel.SetActive(false);
        }


        EnablePetByState(false);
        this.bornSprite.SetActive(true);

        this.indicatorManager.HideAllObjectsOnScreen();

        yield return new WaitForSeconds(animLenght);
        this.bornSprite.SetActive(false);

        // Must be read before the flag is cleared on the next line, so notifications are set up
        // only once, on the first birth.
        if (GameData.instance.isFirstTime) {
            GameData.instance.NotificationsInit();
        }

        GameData.instance.isFirstTime = false;
        this.InitializeGame();

        pet.StartLiving();
    }

	/// <summary>
	/// Stages are cumulative: Baby toggles only the base sprite, Adolescence adds the adolescent
	/// sprite, and Adulthood also adds the adult sprite. Any other stage toggles nothing, and idle1
	/// and idle2 are not touched here.
	/// </summary>
	public void EnablePetByState (bool value) {
		switch (pet.stage) {
		case Pet.enStage.Baby:
			petSprite.SetActive(value);
			break;
		case Pet.enStage.Adolescence:
			petSprite.SetActive(value);
			adolescentSprite.SetActive(value);
			break;
		case Pet.enStage.Adulthood:
			petSprite.SetActive(value);
			adolescentSprite.SetActive(value);
			adultSprite.SetActive(value);
			break;
		default:
			break;
		}
	}

    /// <summary>
    /// Only a sleeping pet is changed: its tint is restored and it becomes idle, so the CanDoAction
    /// check that follows passes.
    /// </summary>
    void WakeUpIfSleeping () {
		if (pet.state == Pet.enState.sleeping) {
            this.SetPetDefaultColor();
			pet.state = Pet.enState.idle;
		}
    }

    /// <summary>
    /// Only the exact empty string is rejected, so a name made of spaces is still stored.
    /// </summary>
    public void SetName (string value) {
        if (value == string.Empty) {
            return;
        }

        pet.namePet = value;
    }

    /// <summary>
    /// Actions are allowed only in the idle state, so a pet busy with another action's coroutine or
    /// giving a negative answer refuses.
    /// </summary>
    private bool CanDoAction() {
		if (pet.state == Pet.enState.idle) {
			return true;
		} 
		return false;
	}

    /// <summary>
    /// Expects "name,hunger,energy,health,population", for example "fish,20,5,0,-100", which gives
    /// foodName "fish" and the four integers in that order. Fewer than five fields or a non-integer
    /// field throws before any coroutine starts.
    /// </summary>
    public void Feed (string foodNameValue) {

		this.WakeUpIfSleeping();
        uiManager.CleanScreen();

        if (!CanDoAction()) {
			return;
		}

        // Desmotando string
        string[] foodItems = foodNameValue.Split(',');

        string foodName = foodItems[0];
        int hungerBarValue = int.Parse(foodItems[1]);
        int energyBarValue = int.Parse(foodItems[2]);
        int healthBarValue = int.Parse(foodItems[3]);
        int populationValue = int.Parse(foodItems[4]);

        // The sum must stay strictly under 100: with hungerBar 85, a hunger value of 20 gives 105
        // and the pet refuses; a sick pet always refuses food.
        if (pet.hungerBar + hungerBarValue < 100 && pet.sick != 1)
        {
            StartCoroutine(actionCoroutines.EatingCoroutine(foodName, hungerBarValue, energyBarValue, healthBarValue, populationValue));

            this.petAnimations.Play("eat");
            
            // Only these three food names get a food animation; any other name still plays the eat
            // animation and runs the eating coroutine.
            switch (foodName) 
            {
                case "triton":
                    this.foodController.Play("food_chicken");
                    break;
                case "fish":
                    this.foodController.Play("food_fish");
                    break;
                case "witness":
                    this.foodController.Play("food_men");
                    break;
            }
            
        }
        else
        {
            StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("hungerBar"));
        }
    }

    /// <summary>
    /// Works as a toggle and does not require the idle state: a sleeping pet wakes up and returns
    /// to the home screen.
    /// </summary>
    public void Sleep () {
		uiManager.CleanScreen();

		if (pet.state == Pet.enState.sleeping) {
			this.WakeUpIfSleeping();
            uiManager.HomeScreen();
		}
        else
            if (pet.hungerBar != 0 && pet.sick != 1)
        {
			pet.state = Pet.enState.sleeping;
            this.SetPetBlackColor();
            this.petAnimations.Play("sleep");
        }
        else
        {
            uiManager.HomeScreen();
            StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("hungerBar"));
        }
    }

    public void Heal () {

		this.WakeUpIfSleeping();
        uiManager.CleanScreen();

        if (!CanDoAction()) {
            return;
        }

        // Healing applies only when the sick flag is exactly 1; a healthy pet gives the health-bar
        // refusal.
        if (pet.sick == 1)
        {
            StartCoroutine(actionCoroutines.HealingCoroutine());
            this.petAnimations.Play("heal");
        }
        else
        {
            StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("healthBar"));
        }
    }

    public void Clean () {

		this.WakeUpIfSleeping();
        uiManager.CleanScreen();

        if (!CanDoAction()) {
            return;
        }

        // Cleaning applies only when the poop flag is 1; otherwise the refusal passes an empty bar
        // name.
        if (pet.poopOnScreen == 1)
        {
            StartCoroutine(actionCoroutines.CleaningCoroutine());
            this.petAnimations.Play("clean");
        }
        else
        {
            StartCoroutine(actionCoroutines.NegativeAnswerCoroutine(string.Empty));
        }
    }

    public void Bath () {
		this.WakeUpIfSleeping();
        uiManager.CleanScreen();

        if (!CanDoAction()) {
            return;
        }

        // Bathing needs an energy bar above 5; at exactly 5 the pet refuses.
        if (pet.energyBar > 5)
        {
            StartCoroutine(actionCoroutines.BathingCoroutine());
            this.petAnimations.Play("bathBubbles");
		} 
		else {
			StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("energyBar"));
        }
    }

    public void Play () {

		this.WakeUpIfSleeping();
        uiManager.CleanScreen();

        if (!CanDoAction()) {
            return;
        }

        // Playing needs an energy bar above 30 and a pet that is not sick.
        if (pet.energyBar > 30 && pet.sick != 1)
        {
            StartCoroutine(actionCoroutines.PlayingCoroutine());
            this.StartPlayImagesCoroutine();
            this.petAnimations.Play("play");
		} 
		else {
			StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("energyBar"));
        }
    }

    public void StartPlayImagesCoroutine () {
		this.uiManager.activityContainer.SetActive(false);
        StartCoroutine(ChangePlayImagesCoroutine());
    }

    /// <summary>
    /// Highlights each play image in turn every 0.09 seconds by loading its "&lt;name&gt;Active"
    /// sprite. It stops only on the image named after actionCoroutines.RndPlayItem, and only during
    /// the fourth pass. With three images that is nine steps plus the steps up to the match. If no
    /// image name matches, the loop never stops. A sound plays at the start and at each new pass.
    /// </summary>
    private IEnumerator ChangePlayImagesCoroutine () {
        int i = 0;
        int cycle = 1;

        uiManager.source.PlayOneShot(uiManager.randomPlaySound);

        while (true) {
            DisableAllPlayImages();
            uiManager.playImages[i].sprite = Resources.Load <Sprite> (uiManager.playImages[i].name + "Active");
            yield return new WaitForSeconds(0.09f);

            // The check runs after the wait, so the winning image has already been shown once
            // before the loop ends with it highlighted.
            if (uiManager.playImages[i].name == actionCoroutines.RndPlayItem.ToString() && cycle == 4) {
                DisableAllPlayImages();
                uiManager.playImages[i].sprite = Resources.Load <Sprite> (uiManager.playImages[i].name + "Active");
                yield break;
            }

            i++;

            if (i == uiManager.playImages.Length) {
                i = 0;
                cycle++;
                uiManager.source.PlayOneShot(uiManager.randomPlaySound);
            }
        }
    }

    /// <summary>
    /// Each image gets back the sprite whose Resources name equals the image's object name, which
    /// undoes any "Active" highlight.
    /// </summary>
    private void DisableAllPlayImages () {
        for (int i = 0; i < uiManager.playImages.Length; i++) {
            uiManager.playImages[i].sprite = Resources.Load <Sprite> (uiManager.playImages[i].name);
        }
    }

    /// <summary>
    /// The none mood and any unlisted mood both fall back to the idle animation.
    /// </summary>
    public void PlayMood () {
        switch (pet.moodState) {
            case Pet.enMoodState.angry:
                petAnimations.Play("mood_angry");
			   break;
            case Pet.enMoodState.exited:
                petAnimations.Play("mood_exited");
				break;
            case Pet.enMoodState.happy:
                petAnimations.Play("mood_happy");
                break;
            case Pet.enMoodState.none:
                petAnimations.Play("idle");
                break;
            case Pet.enMoodState.sad:
                petAnimations.Play("mood_sad");
                break;
            default:
                petAnimations.Play("idle");
                break;
		}
    }

    /// <summary>
    /// Full white restores the normal look; petSprite itself is not tinted, only idle1, idle2 and
    /// the stage sprites.
    /// </summary>
    public void SetPetDefaultColor () {
		idle1.GetComponent <SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		idle2.GetComponent <SpriteRenderer>().color = new Color32(255, 255, 255, 255);
       
        adolescentSprite.GetComponent <SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        adultSprite.GetComponent <SpriteRenderer>().color = new Color32(255, 255, 255, 255);
	}

    /// <summary>
    /// A uniform 159 grey on the same four sprites that SetPetDefaultColor restores marks the
    /// sleeping pet.
    /// </summary>
    public void SetPetBlackColor () {
		idle1.GetComponent <SpriteRenderer>().color = new Color32(159, 159, 159, 255);
		idle2.GetComponent <SpriteRenderer>().color = new Color32(159, 159, 159, 255);
      
        adolescentSprite.GetComponent <SpriteRenderer>().color = new Color32(159, 159, 159, 255);
        adultSprite.GetComponent <SpriteRenderer>().color = new Color32(159, 159, 159, 255);
    }

    /// <summary>
    /// Starts the four-second birth sequence without resetting pet data, unlike RestartGame.
    /// </summary>
    public void Invoke () {
        indicatorManager.HideAllObjectsOnScreen();
        StartCoroutine(WaitForAnimationToPlay(4f));
    }

	/// <summary>
	/// Wipes all saved preferences but keeps the ad-removal purchase flag. The flag is read before
	/// DeleteAll and written back when it was 1.
	/// </summary>
	public void RestartGame () {
        int hasPayedRemoveAds = PlayerPrefs.GetInt("hasPayedRemoveAds", 0);
        PlayerPrefs.DeleteAll();

        if (hasPayedRemoveAds == 1) {      
            PlayerPrefs.SetInt("hasPayedRemoveAds", 1);
		}
		this.SetDefaultValues();
        indicatorManager.HideAllObjectsOnScreen();
        StartCoroutine(WaitForAnimationToPlay(4f));
    }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so any index of foodsArray can be
    /// picked as the favourite food.
    /// </summary>
    public void SetDefaultValues () {
		pet.favoriteFood = pet.foodsArray[UnityEngine.Random.Range(0, pet.foodsArray.Length)];
        pet.population = 30000;
        pet.hungerBar = 60;
        pet.energyBar = 60;
        pet.healthBar = 80;
        pet.poopOnScreen = 0;
        pet.stinkOnScreen = 0;
        pet.stage = Pet.enStage.Baby;
        pet.specie = Pet.enSpecie.Cthulhu;
        pet.state = Pet.enState.idle;
        pet.age = 0;
        pet.weight = 45.0f;
        pet.namePet = "Cthulhu";
        pet.sick = 0;
        pet.weightAlert = 0;
        pet.populationAlert = 0;
    }

    /// <summary>
    /// Plays the death animation, shows the game-over panel and resets the pet's time counters;
    /// UpdateLastState calls it while the pet is dead.
    /// </summary>
    public void GameOver () {
        petAnimations.Play("die");
        uiManager.ShowGameOverPanel();
        pet.ResetAllTimeCounter();
    }
}
