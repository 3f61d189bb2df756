/*
 * Drives the garage and shop screens through World, which starts the host on a save folder and
 * types command lines into it, then checks active objects, printed "show" output, gold and saved
 * car data. Several tests change progress with World.Saved or restart with World.Start(false,
 * World.Data) on the same folder, so later assertions also prove that a value survived a save and
 * reload. A development start, World.Start(true), begins with 50500 gold and a normal start with
 * 500, and the gold figures below build on those.
 */
using UnityEngine.UI;
using Xunit;

public class GarageShopTests
{
    [Fact]
    public void TheGarageBrowsesOwnedCarsAndPicksOneToDrive()
    {
        World.Start();
        World.Run("garage.SetActive true", "GarageMenu.ShowGarage");
        // On a fresh save only the first car is owned, so the garage shows no scroll arrows and no
        // second car button.
        Assert.False(World.Active("garageLeft") || World.Active("garageRight") || World.Active("carButton1"));

        // Owning every car makes the row long enough to scroll: the right arrow and the sixth
        // button appear, while the left arrow stays hidden on the first page.
        World.Saved(() => { foreach (CarUpgrade car in PlayerData.instance.carUpgrade) car.own = true; });
        World.Run("garage.SetActive true", "GarageMenu.ShowGarage");
        Assert.True(World.Active("garageRight") && World.Active("carButton6"));
        Assert.False(World.Active("garageLeft"));
        // The 1.3 second wait lets the slide finish; one right press moves the button row to x =
        // −850 and swaps which arrow shows, and one left press brings the row back to 0.
        World.Run("GarageMenu.OnRightButton", "wait 1.3");
        Assert.Equal(-850f, World.Find("carButtons").transform.localPosition.x, 1);
        Assert.True(World.Active("garageLeft"));
        Assert.False(World.Active("garageRight"));
        World.Run("GarageMenu.OnLeftButton", "wait 1.3");
        Assert.Equal(0f, World.Find("carButtons").transform.localPosition.x, 1);

        // Picking car 3 shows its name and model and offers Drive, and pressing Drive hides that
        // button.
        string shown = World.Run("GarageMenu.OnCarButton 3", "show");
        Assert.Contains("garageCarName: Hound", shown);
        Assert.True(World.Active("garageCar3") && World.Active("drive"));
        Assert.False(World.Active("garageCar0"));
        World.Run("GarageMenu.OnDriveButton");
        Assert.False(World.Active("drive"));
        // Picking car 5 without driving it and then reopening the garage falls back to the car
        // last driven, and a restart keeps car 3 as the current car on the menu.
        World.Run("GarageMenu.OnCarButton 5", "garage.SetActive false", "garage.SetActive true", "GarageMenu.ShowGarage");
        Assert.True(World.Active("garageCar3"));
        Assert.False(World.Active("garageCar5"));
        World.Start(false, World.Data);
        Assert.Equal(3, PlayerData.curentCar);
        Assert.True(World.Active("menuCar3"));
    }

    [Fact]
    public void PartTiersAreBoughtInTheGarage()
    {
        World.Start(true);
        string shown = World.Run("garage.SetActive true", "GarageMenu.ShowGarage", "GarageMenu.OnUpgradeButton 0", "show");
        // Part 0's first tier costs 420, so buying it from 50500 leaves 50080; the tier button
        // then reads "Used now" and locks, and the menu car shows model menuCar0fB0.
        Assert.Contains("tier1ButtonText: 420", shown);
        shown = World.Run("GarageMenu.OnUpInButton 0", "show");
        Assert.Equal(50080, PlayerData.Gold);
        Assert.Contains("durabilityText: Durability  350", shown);
        Assert.Contains("tier1ButtonText: Used now", shown);
        Assert.Contains("tier1Button [locked]", shown);
        Assert.True(World.Active("menuCar0fB0"));

        // Across these two presses the balance gains 420 and loses 2380, and the menu model moves
        // from fB0 to fB2; the model index is the part level minus one, as the level of 3 checked
        // below shows.
        World.Run("GarageMenu.OnUpInButton 2", "GarageMenu.OnUpInButton 0");
        Assert.Equal(50080 + 420 - 2380, PlayerData.Gold);
        Assert.True(World.Active("menuCar0fB2"));
        Assert.False(World.Active("menuCar0fB0"));

        // Tier 1 of part 1 shows the lb0 and Rb0 models, and the level array reads the same after
        // a restart.
        World.Run("GarageMenu.OnUpgradeButton 1", "GarageMenu.OnUpInButton 0");
        Assert.Equal(new[] { 3, 1, 1, 0, 0 }, PlayerData.instance.carUpgrade[0].elementsLVL);
        Assert.True(World.Active("menuCar0lb0") && World.Active("menuCar0Rb0"));
        World.Start(false, World.Data);
        Assert.Equal(new[] { 3, 1, 1, 0, 0 }, PlayerData.instance.carUpgrade[0].elementsLVL);
    }

