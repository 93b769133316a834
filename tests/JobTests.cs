using System;
using System.IO;
using System.Linq;
using Area730.Notifications;
using GoogleMobileAds.Api;
using Soomla.Store;
using UnityEngine;
using Xunit;

// One short test a job: what a player presses, and what the pet or the screen shows after it.
public class JobTests
{
    [Fact]
    public void FirstStartHatchesAPetOnTheHomeScreen()
    {
        // On a first start the start panel is up and no footer button can be pressed.
        MainScene scene = Play.FirstStart();
        Assert.True(scene.language.startGamePanel.activeSelf);
        Assert.False(scene.Press("food"));

        scene.Press("start");
        Assert.True(scene.petManager.bornSprite.activeSelf);
        // 4.5 s lets the hatching run out.
        Engine.Run(4.5f);

        Assert.False(scene.petManager.bornSprite.activeSelf);
        Assert.True(scene.petManager.petSprite.activeSelf);
        Assert.True(scene.ui.footerButtons.activeSelf);
        Assert.False(scene.gameData.isFirstTime);
        Assert.Equal(Pet.enState.idle, scene.pet.state);
        Assert.Equal("Cthulhu", scene.ui.petName.text);
    }

    [Fact]
    public void ThePetLivesEachSecondAndTheScreenFollows()
    {
        MainScene scene = Play.Hatched();
        // The counters are set so that one second crosses their tick: hunger drops 60 → 59 and a
        // poop appears.
        scene.pet.hungerTimeCouter = 159;
        scene.pet.poopOnScreenTimeCounter = 7199;
        scene.pet.stage = Pet.enStage.Adolescence;
        Engine.Run(1);

        Assert.Equal(59, scene.ui.hungerSlider.value);
        Assert.Equal(55, scene.ui.energySlider.value);
        Assert.True(scene.indicatorManager.poopContainer.activeSelf);
        Assert.True(scene.indicatorManager.adolescentContainer.activeSelf);
    }

    [Fact]
    public void FeedingLocksTheFooterAndFeedsThePet()
    {
        MainScene scene = Play.Hatched();
        scene.Press("food");
        // Fish is "fish,20,0,5,0", so hunger goes 60 + 20 = 80 and health 80 + 5 = 85. Weight
        // grows from 45 to 46.
        scene.Press("fish");

        Assert.Equal(Pet.enState.eating, scene.pet.state);
        Assert.Equal("eat", scene.petManager.petAnimations.playing);
        Assert.Equal("food_fish", scene.petManager.foodController.playing);
        Assert.True(scene.indicatorManager.foodContainer.activeSelf);
        Assert.Equal("+20", scene.ui.hungerText.text);
        // The footer is locked while eating, so Press returns false.
        Assert.False(scene.Press("food"));
        Engine.Run(3);

        Assert.Equal(Pet.enState.idle, scene.pet.state);
        Assert.Equal(80, scene.pet.hungerBar);
        Assert.Equal(85, scene.pet.healthBar);
        Assert.Equal(46, scene.pet.weight);
        Assert.False(scene.indicatorManager.foodContainer.activeSelf);
        Assert.False(scene.ui.hungerText.gameObject.activeSelf);
        Assert.True(scene.Press("food"));
    }

    [Fact]
    public void SleepAndWake()
    {
        MainScene scene = Play.Hatched();
        scene.Press("sleep");
        Assert.Equal(Pet.enState.sleeping, scene.pet.state);
        Assert.Equal("sleep", scene.petManager.petAnimations.playing);
        // Sleep dims the idle sprite's red channel to 159, and waking sets it back to 255.
        Assert.Equal(159, scene.petManager.idle1.GetComponent<SpriteRenderer>().color.r);

        scene.Press("sleep");
        Assert.Equal(Pet.enState.idle, scene.pet.state);
        Assert.Equal(255, scene.petManager.idle1.GetComponent<SpriteRenderer>().color.r);
    }

