using UnityEngine;
using System.Collections;

/*
 * The pet's timed actions, started by PetManager. Each one sets the pet's state before its first
 * yield (so PetManager keeps its animation and UIManager locks the footer), shows its changes,
 * waits the pet's action time and returns the pet to idle unless it died meanwhile.
 */
public class ActionCoroutines : MonoBehaviour {

	public enum enPlayItem
	{
		cardio,
		meditation,
		muscle,
		virus,
		game
	}

	[HideInInspector]
	public enPlayItem RndPlayItem;

	private PetManager _petManager;
	private IndicatorManager _indicatorManager;
	private UIManager _uiManager;
	private Pet _pet;

	void Awake () {
		_petManager = GetComponent<PetManager>();
		_indicatorManager = GetComponent<IndicatorManager>();
		_uiManager = _petManager.uiManager;
		_pet = GameData.instance.pet;
	}

	public IEnumerator EatingCoroutine (string foodName, int hungerValue, int energyValue, int healthValue, int populationValue) {
		_pet.state = Pet.enState.eating;
		_indicatorManager.foodContainer.SetActive(true);

		_pet.AddHunger(hungerValue);
		_pet.AddEnergy(energyValue);
		_pet.AddHealth(healthValue);
		_pet.AddPopulation(populationValue);
		_pet.AddWeight(1);
		_uiManager.ActiveHungerText(hungerValue);
		_uiManager.ActiveEnergyText(energyValue);
		_uiManager.ActiveHealthText(healthValue);
		_uiManager.ActiveWitnessText(populationValue);
		_uiManager.ActiveWeightText(1);

		yield return new WaitForSeconds(_pet.actionTimeSec);

		_indicatorManager.foodContainer.SetActive(false);
		EndAction();
	}

	public IEnumerator HealingCoroutine () {
		_pet.state = Pet.enState.healing;
		_indicatorManager.healContainer.SetActive(true);

		// Health must leave 0, or HealthLogic makes the pet sick again at once.
		_pet.sick = 0;
		_pet.AddHealth(30);
		_uiManager.ActiveHealthText(30);

		yield return new WaitForSeconds(_pet.actionTimeSec);

		_indicatorManager.healContainer.SetActive(false);
		EndAction();
	}

	public IEnumerator CleaningCoroutine () {
		_pet.state = Pet.enState.cleaning;
		_indicatorManager.cleanContainer.SetActive(true);

		_pet.poopOnScreen = 0;

		yield return new WaitForSeconds(_pet.actionTimeSec);

		_indicatorManager.cleanContainer.SetActive(false);
		EndAction();
	}

	public IEnumerator BathingCoroutine () {
		_pet.state = Pet.enState.bathing;
		_indicatorManager.bathContainer.SetActive(true);

		_pet.stinkOnScreen = 0;
		_pet.AddEnergy(-5);
		_uiManager.ActiveEnergyText(-5);

		yield return new WaitForSeconds(_pet.actionTimeSec);

		_indicatorManager.bathContainer.SetActive(false);
		EndAction();
	}

	public IEnumerator PlayingCoroutine () {
		_pet.state = Pet.enState.playing;

		// Drawn before the first yield: the roulette that PetManager starts next stops on it.
		RndPlayItem = (enPlayItem)UnityEngine.Random.Range(0, 5);

		// At most four rounds of the five images at 0.09 s each.
		yield return new WaitForSeconds(2f);

		_indicatorManager.PlayShowActivity(RndPlayItem);
		_pet.AddEnergy(-30);
		_pet.AddWeight(-1);
		_uiManager.ActiveEnergyText(-30);
		_uiManager.ActiveWeightText(-1);

		yield return new WaitForSeconds(_pet.actionTimeSec);

		_indicatorManager.PlayHideActivity();
		_uiManager.playBoxContainer.SetActive(false);
		EndAction();
	}

	// barName is "hungerBar", "energyBar", "healthBar", or string.Empty for no bar.
	public IEnumerator NegativeAnswerCoroutine (string barName) {
		_pet.state = Pet.enState.negativeAnswer;

		switch (barName) {
			case "hungerBar":
				_uiManager.hungerBarContainer.enabled = true;
				break;
			case "energyBar":
				_uiManager.energyBarContainer.enabled = true;
				break;
			case "healthBar":
				_uiManager.healthBarContainer.enabled = true;
				break;
		}

		yield return new WaitForSeconds(_pet.actionTimeSec);

		_uiManager.CleanBarsContainersImages();
		EndAction();
	}

	private void EndAction () {
		_uiManager.CleanTextIndicators();

		if (_pet.state != Pet.enState.dead) {
			_pet.state = Pet.enState.idle;
		}
	}
}