    [Fact]
    public void TooLittleGoldBuysNoPart()
    {
        World.Start();
        // With only 500 gold, tier 2 of part 4 is not bought: gold stays at 500 and the level
        // stays at 0.
        World.Run("garage.SetActive true", "GarageMenu.ShowGarage", "GarageMenu.OnUpgradeButton 4", "GarageMenu.OnUpInButton 1");
        Assert.Equal(500, PlayerData.Gold);
        Assert.Equal(0, PlayerData.instance.carUpgrade[0].elementsLVL[4]);
    }

    [Fact]
    public void ARewardedAdGivesFiftyGoldInTheGarageAndTheShop()
    {
        World.Start();
        // Watching the ad from the garage adds 50 to the starting 500, in the saved data and in
        // the garage gold label.
        World.Run("garage.SetActive true", "GarageMenu.ShowGarage", "GarageMenu.EarnButton");
        World.Find("garageEarn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(600, PlayerData.Gold);
        Assert.Equal("600", World.Get<GarageMenu>().goldText.text);

        // 1450 is 50 short of the 1500 car price, so Buy starts disabled, and the shop's ad reward
        // makes it pressable; the 1500 survives a restart.
        World.Saved(() => PlayerData.Gold = 1450);
        World.Run("shop.SetActive true", "ShopMenu.ShowShop");
        Assert.False(World.Find("buy").GetComponent<Button>().interactable);
        World.Run("ShopMenu.EarnButton");
        Assert.Equal("1500", World.Get<ShopMenu>().goldText.text);
        Assert.True(World.Find("buy").GetComponent<Button>().interactable);
        World.Start(false, World.Data);
        Assert.Equal(1500, PlayerData.Gold);
    }

    [Fact]
    public void TheShopSellsCarsNotOwned()
    {
        World.Start(true);
        // The first car for sale costs 1500, and its left arrow is hidden on the first page.
        string shown = World.Run("shop.SetActive true", "ShopMenu.ShowShop", "show");
        Assert.Contains("shopCarName: Macho", shown);
        Assert.Contains("buyText: 1500", shown);
        Assert.False(World.Active("shopLeft"));
        World.Run("ShopMenu.RightButton");
        Assert.True(World.Active("shopCar2") && World.Active("shopLeft"));
        // Buying it takes 50500 down to 49000 and swaps Buy for a button to the garage, which
        // opens on the new car; the shop then skips to the next unowned car, also after a restart.
        World.Run("ShopMenu.LeftButton", "ShopMenu.BuyCar");
        Assert.Equal(49000, PlayerData.Gold);
        Assert.True(World.Active("toGarage"));
        Assert.False(World.Active("buy"));

        World.Run("ShopMenu.ToGarageButton");
        Assert.Equal("Macho", World.Get<GarageMenu>().carName.text);
        Assert.True(World.Active("carButton1"));
        World.Run("ShopMenu.ShowShop");
        Assert.True(World.Active("shopCar2"));
        World.Start(false, World.Data);
        World.Run("shop.SetActive true", "ShopMenu.ShowShop");
        Assert.True(PlayerData.instance.carUpgrade[1].own);
        Assert.Equal(49000, PlayerData.Gold);
        Assert.True(World.Active("shopCar2"));
    }

    [Fact]
    public void TheShopLocksWhatCantBeBoughtAndSaysWhenAllAreBought()
    {
        World.Start();
        // With 500 gold, Buy is disabled and pressing it changes nothing.
        World.Run("shop.SetActive true", "ShopMenu.ShowShop", "ShopMenu.BuyCar");
        Assert.False(World.Find("buy").GetComponent<Button>().interactable);
        Assert.Equal(500, PlayerData.Gold);

        World.Saved(() =>
        {
            // Only car 6 is left unowned and 8000 gold buys it, so the shop reports that all cars
            // are bought, shows a price of 0 and disables Buy, and driving it from the garage
            // makes 6 the current car.
            for (int i = 0; i < 6; i++) PlayerData.instance.carUpgrade[i].own = true;
            PlayerData.Gold = 8000;
        });
        string shown = World.Run("shop.SetActive true", "ShopMenu.ShowShop", "ShopMenu.BuyCar", "show");
        Assert.Contains("allBought: YOU BOUGHT ALL CARS", shown);
        Assert.Equal("0", World.Get<ShopMenu>().buyText.text);
        Assert.False(World.Find("buy").GetComponent<Button>().interactable);
        World.Run("garage.SetActive true", "ShopMenu.ToGarageButton", "GarageMenu.OnDriveButton");
        Assert.Equal("Big Momma", World.Get<GarageMenu>().carName.text);
        Assert.Equal(6, PlayerData.curentCar);
    }
}