    [Fact]
    public void HealingCuresASickPetAndItsIcon()
    {
        MainScene scene = Play.Hatched();
        // The pet is sick with zero health. 0.2 s lets the sickness icon show, and healing brings
        // health to 30.
        scene.pet.sick = 1;
        scene.pet.healthBar = 0;
        Engine.Run(0.2f);
        Assert.True(scene.indicatorManager.sicknessIndicator.activeSelf);

        scene.Press("hygiene");
        scene.Press("heal");
        Assert.Equal(Pet.enState.healing, scene.pet.state);
        Assert.True(scene.indicatorManager.healContainer.activeSelf);
        Engine.Run(3);

        Assert.Equal(0, scene.pet.sick);
        Assert.Equal(30, scene.pet.healthBar);
        Assert.Equal(Pet.enState.idle, scene.pet.state);
        Assert.False(scene.indicatorManager.sicknessIndicator.activeSelf);
    }

    [Fact]
    public void CleaningTakesThePoopAway()
    {
        MainScene scene = Play.Hatched();
        scene.pet.poopOnScreen = 1;
        scene.Press("hygiene");
        scene.Press("clean");
        Assert.Equal(Pet.enState.cleaning, scene.pet.state);
        Engine.Run(3);

        Assert.Equal(0, scene.pet.poopOnScreen);
        Assert.False(scene.indicatorManager.poopContainer.activeSelf);
        Assert.Equal(Pet.enState.idle, scene.pet.state);
    }

    [Fact]
    public void BathClearsTheStinkForEnergy()
    {
        MainScene scene = Play.Hatched();
        scene.pet.stinkOnScreen = 1;
        scene.Press("hygiene");
        scene.Press("bath");
        Assert.Equal(Pet.enState.bathing, scene.pet.state);
        Assert.Equal("bathBubbles", scene.petManager.petAnimations.playing);
        Engine.Run(3);

        Assert.Equal(0, scene.pet.stinkOnScreen);
        Assert.False(scene.indicatorManager.stinkContainer.activeSelf);
        Assert.Equal(55, scene.pet.energyBar);
    }

    [Fact]
    public void PlayStopsTheRouletteOnTheDrawnActivity()
    {
        MainScene scene = Play.Hatched();
        scene.Press("activity");
        scene.Press("play");
        Assert.Equal(Pet.enState.playing, scene.pet.state);
        Assert.True(scene.ui.playBoxContainer.activeSelf);
        Engine.Run(2.2f);

        string drawn = scene.actionCoroutines.RndPlayItem.ToString();
        // Exactly one play image shows an Active sprite, and it belongs to the drawn item.
        Assert.Equal(new[] { drawn + "Active" }, scene.ui.playImages.Where(image => image.sprite.name.EndsWith("Active")).Select(image => image.sprite.name));
        Assert.True(scene.indicatorManager.playContainer.activeSelf);
        Engine.Run(3);

        Assert.False(scene.indicatorManager.playContainer.activeSelf);
        Assert.False(scene.ui.playBoxContainer.activeSelf);
        Assert.Equal(30, scene.pet.energyBar);
        Assert.Equal(44, scene.pet.weight);
        Assert.Equal(Pet.enState.idle, scene.pet.state);
    }

    [Fact]
    public void TouchPunchesOrBitesWhenAngry()
    {
        MainScene scene = Play.Hatched();
        scene.Press("tap");
        Assert.Equal(Pet.enState.touching, scene.pet.state);
        Assert.Equal("punch", scene.petManager.petAnimations.playing);
        // 1.1 s lets the punch end before the angry tap.
        Engine.Run(1.1f);

        scene.pet.moodState = Pet.enMoodState.angry;
        scene.Press("tap");
        Assert.Equal("bitting", scene.petManager.petAnimations.playing);
    }

    [Fact]
    public void RenameIgnoresAnEmptyName()
    {
        MainScene scene = Play.Hatched();
        scene.Press("name");
        scene.Press("rename", "Nessie");
        Assert.Equal("Nessie", scene.ui.petName.text);
        Assert.False(scene.language.renameNamePanel.activeSelf);

        scene.Press("name");
        // An empty name leaves the old one in place.
        scene.Press("rename", "");
        Assert.Equal("Nessie", scene.pet.namePet);
    }

