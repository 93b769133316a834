/*
 * Tests that check the pet's rules through the scene built by Play, with bars, timers and flags
 * set directly and then driven by one logic call, by Engine.Run, or by a quit, an Away and a
 * Restart. Each test starts from Play.FirstStart, which wipes the saved PlayerPrefs and the
 * scheduled reminders, so no test sees another's save. Reminders are read from
 * AndroidNotifications.scheduled after Engine.Pause(true). Language tests choose the phone culture
 * before the scene is built.
 */
using System.Linq;
using Area730.Notifications;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, through the scene's own pet and managers.
public class PetRuleTests
{
    /// <summary>
    /// Each Add call pushes its value past a bound, so the test expects the bars to clamp to 0 and
    /// 100 and weight and population to stop at 0.
    /// </summary>
    [Fact]
    public void BarsWeightAndPopulationStayInTheirBounds()
    {
        Pet pet = Play.Hatched().pet;
        pet.AddHealth(50);
        pet.AddEnergy(-100);
        pet.AddHunger(50);
        pet.AddWeight(-100);
        pet.AddPopulation(-40000);

        Assert.Equal(new[] { 100, 0, 100, 0 }, new[] { pet.healthBar, pet.energyBar, pet.hungerBar, pet.population });
        Assert.Equal(0, pet.weight);
        pet.AddHunger(-150);
        Assert.Equal(0, pet.hungerBar);
    }

    /// <summary>
    /// The three bars are set to bars+1, bars and bars-1, so their mean is exactly the given value.
    /// For example, 34 gives 35, 34 and 33 with a mean of 34, which is expected to be sad, while 33
    /// is expected to be angry.
    /// </summary>
    [Theory]
    [InlineData(85, Pet.enMoodState.exited)]
    [InlineData(60, Pet.enMoodState.happy)]
    [InlineData(50, Pet.enMoodState.none)]
    [InlineData(34, Pet.enMoodState.sad)]
    [InlineData(33, Pet.enMoodState.angry)]
    public void MoodFollowsTheMeanOfTheBars(int bars, Pet.enMoodState mood)
    {
        Pet pet = Play.Hatched().pet;
        pet.healthBar = bars + 1;
        pet.energyBar = bars;
        pet.hungerBar = bars - 1;
        pet.MoodLogic();
        Assert.Equal(mood, pet.moodState);
    }

    [Theory]
    [InlineData(4, Pet.enStage.Baby)]
    [InlineData(5, Pet.enStage.Adolescence)]
    [InlineData(10, Pet.enStage.Adulthood)]
    public void TheStageFollowsTheAgeEveryTwelveHours(int age, Pet.enStage stage)
    {
        // Forty-three thousand one hundred ninety-nine plus the one second passed to AgeLogic
        // reaches 43200 seconds, which is twelve hours, so age rises by one. The new ages of 5, 6
        // and 11 are expected to give Baby, Adolescence and Adulthood.
        Pet pet = Play.Hatched().pet;
        pet.age = age;
        pet.ageTimeCounter = 43199;
        pet.AgeLogic(1);
        Assert.Equal(age + 1, pet.age);
        Assert.Equal(stage, pet.stage);
    }

    [Fact]
    public void PoopAndStinkComeOnlyOnACleanScreen()
    {
        // The counters sit ten seconds short of 7200 and 14400, two and four hours, so one
        // ten-second step brings one poop and one stink. The test also expects energy to read 55
        // at that point.
        Pet pet = Play.Hatched().pet;
        pet.poopOnScreenTimeCounter = 7190;
        pet.stinkOnScreenTimeCounter = 14390;
        pet.PoopLogic(10);
        pet.StinkLogic(10);
        Assert.Equal(1, pet.poopOnScreen);
        Assert.Equal(1, pet.stinkOnScreen);
        Assert.Equal(55, pet.energyBar);

        // Poop is already on screen, so a full period brings no second poop, and the counter is
        // expected to read 0 after it.
        pet.PoopLogic(7200);
        Assert.Equal(0, pet.poopOnScreenTimeCounter);
    }

