/*
 * Checks the shops reached from the "Game" scene: the game mode set from the pause menu, weapons,
 * stat upgrades, potions and smoke bombs, armour, and ShopManager.Buy. Tests set ShopManager.money
 * directly and click the shop buttons through the host. They then read back money, levels, hero
 * stats and the texts shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : EngineTest
{
    private static ShopManager Shop { get { return ShopManager.Instance; } }

    [Fact]
    public void TheModeChosenInThePauseTakesEffectOnTheNextLoad()
    {
        Play("Game");
        // The mode is saved at once, but the story panel stays until the scene is loaded again.
        Do("click btnPause", "click btnSurvival", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("mode"));
        Assert.True(Named("StoryPanel").activeSelf);

        Do("click btnRestart", "wait 0.1");

        Assert.True(Named("SurvivePanel").activeSelf);
        Assert.False(Named("StoryPanel").activeSelf);
        Assert.Equal(GameMode.Survival, GameManager.Instance.gameMode);
    }

    [Fact]
    public void TheWeaponShopSellsAWeaponAndThenSelectsWhatIsBought()
    {
        Play("Game");
        Shop.money = 1000;
        Do("click btnShop", "wait 0.1");
        // The shop stops time, and the weapon in hand shows as selected.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("SELECTED", TextOf("BuyWeaponText"));

        Do("click btnWeaponNext", "wait 0.1");
        // The next weapon is the axe, priced at 300 with damage 15.
        Assert.Equal("PRICE: 300", TextOf("WeaponPrice"));
        Assert.Equal("BUY", TextOf("BuyWeaponText"));
        Assert.Equal("DAMAGE: 15", TextOf("DamageInfo"));
        Assert.Equal("Axe", Named("WeaponImage").GetComponent<Image>().sprite.name);

        Do("click btnBuyWeapon", "wait 0.1");
        Assert.Equal(700, Shop.money);
        Assert.Equal("SELECTED", TextOf("BuyWeaponText"));
        // Buying takes 300, leaving 700, and equips the axe in place of the sword.
        Assert.Same(Hero.weapons[1], Hero.currentWeapon);
        Assert.True(Named("Axe").activeSelf);
        Assert.False(Named("Sword").activeSelf);

        Do("click btnWeaponPrev", "wait 0.1");
        Assert.Equal("BOUGHT", TextOf("WeaponPrice"));
        Assert.Equal("SELECT", TextOf("BuyWeaponText"));
        Do("click btnBuyWeapon");
        // Selecting a weapon already bought costs nothing.
        Assert.Equal(700, Shop.money);
        Assert.Same(Hero.weapons[0], Hero.currentWeapon);
    }

    [Fact]
    public void WeaponBrowsingWrapsBothWaysAndAWeaponTooDearIsRefused()
    {
        Play("Game");
        Shop.money = 100;
        Do("click btnShop", "click btnWeaponPrev", "wait 0.1");
        // Going back from index 0 wraps to 3, the last one.
        Assert.Equal(3, Shop.weaponIdInShop);

        Do("click btnBuyWeapon");
        Assert.Equal(100, Shop.money);
        // With 100 money the weapon at index 3 is refused, and the hero keeps the first weapon.
        Assert.Same(Hero.weapons[0], Hero.currentWeapon);

        Do("click btnWeaponNext");
        // Going forward from 3 wraps to 0.
        Assert.Equal(0, Shop.weaponIdInShop);
    }

    [Fact]
    public void AnUpgradeRaisesTheStatRefillsItAndRaisesItsPrice()
    {
        Play("Game");
        Shop.money = 1000;
        Do("click btnShop", "wait 0.1");
        Hero.healthCurrent = 50;

        Do("click btnUpgradeHealth", "wait 0.1");

        // The first health level costs 100. It raises the maximum to 120, fills health up to it
        // and shows the next price of 150.
        Assert.Equal(900, Shop.money);
        Assert.Equal(1, Shop.healthLvl);
        Assert.Equal(120f, Hero.healthMaximum);
        Assert.Equal(120f, Hero.healthCurrent);
        Assert.Equal("PRICE: 150", TextOf("HealthPrice"));
        // The level bar fills a tenth per level.
        Assert.Equal(0.1f, Named("HealthLevel").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("healthLvl"));
    }

    [Fact]
    public void UpgradesNeedTheMoneyCostMoreEachLevelAndStopAtTen()
    {
        Play("Game");
        Shop.money = 99;
        Do("click btnShop", "click btnUpgradeHealth", "click btnUpgradeStamina", "click btnUpgradeDamage");
        Assert.Equal(99, Shop.money);
        // With 99 money, no first level can be bought.
        Assert.Equal(0, Shop.healthLvl + Shop.staminaLvl + Shop.damageLvl);

        Shop.healthLvl = Shop.staminaLvl = Shop.damageLvl = 9;
        Shop.money = 2000;
        Do("click btnUpgradeHealth", "click btnUpgradeStamina", "click btnUpgradeDamage");
        // From level 9 the three upgrades cost 550, 280 and 550, leaving 620.
        Assert.Equal(2000 - 550 - 280 - 550, Shop.money);
        Do("click btnUpgradeHealth", "click btnUpgradeStamina", "click btnUpgradeDamage", "wait 0.1");

        // At level 10, further clicks cost nothing and change nothing. The health upgrade shows
        // MAX and hides its price.
        Assert.Equal(620, Shop.money);
        Assert.Equal(new[] { 10, 10, 10 }, new[] { Shop.healthLvl, Shop.staminaLvl, Shop.damageLvl });
        Assert.Equal("MAX", TextOf("UpgradeHealthText"));
        Assert.False(Named("HealthPrice").activeSelf);
        // At level 10, health maximum is 300, energy maximum 200 and damage 20.
        Assert.Equal(new[] { 300f, 200f, 20f }, new[] { Hero.healthMaximum, Hero.energyMaximum, Hero.damage });
    }

    [Fact]
    public void PotionsAndBombsAreBoughtWhileMoneyLastsAndEveryThirdShopCloseShowsAnAd()
    {
        Play("Game");
        Shop.money = 300;
        Do("click btnShop", "click btnBuyPotion", "click btnBuySmoke", "click btnBuyPotion", "wait 0.1");
        // A potion and a smoke bomb together cost 250. The second potion is refused with 50 left.
        Assert.Equal(50, Shop.money);
        Assert.Equal(1, Shop.potionAmount);
        Assert.Equal(1, Shop.smokeAmount);
        Assert.Equal("1", TextOf("PotionCount"));
        Assert.Contains("Analytics event: buySmokeBomb", Output);

        // The shop is closed three times, and the ad of the third close comes between 3.9 and 4.1
        // seconds later.
        Do("click btnShopClose", "click btnShop", "click btnShopClose", "click btnShop", "click btnShopClose", "wait 3.9");
        Assert.Equal("1", TextOf("PotionAmount"));
        Assert.Equal(0, AdsShown);
        Do("wait 0.2");
        Assert.Equal(1, AdsShown);
    }

    [Fact]
    public void TheArmourShopDressesTheHeroInWhatIsBoughtAndKeepsItForTheNextLevel()
    {
        Play("Game");
        Shop.money = 1000;
        Do("click btnArmorShop");
        // The armour shop moves the hero to (0, 0, -50), and closing it puts the hero back at the
        // origin.
        Assert.Equal(new Vector3(0, 0, -50), Hero.transform.position);

        Do("click btnNextHat", "click btnNextHat");
        Assert.True(Named("Helmet").activeSelf);
        // Two steps forward show the helmet, priced at 300.
        Assert.Equal("300\nBuy", TextOf("BuyHatText"));
        Do("click btnBuyHat");
        Assert.Equal(700, Shop.money);
        Assert.Equal("1", TextOf("BoughtHat"));
        // The bought helmet puts 12 in both shop bars and in the hero's armour bar.
        Assert.Equal(12, Named("ArmorShopBar").GetComponent<Bar>().Fill);
        Assert.Equal(12, Named("ArmorShopBarSmall").GetComponent<Bar>().Fill);

        Do("click btnArmorShopClose", "wait 0.1");
        Assert.Equal(Vector3.zero, Hero.transform.position);
        Assert.Equal(12, Hero.armorBar.Fill);

        Play("Game");
        Assert.True(Named("Helmet").activeSelf);
        // On the next load the helmet is still worn, with 40 armour.
        Assert.Equal(40f, ArmorController.Instance.armor[1].CurrentItem.CurrentArmor);
        Assert.Equal(12, Hero.armorBar.Fill);
    }

    [Fact]
    public void BuyTakesThePriceOnlyWhenThereIsEnoughMoney()
    {
        Play("Game");
        Shop.money = 100;

        Assert.False(ShopManager.Buy(150));
        Assert.Equal(100, Shop.money);
        Assert.True(ShopManager.Buy(60));
        Assert.Equal(40, Shop.money);
        // A successful Buy also saves the new amount under "money".
        Assert.Equal(40, PlayerPrefs.GetInt("money"));
    }
}