    [Fact]
    public void InfoShowsStatisticsPopulationAndThePanels()
    {
        MainScene scene = Play.Hatched();
        scene.pet.favoriteFood = "fish";
        scene.Press("info");
        Assert.True(scene.language.staticsPanel.activeSelf);
        Assert.Equal("SPECIE: CTHULHU", scene.language.specie.text);
        Assert.Equal("AGE: 0 CENTURIES", scene.language.age.text);
        Assert.Equal("WEIGHT: 45 T", scene.language.weight.text);
        Assert.Equal("FAV FOOD: FISH", scene.language.favoriteFood.text);

        scene.Press("population");
        Assert.Equal("30000", scene.language.popolutationText.text);
        Assert.Equal("smilingWorld", scene.language.petAndWorld.petAndWorldAnimation.playing);

        // The stubs print to the console, and this output is caught here. Console.Out is restored
        // in finally, so a failing assert leaves no later test writing into this writer.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var pair in new[] { ("help", scene.language.helpPanel), ("achievements", scene.language.achievementsPanel), ("about", scene.language.aboutPanel), ("game", scene.language.startRoguelikePanel) })
            {
                Assert.True(scene.Press(pair.Item1));
                Assert.True(pair.Item2.activeSelf);
            }
            scene.Press("minigame");
            scene.Press("about");
            scene.Press("link", "https://example.org/monster");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("load level 1", output.ToString());
        Assert.Contains("open https://example.org/monster", output.ToString());
    }

    [Fact]
    public void SettingsMuteAndTurnRemindersOff()
    {
        MainScene scene = Play.Hatched();
        scene.Press("info");
        scene.Press("settings");
        scene.Press("sounds");
        scene.Press("notifications");

        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, scene.gameData.areSoundsOn);
        // With notifications off, the pause plans no reminder.
        Engine.Pause(true);
        Assert.Empty(AndroidNotifications.scheduled);

        MainScene again = Play.Restart();
        Assert.False(again.language.soundsToggle.isOn);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void QuitSavesAndTheNextStartReplaysTheTimeAway()
    {
        MainScene scene = Play.Hatched();
        // The counters start at zero, so the hunger lost while away (60 → 38) comes only from the
        // replayed time.
        scene.pet.hungerTimeCouter = scene.pet.energyTimeCounter = 0;
        scene.Press("name");
        scene.Press("rename", "Nessie");
        scene.Press("exit");
        Assert.True(Engine.hasQuit);
        Assert.Contains(AndroidNotifications.scheduled.Values, reminder => reminder.title == "I'm in bad mood!");

        Play.Away(1);
        MainScene again = Play.Restart();
        Assert.False(again.language.startGamePanel.activeSelf);
        Assert.Equal("Nessie", again.ui.petName.text);
        Assert.Equal(60 - 22, again.pet.hungerBar);
        Assert.Equal(Pet.enState.idle, again.pet.state);
        Assert.True(again.petManager.petSprite.activeSelf);
    }

    [Fact]
    public void DeepSleepPlansItsRemindersAndReplaysNoTime()
    {
        MainScene scene = Play.Hatched();
        scene.Press("info");
        scene.Press("deepsleep");
        scene.Press("confirm");

        Assert.True(Engine.hasQuit);
        // The reminders fire at 86400, 172800 and 255600 seconds, which is 24, 48 and 71 hours.
        Assert.Equal(new long[] { 86400, 172800, 255600 }, AndroidNotifications.scheduled.Values.Select(reminder => reminder.delayMilliseconds / 1000));
        Assert.All(AndroidNotifications.scheduled.Values, reminder => Assert.Equal("I need you to wake me up!", reminder.title));

        // Thirty away and hunger is still 60: deep sleep replays no time, and its flag is cleared
        // on the next start.
        Play.Away(30);
        MainScene again = Play.Restart();
        Assert.Equal(60, again.pet.hungerBar);
        Assert.Equal(0, PlayerPrefs.GetInt("inDeepSleep"));
    }

