/*
 * Exercises the menu's shop: buying parts and cars against saved money, rewards, carrying the
 * chosen car into a level, the desert unlock button, upgrade limits and prices, the single menu UI
 * and the channel button. Shop and Orange are read from the static instance on each use. Money is
 * checked both in prefs and in the static count.
 */
using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    static MagazinBihaviour Shop => MagazinBihaviour.instance;
    static CarMagazinScript Orange => Shop.cars[0];

    [Fact]
    public void PurchaseIsSavedWithTheMoneyLeft()
    {
        // A weapon costs 30, so 100 leaves 70, saved and shown, and the part appears on the car.
        PlayerPrefs.SetInt("Money", 100);
        Open("menu");
        Shop.BuyWeapon();
        Assert.Equal(70, PlayerPrefs.GetInt("Money"));
        Assert.Equal("70", Shop.textMoney.text);
        Assert.Equal(1, PlayerPrefs.GetInt("OrangeWeapon"));
        Assert.True(Orange.objWeapon.activeSelf);
    }

    [Fact]
    public void PurchaseIsRefusedForWantOfMoney()
    {
        // 29 is one short of the 30 price, so nothing is spent or fitted.
        PlayerPrefs.SetInt("Money", 29);
        Open("menu");
        Shop.BuyWeapon();
        Assert.Equal(29, MagazinBihaviour.moneyCount);
        Assert.False(Orange.weaponFlag);
        Assert.False(Orange.objWeapon.activeSelf);
    }

    [Fact]
    public void RewardAddsAndSaves()
    {
        PlayerPrefs.SetInt("Money", 5);
        Open("menu");
        Shop.Reward(30);
        Assert.Equal(35, PlayerPrefs.GetInt("Money"));
        Assert.Equal("35", Shop.textMoney.text);
    }

    [Fact]
    public void ChosenCarIsSavedAndLoadedInTheLevel()
    {
        PlayerPrefs.SetInt("Money", 500);
        Open("menu");
        // Moving to the next car saves nothing; buying it costs 100 of the 500 and saves its type,
        // which the Forest level then loads.
        Shop.NextCar();
        Assert.Equal(-1, PlayerPrefs.GetInt("CarType", -1));
        Shop.BuyCar();
        Assert.Equal((int)TypeCar.Black, PlayerPrefs.GetInt("CarType"));
        Assert.Equal(400, PlayerPrefs.GetInt("Money"));
        Open("Forest");
        Assert.Equal("Black car", PlayerBihaviour.instance.name);
    }

    [Fact]
    public void DesertButtonShowsOnceUnlocked()
    {
        Open("menu");
        Assert.False(Shop.objBtnDesert.activeSelf);
        PlayerPrefs.SetInt("DesertLavel", 1);
        Open("menu");
        Assert.True(Shop.objBtnDesert.activeSelf);
    }

    [Fact]
    public void UpgradesStopAtFourWithTheNextPriceRaisedByAFifth()
    {
        // Fuel costs 100, then each next price is the last times 1.2 with the fraction dropped:
        // 120, 144, 172, then 206. The fifth purchase is refused at level 4.
        PlayerPrefs.SetInt("Money", 1000);
        Open("menu");
        for (int i = 0; i < 5; i++) Shop.BuyFuel();
        Assert.Equal(4, Orange.fuelCount);
        Assert.Equal(206, Orange.priceNextFuel);
        Assert.Equal(1000 - 100 - 120 - 144 - 172, MagazinBihaviour.moneyCount);
    }

    [Fact]
    public void WeaponAndArmourAreBoughtOnceAndAllIsRestoredByAwake()
    {
        PlayerPrefs.SetInt("Money", 1000);
        Open("menu");
        // Second weapon and armour purchases cost nothing, so 30, 60 and one accel step of 100
        // leave 810. Reopening the menu restores the flags, the accel level and the next price of
        // 120 from prefs.
        Shop.BuyWeapon();
        Shop.BuyWeapon();
        Shop.BuyArmor();
        Shop.BuyArmor();
        Shop.BuyAccel();
        Assert.Equal(1000 - 30 - 60 - 100, MagazinBihaviour.moneyCount);
        Assert.True(Orange.objArm.activeSelf);
        Open("menu");
        Assert.True(Orange.weaponFlag && Orange.armorFlag);
        Assert.Equal(1, Orange.accelCount);
        Assert.Equal(120, Orange.priceNextAccel);
        Assert.Equal(810, MagazinBihaviour.moneyCount);
    }

    [Fact]
    public void MenuUIIsCreatedOnce()
    {
        // Opening the menu must create exactly one clone of the UI prefab.
        Open("menu");
        Assert.Single(Host.Objects(), g => g.name == "menu UI(Clone)");
    }

    [Fact]
    public void ChannelButtonOpensTheChannel()
    {
        // Application.OpenURL writes the address to the console, so the console is swapped for a
        // StringWriter around the call and restored before the check.
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        new GameObject().AddComponent<YoutubButton>().Youtub();
        System.Console.SetOut(console);
        Assert.Contains("https://www.youtube.com/channel/", output.ToString());
    }
}
