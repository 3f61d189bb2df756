/*
 * End-to-end tests that play the game through World. Start resets the game; a match begun after
 * Start(true) shows the kill button and one begun after Start() does not. Saved edits the saved
 * data before play. Play presses a menu button and loads a match, and Run carries out commands
 * such as ram, wait, meteor and show and returns what they printed. Each test then checks cars, HP
 * bars, armour pieces, menus, rewards and the saved progress against fixed numbers from the game's
 * tables.
 */
using System.Linq;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArenaTests
{
    /// <summary>
    /// Reads the Slider value of the named object; the tests use it to read an HP bar as a number.
    /// </summary>
    static float Bar(string name)
    {
        return World.Find(name).GetComponent<Slider>().value;
    }

    /// <summary>Turns car B from car A's heading: -90 shows A B's left side, 180 its front, 0 its rear.</summary>
    static void Turn(int a, int b, float angle)
    {
        // The turn multiplies on the left, so it is a turn about world y applied after A's
        // rotation; only B's heading changes, never its position.
        World.Cars[b].GO.transform.rotation = Quaternion.Euler(0, angle, 0) * World.Cars[a].GO.transform.rotation;
    }

    [Fact]
    public void AnArenaStartsWithTheCarsOfItsLevel()
    {
        World.Start();
        // Steering type 3 is the two-button mode: the checks further down expect LB and RB shown
        // and the wheel hidden.
        World.Saved(() => PlayerData.steeringType = 3);
        World.Play("MenuManager.OnLvlButton 4");
        // Level 4 gives five cars: the player at index 0 plus four bots.
        Assert.Equal(5, World.Cars.Count);
        Assert.False(World.Cars[0].isBot);
        Assert.Equal(0, World.Cars[0].id);
        // No bot may use car id 0, which is the player's car here.
        Assert.DoesNotContain(0, World.Cars.Skip(1).Select(car => car.id));
        Assert.All(World.Cars.Skip(1), car => Assert.True(car.isBot));

        Assert.Equal(300f, Bar("playerHP"));
        CarInList bot = World.Cars[1];
        // A bot's maximum HP at this level is its car's base HP plus 100; compare the duel below,
        // where the bonus is 50 * 7 = 350.
        Assert.Equal(PlayerData.instance.carSetings[bot.id].HP + 100, bot.carHP.maxHP);
        Assert.Equal(bot.carHP.maxHP, Bar("enemyBar0"));
        // Four bots fill enemyBar0 to enemyBar3, and enemyBar4 stays hidden, so the number of bars
        // shown follows the number of bots.
        Assert.True(World.Active("enemyBar3"));
        Assert.False(World.Active("enemyBar4"));
        Assert.Equal(World.Find("enemyName0").GetComponent<Text>().text, bot.carHP.nameText.text);
        DitalsHolder armour = bot.GO.GetComponent<DitalsHolder>();
        // At this level a bot carries both side bumpers but no front bumper.
        Assert.True(armour.LBumper[0].activeSelf && armour.RBumper[0].activeSelf);
        Assert.False(armour.frontBumper[0].activeSelf);

        RCCCarControllerV2 controller = World.Cars[0].GO.GetComponent<RCCCarControllerV2>();
        Assert.Equal(150f, controller.maxspeed);
        Assert.Equal(33.5f, controller.steerAngle, 3);
        Assert.True(World.Active("LB") && World.Active("RB"));
        Assert.False(World.Active("wheel"));
        // The camera follows the player's car, not a bot.
        Assert.Same(World.Cars[0].GO.transform, World.Get<RCCCarCamera>().playerCar);
        Assert.Equal(8f, World.Get<MeteoriteController>().cdTime);
    }

    [Fact]
    public void ADuelHasOneNamedEnemy()
    {
        World.Start();
        World.Saved(() => PlayerData.highestVSLevel = 2);
        World.Play("MenuManager.VSlvlButton 2");
        Assert.Equal(2, World.Cars.Count);
        Assert.Equal(2, World.Cars[1].id);
        Assert.Equal("Crusher", World.Cars[1].carHP.nameText.text);
        // Duel 2 puts car id 2 against the player, with base HP plus 350.
        Assert.Equal(PlayerData.instance.carSetings[2].HP + 50 * 7, World.Cars[1].carHP.maxHP);
    }

    [Fact]
    public void RammingDamagesTheSideThatWasHit()
    {
        World.Start();
        World.Play("MenuManager.OnLvlButton 10");
        CarInList bot = World.Cars[1];
        DitalsHolder armour = bot.GO.GetComponent<DitalsHolder>();
        // With -90 the player faces the bot's left side, so the ram below should hit the left
        // bumper.
        Turn(0, 1, -90);
        int before = bot.carHP.curretHP;
        World.Run("ram 0 1 20");
        // A ram at speed 20 takes 99 or 100 HP; the range allows for rounding.
        Assert.InRange(before - bot.carHP.curretHP, 99, 100);
        Assert.Equal(bot.carHP.curretHP, Bar("enemyBar0"));
        // The struck bumper comes loose: it moves under CarElementsHolder, gets a Rigidbody, and
        // its collider stops being a trigger. The right bumper stays on the car.
        Assert.Same(World.Get<GameManager>().CarElementsHolder.transform, armour.LBumper[0].transform.parent);
        Assert.NotNull(armour.LBumper[0].GetComponent<Rigidbody>());
        Assert.False(armour.LBumperColl[0].isTrigger);
        Assert.Same(bot.GO.transform, armour.RBumper[0].transform.parent);
        Assert.Equal(3, World.Get<ElementsManagaer>().elementMass.Count(piece => piece.activeSelf));
        Assert.Equal(2, World.Cars[0].aggro);

        // With 180 the player rams bot 2 head on, and with 0 it rams bot 3 from behind. Each hit
        // should knock off only the bumper on that side.
        Turn(0, 2, 180);
        Turn(0, 3, 0);
        World.Run("ram 0 2 20", "ram 0 3 20");
        DitalsHolder headOn = World.Cars[2].GO.GetComponent<DitalsHolder>(), behind = World.Cars[3].GO.GetComponent<DitalsHolder>();
        Assert.Same(World.Get<GameManager>().CarElementsHolder.transform, headOn.frontBumper[0].transform.parent);
        Assert.Same(World.Cars[2].GO.transform, headOn.rearBumper[0].transform.parent);
        Assert.Same(World.Get<GameManager>().CarElementsHolder.transform, behind.rearBumper[0].transform.parent);
        Assert.Same(World.Cars[3].GO.transform, behind.frontBumper[0].transform.parent);
    }

    [Fact]
    public void ARamCountsOnceASecondAboveASpeedAndUpToAThirdOfThePower()
    {
        World.Start();
        World.Play("MenuManager.OnLvlButton 0");
        CarHP bot = World.Cars[1].carHP;
        int before = bot.curretHP;
        World.Run("ram 0 1 100", "ram 0 1 100");
        // Two rams at speed 100 in the same instant count once: 166 HP, not 332.
        Assert.Equal(before - 166, bot.curretHP);
        World.Run("wait 1.1", "ram 0 1 4");
        // After the 1.1 s pause, a ram at speed 4 takes nothing, so there is a speed below which
        // rams do no damage.
        Assert.Equal(before - 166, bot.curretHP);
        World.Run("wait 1.1", "ram 0 1 100");
        // Another ram at 100 after a further 1.1 s counts again: 166 * 2 = 332 in all.
        Assert.Equal(before - 332, bot.curretHP);
    }

    [Fact]
    public void KillingAllBotsWinsOnce()
    {
        World.Start(true);
        World.Play("MenuManager.OnLvlButton 0");
        Assert.True(World.Active("killButton"));
        // KillAllbots is run twice, but the output should hold exactly one "win" line, and the win
        // screen shows a reward of 100 with no enemy bars.
        string output = World.Run("GameManager.KillAllbots", "GameManager.KillAllbots", "wait 2", "show");
        Assert.Single(output.Split('\n'), line => line == "win");
        Assert.Contains("winText: YOUR REWARD: 100", output);
        Assert.DoesNotContain("enemyBar", output);
        // The win screen stops the game's time.
        Assert.Equal(0f, Time.timeScale);

        World.Start();
        World.Play("MenuManager.OnLvlButton 0");
        Assert.False(World.Active("killButton"));
    }

    [Fact]
    public void ALossPaysHalfTheRewardAndEndsTheChampionshipRun()
    {
        World.Start();
        World.Play("MenuManager.OnLvlButton 0");
        // Rams at 100 from bots 1 and 2 should empty the player's 300-point bar.
        World.Run("ram 1 0 100", "ram 2 0 100", "wait 2");
        Assert.Equal(0f, Bar("playerHP"));
        Assert.True(World.Active("loseMenu"));
        // A loss pays half of level 0's reward of 100: 500 + 50 = 550.
        Assert.Equal(550, PlayerData.Gold);

        World.Saved(() => PlayerData.chempionateProgress[0] = 3);
        World.Play("MenuManager.ChempionatelvlButton 0");
        World.Run("ram 1 0 100", "ram 2 0 100", "wait 2");
        // Losing a championship match resets its progress from 3 to 0.
        Assert.Equal(0, PlayerData.chempionateProgress[0]);
    }

    [Fact]
    public void AChampionshipPaysAfterFiveWinsAndOpensTheNext()
    {
        World.Start();
        World.Saved(() => PlayerData.chempionateProgress[0] = 3);
        World.Play("MenuManager.ChempionatelvlButton 0");
        Assert.Contains("winText: YOUR PROGRESS: 4/5", World.Run("GameManager.KillAllbots", "wait 2", "show"));
        // Championship wins before the fifth pay nothing, so the gold stays at 500.
        Assert.Equal(500, PlayerData.Gold);

        World.Run("GameManager.NextMissionButton", "wait 0.1");
        // Going on from the fourth win sets missionLevel to 4.
        Assert.Equal(4, PlayerData.missionLevel);
        Assert.Contains("winText: YOUR REWARD: 500", World.Run("GameManager.KillAllbots", "wait 2", "show"));
        // The fifth win pays 500 (500 + 500 = 1000), opens championship 1 and resets the progress
        // to 0.
        Assert.Equal(1000, PlayerData.Gold);
        Assert.Equal(1, PlayerData.highestChempionatLevel);
        Assert.Equal(0, PlayerData.chempionateProgress[0]);

        World.Saved(() => PlayerData.chempionateProgress[0] = 4);
        World.Play("MenuManager.ChempionatelvlButton 0");
        World.Run("GameManager.KillAllbots", "wait 2");
        // Finishing championship 0 a second time does not raise highestChempionatLevel past 1.
        Assert.Equal(1, PlayerData.highestChempionatLevel);
    }

    [Fact]
    public void DuelWinsAreCountedAndOpenDuelsUpToTheLast()
    {
        World.Start();
        World.Play("MenuManager.VSlvlButton 0");
        for (int i = 0; i < 4; i++)
            World.Run("GameManager.KillAllbots", "wait 2", "GameManager.RetrueButton", "wait 0.1");
        Assert.Equal(4, PlayerData.vsWinСounter[0]);
        Assert.Equal(1, PlayerData.highestVSLevel);
        // Each duel-0 win pays 100: 500 + 4 * 100 = 900. The win count opens duel 1.
        Assert.Equal(900, PlayerData.Gold);

        World.Saved(() => { PlayerData.highestVSLevel = 6; PlayerData.vsWinСounter[6] = 3; });
        World.Play("MenuManager.VSlvlButton 6");
        World.Run("GameManager.KillAllbots", "wait 2");
        // Winning the last duel, 6, leaves highestVSLevel at 6.
        Assert.Equal(6, PlayerData.highestVSLevel);

        World.Run("GameManager.MenuButton", "wait 0.1");
        // Back in the menu, duel 6 shows no lock and is labelled "Boss".
        Assert.False(World.Find("duel6Lock").GetComponent<Image>().enabled);
        Assert.Equal("Boss", World.Find("duel6Text").GetComponent<Text>().text);
    }

    [Fact]
    public void TrainingPaysNothingAndTheRatingIsAskedAfterMissionOne()
    {
        World.Start();
        World.Play("MenuManager.TreningLvLButton 0");
        World.Run("GameManager.KillAllbots", "wait 2");
        Assert.Equal(500, PlayerData.Gold);
        // A training win pays nothing and leaves a blank reward text.
        Assert.Equal(" ", World.Get<GameManager>().winText.text);
        Assert.False(World.Active("rateUs"));

        World.Run("GameManager.NextMissionButton", "wait 0.1", "GameManager.KillAllbots", "wait 2");
        // After training, Next goes to mission 1. Winning that mission brings up the rating
        // window, and a retry leaves it open.
        Assert.Equal(1, PlayerData.missionLevel);
        Assert.True(World.Active("rateUs"));
        World.Run("GameManager.RetrueButton", "wait 0.1");
        Assert.True(World.Active("rateUs"));
    }

    [Fact]
    public void PauseStopsTheMatchUntilResumed()
    {
        World.Start();
        World.Play("MenuManager.OnLvlButton 0");
        World.Run("GameManager.PauseButton", "GameManager.KillAllbots", "wait 2");
        // KillAllbots during a pause still leaves time stopped and the win menu hidden after 2 s,
        // so the win screen waits for scaled time.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(World.Active("pauseMenu"));
        Assert.False(World.Active("hud") || World.Active("winMenu"));
        World.Run("GameManager.ResumeButton", "wait 2");
        // Once the game is resumed, the pending win menu appears within 2 s.
        Assert.True(World.Active("winMenu"));
    }

    [Fact]
    public void TheMatchMenusRetryGoOnOrLeave()
    {
        World.Start();
        World.Play("MenuManager.OnLvlButton 0");
        GameManager first = GameManager.instance;
        World.Run("GameManager.RetrueButton", "wait 0.1");
        // A retry reloads the match with a new GameManager but keeps mission 0.
        Assert.NotSame(first, GameManager.instance);
        Assert.Equal(0, PlayerData.missionLevel);

        World.Run("GameManager.NextMissionButton", "wait 0.1");
        Assert.Equal(1, PlayerData.missionLevel);
        World.Run("GameManager.MenuButton", "wait 0.1");
        Assert.True(World.Active("start"));
        // Menu goes back to the start screen, not the garage.
        Assert.False(World.Active("garage"));

        World.Play("MenuManager.TreningLvLButton 3");
        World.Run("GameManager.NextMissionButton", "wait 0.1");
        // Next from training 3 sets missionLevel to 0 rather than 4.
        Assert.Equal(0, PlayerData.missionLevel);
        World.Run("GameManager.UpgradeButton", "wait 0.1");
        Assert.True(World.Active("garage"));
        Assert.False(World.Active("start"));
        // Upgrade opens the garage, and the goToUpgrade flag is cleared once the garage is shown.
        Assert.False(PlayerData.instance.goToUpgrade);
    }

    [Fact]
    public void ADuelGoesOnOnlyAfterThreeWins()
    {
        World.Start();
        World.Saved(() => PlayerData.vsWinСounter[0] = 2);
        World.Play("MenuManager.VSlvlButton 0");
        World.Run("GameManager.NextMissionButton", "wait 0.1");
        // With two wins in duel 0, Next does nothing; after the third win it moves on to mission
        // 1.
        Assert.Equal(0, PlayerData.missionLevel);
        World.Run("GameManager.KillAllbots", "wait 2", "GameManager.NextMissionButton", "wait 0.1");
        Assert.Equal(1, PlayerData.missionLevel);

        World.Saved(() =>
        {
            PlayerData.highestVSLevel = 6;
            PlayerData.vsWinСounter[5] = PlayerData.vsWinСounter[6] = 3;
        });
        World.Play("MenuManager.VSlvlButton 5");
        World.Run("GameManager.NextMissionButton", "wait 0.1", "GameManager.NextMissionButton", "wait 0.1");
        // Starting from duel 5, Next twice gives 5 → 6 and then stays at 6, the last duel.
        Assert.Equal(6, PlayerData.missionLevel);
    }

    [Fact]
    public void MeteorsFallOnTheirTimerAndHitEachCarOnce()
    {
        World.Start();
        // The level set here is checked at the end: a meteor that knocks a piece off does not
        // lower the saved upgrade level.
        World.Saved(() => PlayerData.instance.carUpgrade[0].elementsLVL[3] = 3);
        World.Play("MenuManager.OnLvlButton 0");
        Assert.DoesNotContain("sound: meteorFly", World.Run("wait 39.5"));
        // The first meteor falls between 39.5 s and 40.5 s into the match.
        Assert.Contains("sound: meteorFly", World.Run("wait 1"));
        CarHP bot = World.Cars[1].carHP;
        int before = bot.curretHP;
        Assert.Contains("sound: meteorDown", World.Run("meteor 1", "meteor 1"));
        // Two meteor hits on bot 1 take 15 HP in all, so the meteor counts once per car, and the
        // bot's bar follows.
        Assert.Equal(before - 15, bot.curretHP);
        Assert.Equal(bot.curretHP, Bar("enemyBar0"));
        World.Run("meteor 0");
        // The meteor knocks rearBumper[2] off the player's car, so it now lies under
        // CarElementsHolder.
        Assert.Same(World.Get<GameManager>().CarElementsHolder.transform, World.Cars[0].GO.GetComponent<DitalsHolder>().rearBumper[2].transform.parent);
        Assert.Equal(3, PlayerData.instance.carUpgrade[0].elementsLVL[3]);

        MeteoriteController meteors = World.Get<MeteoriteController>();
        Assert.Equal(2, meteors.meteorsList.Count);
        World.Run("wait 5");
        // After 5 s the meteor list grows from 2 to 3, and with none falling a meteor command is
        // refused.
        Assert.Equal(3, meteors.meteorsList.Count);
        Assert.Contains("cannot: no meteor is falling", World.Run("meteor 1"));
    }

    [Fact]
    public void TheSteeringCanBeSwitchedDuringAMatch()
    {
        World.Start();
        World.Play("MenuManager.OnLvlButton 0");
        RCCCarControllerV2 controller = World.Cars[0].GO.GetComponent<RCCCarControllerV2>();
        World.Run("GameManager.SetStereringType 1");
        // Type 1 is the steering wheel, 2 is the accelerometer with no on-screen controls, and 3
        // is the left and right buttons.
        Assert.True(controller.steeringWheelControl && World.Active("wheel"));
        Assert.False(World.Active("LB") || World.Active("RB"));
        World.Run("GameManager.SetStereringType 2");
        Assert.True(controller.useAccelerometerForSteer);
        Assert.False(controller.steeringWheelControl || World.Active("wheel") || World.Active("LB"));
        World.Run("GameManager.SetStereringType 3");
        Assert.True(World.Active("LB") && World.Active("RB"));
        Assert.False(controller.useAccelerometerForSteer || World.Active("wheel"));
        World.Start(false, World.Data);
        // A restart from the saved data keeps type 3, so switching during a match is saved.
        Assert.Equal(3, PlayerData.steeringType);
    }

    [Fact]
    public void NameSignsTurnToTheCamera()
    {
        World.Start();
        World.Play("MenuManager.OnLvlButton 0");
        World.Find("camera").transform.forward = new Vector3(1, 0, 0);
        World.Run("wait 0.7");
        // Within 0.7 s, every car's name sign turns to face the camera's new direction, x = 1.
        Assert.All(World.Cars, car => Assert.Equal(1f, car.carHP.nameText.transform.forward.x, 3));
    }

    [Fact]
    public void ASuddenJumpInVelocityIsDamped()
    {
        World.Start();
        World.Play("MenuManager.OnLvlButton 0");
        Rigidbody body = World.Cars[0].GO.GetComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 0.4f);
        World.Run("wait 0.02");
        // A speed of 0.4 from rest is kept unchanged.
        Assert.Equal(0.4f, body.velocity.z, 3);
        body.velocity = new Vector3(0, 0, 1.2f);
        World.Run("wait 0.02");
        // A jump from 0.4 to 1.2 in one step is cut to 0.36, which is 0.9 of the previous speed.
        Assert.Equal(0.36f, body.velocity.z, 3);
        body.velocity = new Vector3(0, 0, 2.36f);
        World.Run("wait 0.02");
        // A jump from 0.36 to 2.36 is cut to 0.36 * 0.81 = 0.2916.
        Assert.Equal(0.36f * 0.81f, body.velocity.z, 3);
    }

    [Fact]
    public void TheRatingWindowShowsHidesAndRates()
    {
        int rated = -1;
        // The handler records the index that the rating event reports, so a star click can be
        // checked.
        StarsManager.onNewratingEvent += index => rated = index;
        World.Start();
        World.Play("MenuManager.OnLvlButton 0");
        Assert.DoesNotContain("rateClose", World.Run("show"));
        string shown = World.Run("ButtonShowRatingWindows.OnClicked", "show");
        Assert.Contains("rateShowText: Hide Rating Windows", shown);
        Assert.Contains("rateClose [pressable]", shown);
        // When the window opens, star 0 is fully transparent.
        Assert.Contains("rateStar0: image (1, 1, 1, 0)", shown);
        shown = World.Run("ButtonClose.OnClickedClose", "show");
        Assert.Contains("rateShowText: Show Rating Windows", shown);
        Assert.DoesNotContain("rateClose", shown);
        World.Run("ButtonShowRatingWindows.OnClicked");
        Assert.Contains("open URL: market://details?id=com.evrotro.derbyarena", World.Run("ButtonRateUs.OnClikedRateUs"));
        // Opening the store page also hides the rating window.
        Assert.False(World.Active("rateUs"));
        World.Run("ButtonShowRatingWindows.OnClicked");
        Assert.Contains("open URL: mailto:", World.Run("ButtonSendEmail.OnClikedSendEmail"));

        World.Run("ButtonShowRatingWindows.OnClicked", "StarsManager.OnClicked 2");
        Assert.Equal(2, rated);
        Assert.Equal(1f, World.Find("rateStar2").GetComponent<Image>().color.a);
        // Clicking star 2 reports index 2, makes star 2 opaque and leaves star 3 transparent.
        Assert.Equal(0f, World.Find("rateStar3").GetComponent<Image>().color.a);
    }
}