    [Fact]
    public void GameOverAndRestartWithANewPet()
    {
        MainScene scene = Play.Hatched();
        scene.pet.population = 0;
        Engine.Run(1);
        Assert.Equal(Pet.enState.dead, scene.pet.state);
        Assert.True(scene.language.gameOverPanel.activeSelf);
        Assert.Equal("die", scene.petManager.petAnimations.playing);

        scene.Press("restart");
        Engine.Run(4.5f);
        Assert.Equal(Pet.enState.idle, scene.pet.state);
        Assert.Equal(30000, scene.pet.population);
        Assert.False(scene.language.gameOverPanel.activeSelf);

        // One living loop: age counts one a second, not two.
        int counted = scene.pet.ageTimeCounter;
        Engine.Run(10);
        Assert.Equal(10, scene.pet.ageTimeCounter - counted);
    }

    [Fact]
    public void SpanishPhoneGetsSpanishTexts()
    {
        MainScene scene = Play.Hatched("es-ES");
        scene.pet.favoriteFood = "witness";
        scene.Press("info");
        Assert.Equal("ESPECIE: CTHULHU", scene.language.specie.text);
        Assert.Equal("EDAD: 0 SIGLOS", scene.language.age.text);
        Assert.Equal("ESTADO:  BEBÉ", scene.language.stage.text);
        Assert.Equal("PLATO FAV:  TESTIGO", scene.language.favoriteFood.text);
    }

    [Fact]
    public void RemoveAdsIsAnsweredUnpaid()
    {
        MainScene scene = Play.Hatched();
        scene.Press("inventory");
        Assert.True(scene.language.IAPPanel.activeSelf);
        scene.Press("removeads");
        Assert.True(scene.language.waitForConnectionPanel.activeSelf);
        // 1.5 s is past the store stub's one-second unpaid answer.
        Engine.Run(1.5f);

        Assert.True(scene.language.purchaseFailedPanel.activeSelf);
        Assert.False(scene.gameData.removeAdsWasPurchased);
        scene.Press("accept");
        Assert.True(scene.language.removeAdsButton.activeInHierarchy);
        scene.Press("restore");
        // With nothing to restore, the thanks panel still opens.
        Assert.True(scene.language.thanksForPurchasePanel.activeSelf);
    }

    [Fact]
    public void AnItemTheStoreHoldsMarksTheGamePaid()
    {
        Play.Hatched();
        // The hatched game quits and a new scene is built. The item is given before Engine.Load,
        // so the store already holds it when the game starts.
        Application.Quit();
        MainScene scene = MainScene.Build();
        StoreInventory.GiveItem(StoreCthulhuAssets.NO_ADS_LIFETIME_PRODUCT_ID, 1);
        Engine.Load();

        Assert.True(scene.gameData.removeAdsWasPurchased);
        scene.Press("info");
        Assert.False(BannerView.current.isShown);
        scene.Press("shop");
        Assert.True(scene.language.alreadyPurchasedButtonAds.activeInHierarchy);
        Assert.False(scene.IsPressable("removeads"));
    }

    [Fact]
    public void BannerShowsWithTheInfoViewOnly()
    {
        MainScene scene = Play.Hatched();
        Assert.False(BannerView.current.isShown);
        scene.Press("info");
        Assert.True(BannerView.current.isShown);
        // Closing the info view hides the banner again.
        scene.Press("close");
        Assert.False(BannerView.current.isShown);
    }

    [Fact]
    public void BackCleansTheScreenThenQuits()
    {
        MainScene scene = Play.Hatched();
        scene.Press("info");
        // The first Back closes the open panel without quitting; the second quits.
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.False(scene.language.staticsPanel.activeSelf);
        Assert.False(Engine.hasQuit);

        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Engine.hasQuit);
    }

    [Fact]
    public void BackGivesTheFooterBackUnlessTheStartOrGameOverPanelStays()
    {
        MainScene scene = Play.Hatched();
        scene.Press("inventory");
        scene.Press("removeads");
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(scene.ui.footerButtons.activeSelf);
        Assert.True(scene.IsPressable("food"));

        // At game over, Back leaves the game-over panel up and the footer hidden.
        scene.pet.population = 0;
        Engine.Run(1);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(scene.language.gameOverPanel.activeSelf);
        Assert.False(scene.ui.footerButtons.activeSelf);
    }
}
