/*
 * Checks the main menu through World: saving, loading and clearing progress, which buttons and
 * stars open for saved progress, which arena scene each mode loads, the first-run steering prompt,
 * camera and level-list motion, store links, and the messages for lines the host cannot carry out.
 * World.Play presses a level button and waits 0.1 seconds so that the arena is running.
 * World.Scene records the last scene built and stays null when no scene loads. Restarts on
 * World.Data reuse the save folder, so values checked after them come from the saved file.
 */
using System.IO;
using TalroDor.VSRATE;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ProgressIsSavedLoadedAndCleared()
    {
        World.Start();
        // A fresh save starts with 500 gold and only the first car owned.
        Assert.Equal(500, PlayerData.Gold);
        Assert.True(PlayerData.instance.carUpgrade[0].own);
        Assert.False(PlayerData.instance.carUpgrade[1].own);

        World.Play("MenuManager.OnLvlButton 0");
        // Winning level 0 pays 100, so after quitting and restarting, gold reads 600 and the
        // highest level is 1.
        World.Run("GameManager.KillAllbots", "wait 2", "quit");
        World.Start(false, World.Data);
        Assert.Equal(600, PlayerData.Gold);
        Assert.Equal(1, PlayerData.highestLevel);
        // Winning the same level again leaves the highest level at 1.
        World.Play("MenuManager.OnLvlButton 0");
        World.Run("GameManager.KillAllbots", "wait 2");
        Assert.Equal(1, PlayerData.highestLevel);

        // ClearData followed by a restart puts gold and level back to their defaults.
        World.Run("PlayerData.ClearData");
        World.Start(false, World.Data);
        Assert.Equal(500, PlayerData.Gold);
        Assert.Equal(0, PlayerData.highestLevel);

        // A save file gone while its key stays: a new run starts from the defaults.
        PlayerData.highestLevel = 1;
        // These values are set in memory first, so the assertions show that the restart replaces
        // them with defaults and does not keep them.
        PlayerData.vsWinСounter = PlayerData.chempionateProgress = null;
        File.Delete(Path.Combine(World.Data, "playerDatav0_2.dat"));
        World.Start(false, World.Data);
        Assert.Equal(0, PlayerData.highestLevel);
        Assert.Equal(500, PlayerData.Gold);
    }

    [Fact]
    public void TheDevelopmentBuildStartsWithMoreGold()
    {
        // The development flag adds 50000 to the normal 500.
        World.Start(true);
        Assert.Equal(50500, PlayerData.Gold);
    }

    [Fact]
    public void TheMenuOpensWhatWasEarned()
    {
        World.Start();
        World.Saved(() =>
        {
            PlayerData.highestLevel = 2;
            PlayerData.highestVSLevel = 1;
            PlayerData.vsWinСounter[0] = 3;
            PlayerData.highestChempionatLevel = 1;
            PlayerData.chempionateProgress[1] = 2;
            PlayerData.instance.carUpgrade[1].own = true;
            PlayerData.instance.carUpgrade[1].elementsLVL[0] = 2;
            PlayerData.curentCar = 1;
        });
        string shown = World.Run("show");
        // A highest level of 2 makes level3 pressable and leaves level4 locked, with no number
        // label.
        Assert.Contains("level3 [pressable]", shown);
        Assert.Contains("level4 [locked]", shown);
        Assert.Contains("level3Text: 3", shown);
        Assert.DoesNotContain("level4Text", shown);
        // A highest duel level of 1 opens duel 1 with its name and no lock, while duel 2 stays
        // locked with a generic label.
        Assert.Contains("duel1Text: Bulldozer", shown);
        Assert.Contains("duel2Text: duel 3", shown);
        Assert.DoesNotContain("duel1Lock", shown);
        Assert.Contains("duel2Lock: image", shown);
        // Three wins on duel 0 give its third star the colour (1, 1, 0.2, 1), while an unplayed
        // duel keeps (0.2, 0.2, 0.2, 0.2). Championship 1 at progress 2 colours stars 0 and 1 but
        // not star 2.
        Assert.Contains("duelStars02: image (1, 1, 0.2, 1)", shown);
        Assert.Contains("duelStars10: image (0.2, 0.2, 0.2, 0.2)", shown);
        Assert.DoesNotContain("championship1Lock", shown);
        Assert.Contains("championship2Lock: image", shown);
        Assert.Contains("championshipStars11: image (1, 1, 0.2, 1)", shown);
        Assert.Contains("championshipStars12: image (0.2, 0.2, 0.2, 0.2)", shown);
        // The menu shows current car 1, and its part 0 at level 2 shows model fB1, one below the
        // level.
        Assert.True(World.Find("menuCar1").activeSelf);
        Assert.False(World.Find("menuCar0").activeSelf);
        Assert.True(World.Find("menuCar1fB1").activeSelf);
        Assert.False(World.Find("menuCar1fB0").activeSelf);
    }

    [Fact]
    public void EachModeLoadsItsArena()
    {
        World.Start();
        // Each mode loads its own scene: level 4 loads game3, training 1 loads game2 and duel 0
        // loads game. The loading panel is hidden once the arena runs, and MenuButton with a short
        // wait returns to the menu between modes.
        World.Play("MenuManager.OnLvlButton 4");
        Assert.Equal("game3", World.Scene);
        Assert.Equal(PlayerData.GameState.originalLvls, PlayerData.instance.gameState);
        Assert.False(World.Find("loading").activeSelf);

        World.Run("GameManager.MenuButton", "wait 0.1");
        World.Play("MenuManager.TreningLvLButton 1");
        Assert.Equal("game2", World.Scene);
        Assert.Equal(PlayerData.GameState.traning, PlayerData.instance.gameState);

        World.Run("GameManager.MenuButton", "wait 0.1");
        World.Play("MenuManager.VSlvlButton 0");
        Assert.Equal("game", World.Scene);
        Assert.Equal(PlayerData.GameState.duel, PlayerData.instance.gameState);
        Assert.NotNull(GameManager.instance);
    }

    [Fact]
    public void AChampionshipReadsItsArenaFromTheChampionshipTable()
    {
        World.Start();
        World.Saved(() =>
        {
            PlayerData.highestChempionatLevel = 1;
            PlayerData.chempionateProgress[1] = 2;
        });
        // Championship 1 at progress 2 loads game2 with mission level 7 and seven cars in the
        // arena's list.
        World.Play("MenuManager.ChempionatelvlButton 1");
        Assert.Equal(7, PlayerData.missionLevel);
        Assert.Equal("game2", World.Scene);
        Assert.Equal(7, World.Cars.Count);
    }

    [Fact]
    public void ALockedDuelOrChampionshipShowsTheWarning()
    {
        World.Start();
        // On a fresh save, duel 1 and championship 1 are locked: each press shows the warning,
        // which is hidden between the two presses, and no scene is built.
        World.Run("MenuManager.VSlvlButton 1");
        Assert.True(World.Find("warning").activeSelf);
        World.Run("warning.SetActive false", "MenuManager.ChempionatelvlButton 1", "wait 0.1");
        Assert.True(World.Find("warning").activeSelf);
        Assert.Null(World.Scene);
    }

    [Fact]
    public void TheFirstStartAsksForTheSteeringOnce()
    {
        World.Start();
        // The first Start press opens the steering choice instead of the modes; choice 2 is saved,
        // so after a restart Start goes straight to the modes.
        World.Run("ChooseNextMenu.OnStartButton", "MenuManager.SetSteering 2");
        Assert.True(World.Find("steering").activeSelf);
        Assert.False(World.Find("modes").activeSelf);

        World.Start(false, World.Data);
        World.Run("ChooseNextMenu.OnStartButton");
        Assert.False(World.Find("steering").activeSelf);
        Assert.True(World.Find("modes").activeSelf);
        Assert.Equal(2, PlayerData.steeringType);
    }

    [Fact]
    public void TheMenuCameraTurnsAndEasesToTheGarageView()
    {
        World.Start();
        Transform camera = World.Find("MenuCamera").transform;
        // After one second of turning, the camera faces about x 0.5, z 0.9; three seconds after
        // the garage opens it has eased to x ≈ −0.97, checked to two digits.
        World.Run("wait 1");
        Assert.Equal(0.5f, camera.forward.x, 1);
        Assert.Equal(0.9f, camera.forward.z, 1);

        World.Run("garage.SetActive true", "GarageMenu.ShowGarage", "wait 3");
        Assert.Equal(-0.97f, camera.forward.x, 2);
    }

    [Fact]
    public void TheLevelListScrollsAPageEachWay()
    {
        World.Start();
        GameObject holder = World.Find("levelHolder");
        // Show puts the level list at x = 1545. A page move shifts it by 1030 and hides both
        // arrows while it slides (checked at 0.5 s), then shows them again by 1.3 s: only the left
        // arrow on the second page, and the right one back on the first.
        World.Run("ScrollLvls.Show");
        Assert.Equal(1545f, holder.transform.localPosition.x);

        World.Run("ScrollLvls.OnButton 1", "wait 0.5");
        Assert.False(World.Find("levelsLeft").activeSelf);
        Assert.False(World.Find("levelsRight").activeSelf);
        World.Run("wait 0.8");
        Assert.Equal(515f, holder.transform.localPosition.x, 1);
        Assert.True(World.Find("levelsLeft").activeSelf);
        Assert.False(World.Find("levelsRight").activeSelf);

        World.Run("ScrollLvls.OnButton 0", "wait 1.3");
        Assert.Equal(1545f, holder.transform.localPosition.x, 1);
        Assert.True(World.Find("levelsRight").activeSelf);
    }

    [Fact]
    public void FreeGamesAndRateUsOpenTheStorePages()
    {
        World.Start();
        // The store links depend on the bundle id passed to the host: each known id gives its own
        // publisher search, and an unknown id leaves the publisher empty, so the printed URL ends
        // right after "pub:".
        Assert.Contains("open URL: market://search?q=pub:Sample+Studio+One", World.Run("URLButton.FreeGamesBtn"));
        Assert.Contains("open URL: market://details?id=com.evrotro.derbyarena", World.Run("URLButton.RateUs"));

        World.Start(false, null, "com.sellatia.derby");
        Assert.Contains("pub:Sample+Studio+Two", World.Run("URLButton.FreeGamesBtn"));
        World.Start(false, null, "derby");
        Assert.Contains("open URL: market://search?q=pub:\n", World.Run("URLButton.FreeGamesBtn"));
    }

    [Fact]
    public void ALineThatCantBeCarriedOutSaysWhy()
    {
        World.Start();
        // Lines the host cannot carry out print a reason starting "cannot:" and not "error:", so
        // World.Run accepts them. The cases are an unknown object, an unknown method, an argument
        // not of the parameter's type, a menu that is not shown, ram with no arena loaded, and
        // wait without a number.
        Assert.Contains("cannot: nothing shown is Nobody", World.Run("Nobody.Press"));
        Assert.Contains("cannot: MenuManager has no method Fly", World.Run("MenuManager.Fly"));
        Assert.Contains("cannot: MenuManager.OnLvlButton takes a value of type Int32", World.Run("MenuManager.OnLvlButton x"));
        Assert.Contains("cannot: nothing shown is GarageMenu", World.Run("GarageMenu.ShowGarage"));
        Assert.Contains("cannot: no arena is loaded", World.Run("ram 0 1 20"));
        Assert.Contains("cannot: wait needs a number", World.Run("wait"));
    }
}