    [Theory]
    [InlineData(50, 0, 66)]
    [InlineData(0, 0, 49)]
    [InlineData(50, 1, 48)]
    public void SleepGivesEnergyUnlessHungryOrSick(int hunger, int sick, int energy)
    {
        // The energy counter at 159 plus one second completes a period. From 50, a fed and well
        // pet is expected to reach 66, a hungry one to drop to 49, and a sick one to drop to 48.
        Pet pet = Play.Hatched().pet;
        pet.state = Pet.enState.sleeping;
        pet.hungerBar = hunger;
        pet.sick = sick;
        pet.energyBar = 50;
        pet.energyTimeCounter = 159;
        pet.EnergyLogic(1);
        Assert.Equal(energy, pet.energyBar);
    }

    [Fact]
    public void HealthFallsPerPoopStinkAndSicknessAndAtZeroThePetIsSick()
    {
        // With poop, stink and health at 2, one period is expected to floor health at 0 and set
        // sick.
        Pet pet = Play.Hatched().pet;
        pet.poopOnScreen = pet.stinkOnScreen = 1;
        pet.healthBar = 2;
        pet.healthTimeCounter = 159;
        pet.HealthLogic(1);
        Assert.Equal(0, pet.healthBar);
        Assert.Equal(1, pet.sick);

        // Poop, stink and sickness now cost one point each, so 50 is expected to become 47.
        pet.healthBar = 50;
        pet.healthTimeCounter = 159;
        pet.HealthLogic(1);
        Assert.Equal(47, pet.healthBar);

        // A sleeping pet is expected to lose no health in the period.
        pet.state = Pet.enState.sleeping;
        pet.healthTimeCounter = 159;
        pet.HealthLogic(1);
        Assert.Equal(47, pet.healthBar);
    }

    [Fact]
    public void AnAngryPetEatsOneAPeriodLiveAndAwayAndDiesAtZero()
    {
        // Bars of 10 give a mean of 10, so the pet is angry, and that state is saved at quit.
        MainScene scene = Play.Hatched();
        scene.pet.healthBar = scene.pet.energyBar = scene.pet.hungerBar = 10;
        Application.Quit();
        Play.Away(1);

        // The hour away is replayed at restart, and 361 people are expected to be eaten from the
        // starting 30000.
        MainScene again = Play.Restart();
        Assert.Equal(30000 - 361, again.pet.population);

        // The counter at 9 plus one second of play reaches the next bite, which eats the last
        // person, so the pet is expected to die.
        again.pet.population = 1;
        again.pet.eatPopulationTimeCounter = 9;
        Engine.Run(1);
        Assert.Equal(Pet.enState.dead, again.pet.state);
    }

    [Fact]
    public void WeightAndPopulationAlertsShowTheirIconsAfterARestartToo()
    {
        // Population is left at 50 out of 30000 and weight is raised by 200. Both alert icons and
        // the container sprite are expected after a short run, and the icons again after a
        // restart.
        MainScene scene = Play.Hatched();
        scene.pet.AddWeight(200);
        scene.pet.AddPopulation(-29950);
        Engine.Run(0.2f);
        Assert.True(scene.indicatorManager.weightIndicator.activeSelf);
        Assert.True(scene.indicatorManager.peopleIndicator.activeSelf);
        Assert.True(scene.indicatorManager.indicatorContainer.GetComponent<SpriteRenderer>().enabled);

        Application.Quit();
        MainScene again = Play.Restart();
        Engine.Run(0.2f);
        Assert.True(again.indicatorManager.weightIndicator.activeSelf);
        Assert.True(again.indicatorManager.peopleIndicator.activeSelf);
    }
}

/// <summary>
/// Checks what survives a quit and restart, and how much time away is replayed.
/// </summary>
public class SaveRuleTests
{
    [Fact]
    public void QuitAndStartKeepEveryValueOfThePet()
    {
        // Each value is set to something no fresh start gives, so a restored value can only come
        // from the save. Pressing sleep checks that the state is kept as well.
        MainScene scene = Play.Hatched();
        Pet pet = scene.pet;
        pet.hungerBar = 41;
        pet.energyBar = 52;
        pet.healthBar = 63;
        pet.poopOnScreen = pet.stinkOnScreen = 1;
        pet.stage = Pet.enStage.Adulthood;
        pet.age = 12;
        pet.weight = 77.5f;
        pet.population = 12345;
        pet.favoriteFood = "witness";
        scene.Press("sleep");
        Application.Quit();

        Pet again = Play.Restart().pet;
        Assert.Equal(new[] { 41, 52, 63, 1, 1, 12, 12345 }, new[] { again.hungerBar, again.energyBar, again.healthBar, again.poopOnScreen, again.stinkOnScreen, again.age, again.population });
        Assert.Equal(77.5f, again.weight);
        Assert.Equal("witness", again.favoriteFood);
        Assert.Equal(Pet.enStage.Adulthood, again.stage);
        Assert.Equal(Pet.enState.sleeping, again.state);
    }

    [Fact]
    public void AtMostTwelveHoursAwayAreReplayed()
    {
        // Twenty-four hours away are expected to age the pet only once, matching one twelve-hour
        // replay of 43200 seconds, and not to kill it.
        Play.Hatched();
        Application.Quit();
        Play.Away(24);

        Pet pet = Play.Restart().pet;
        Assert.Equal(1, pet.age);
        Assert.NotEqual(Pet.enState.dead, pet.state);
    }

    [Fact]
    public void SeventyTwoHoursAwayKillThePetForGood()
    {
        Play.Hatched();
        Application.Quit();
        Play.Away(72);

        // After 72 hours the pet is expected to be dead with the game-over panel shown, and a
        // pause and resume are expected not to revive it.
        MainScene scene = Play.Restart();
        Engine.Run(0.2f);
        Assert.Equal(Pet.enState.dead, scene.pet.state);
        Assert.True(scene.language.gameOverPanel.activeSelf);

        Engine.Pause(true);
        Engine.Pause(false);
        Engine.Run(0.2f);
        Assert.Equal(Pet.enState.dead, scene.pet.state);
        Assert.True(scene.language.gameOverPanel.activeSelf);
    }
}

/// <summary>
/// Reminders are scheduled when the game pauses, and their wording and delay depend on the pet's
/// condition.
/// </summary>
public class ReminderRuleTests
{
    [Fact]
    public void AHungryPetIsRemindedToEat()
    {
        // Only hunger is low, so the first reminder is expected to be the hunger one. Its delay is
        // checked in seconds, at 3000 to 3200, which is about fifty minutes.
        MainScene scene = Play.Hatched();
        scene.pet.healthBar = scene.pet.energyBar = 100;
        scene.pet.hungerBar = 30;
        Engine.Pause(true);

        Notification reminder = AndroidNotifications.scheduled.Values.First();
        Assert.Equal("I'm hungry!", reminder.title);
        Assert.Equal("Feed me, please", reminder.text);
        Assert.InRange(reminder.delayMilliseconds / 1000, 3000, 3200);
    }

    [Fact]
    public void AnAngryPetGetsNoReminders()
    {
        // An angry pet, after a second of play, is expected to leave the schedule empty at pause.
        MainScene scene = Play.Hatched();
        scene.pet.healthBar = scene.pet.energyBar = scene.pet.hungerBar = 10;
        Engine.Run(1);
        Engine.Pause(true);
        Assert.Empty(AndroidNotifications.scheduled);
    }

    [Fact]
    public void RemindersPlannedAtAPauseAreCancelledOnResume()
    {
        Play.Hatched();
        Engine.Pause(true);
        Assert.NotEmpty(AndroidNotifications.scheduled);

        Engine.Pause(false);
        Assert.Empty(AndroidNotifications.scheduled);
    }
}

public class LanguageRuleTests
{
    [Fact]
    public void AFrenchPhoneGetsFrenchStatisticsAndReminders()
    {
        // With a French culture, the statistics panel and the reminders are expected in French,
        // including the double space after ÉTAT and PLAT FAV.
        MainScene scene = Play.Hatched("fr-FR");
        scene.pet.favoriteFood = "fish";
        scene.Press("info");
        Assert.Equal("ESPÈCE: CTHULHU", scene.language.specie.text);
        Assert.Equal("ÂGE: 0 SIÈCLES", scene.language.age.text);
        Assert.Equal("ÉTAT:  BÉBÉ", scene.language.stage.text);
        Assert.Equal("PLAT FAV:  POISSON", scene.language.favoriteFood.text);

        // Low health with poop on screen, while the other bars are full, is expected to choose the
        // sickness reminder.
        scene.pet.healthBar = 2;
        scene.pet.poopOnScreen = 1;
        scene.pet.hungerBar = scene.pet.energyBar = 100;
        Engine.Pause(true);
        Notification reminder = AndroidNotifications.scheduled.Values.First();
        Assert.Equal("Je suis malade et je me sens mal", reminder.title);
        Assert.Equal("J'ai besoin de toi", reminder.text);
    }

    [Fact]
    public void AnyOtherLanguageGetsEnglish()
    {
        // German has no texts of its own, so the English strings are expected.
        MainScene scene = Play.Hatched("de-DE");
        scene.Press("info");
        Assert.Equal("AGE: 0 CENTURIES", scene.language.age.text);
        Assert.Equal("STATE: BABY", scene.language.stage.text);
    }
}

public class RefusalTests
{
    [Theory]
    [InlineData("full", "food", "triton", "hungerBarContainer")]
    [InlineData("sick", "food", "fish", "hungerBarContainer")]
    [InlineData("hungry", null, "sleep", "hungerBarContainer")]
    [InlineData("tired", "activity", "play", "energyBarContainer")]
    [InlineData("sick", "activity", "play", "energyBarContainer")]
    [InlineData("tired", "hygiene", "bath", "energyBarContainer")]
    [InlineData("healthy", "hygiene", "heal", "healthBarContainer")]
    [InlineData("healthy", "hygiene", "clean", null)]
    public void RefusedActionsFlashTheirBarAndChangeNothing(string condition, string container, string action, string bar)
    {
        // The condition is applied before the snapshot, so the check at the end compares against
        // the state that caused the refusal.
        MainScene scene = Play.Hatched();
        Pet pet = scene.pet;
        if (condition == "full") pet.hungerBar = 95;
        if (condition == "sick") pet.sick = 1;
        if (condition == "hungry") pet.hungerBar = 0;
        if (condition == "tired") pet.energyBar = 5;
        int[] before = { pet.hungerBar, pet.energyBar, pet.healthBar };

        // Food, activity and hygiene actions are inside a container that has to be opened first,
        // while sleep is pressed directly.
        if (container != null) scene.Press(container);
        scene.Press(action);
        Assert.Equal(Pet.enState.negativeAnswer, pet.state);
        Assert.Equal("negative", scene.petManager.petAnimations.playing);
        // Only the frame whose name matches the bar is expected to be enabled. For clean, the bar
        // is null, so no frame flashes.
        foreach (var frame in new[] { scene.ui.hungerBarContainer, scene.ui.energyBarContainer, scene.ui.healthBarContainer })
        {
            Assert.Equal(frame.name == bar, frame.enabled);
        }
        // Three seconds are expected to end the negative answer, which returns the pet to idle,
        // turns off all frames and leaves the bars as they were.
        Engine.Run(3);

        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.False(scene.ui.hungerBarContainer.enabled || scene.ui.energyBarContainer.enabled || scene.ui.healthBarContainer.enabled);
        Assert.Equal(before, new[] { pet.hungerBar, pet.energyBar, pet.healthBar });
    }
}
