/*
 * Drives the hero in the "Game" scene through the host's axis, click, key and wait commands. It
 * checks movement and cameras, smoke, potions, stealing, death and a new life, armour, attacks and
 * weapon changes. Inventory and difficulty are put into PlayerPrefs before Play, since the scene
 * reads them when it starts. Hero and shop fields are set directly where a state is easier to set
 * than to reach.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests : EngineTest
{
    [Fact]
    public void TheHeroWalksWithTheStickAndTheCamerasFollow()
    {
        Play("Game");

        Do("axis Horizontal 1", "wait 2", "axis Horizontal 0");

        var at = Hero.transform.position;
        // Two seconds at full stick move the hero about 6.67 units east (20/3, checked to one
        // decimal), and the hero turns to face +x.
        Assert.Equal(20f / 3f, at.x, 1);
        Assert.Equal(new Vector3(1, 0, 0), Hero.transform.forward);
        // The main camera keeps an offset of (-6, 10, -6) from the hero, and the radar camera sits
        // straight above it.
        Assert.Equal(at + new Vector3(-6, 10, -6), Named("Main Camera").transform.position);
        Assert.Equal(at + new Vector3(0, 6.377497f, 0), Named("RadarCamera").transform.position);
        Assert.NotEqual(Vector3.one, Object.FindObjectOfType<Billboard>().transform.localScale);
    }

    [Fact]
    public void SmokeHidesTheHeroFromEnemiesForSixSeconds()
    {
        PlayerPrefs.SetInt("smoke", 1);
        Play("Game");
        // An enemy is put 1.5 units east of the hero. Full health after three seconds shows that
        // the smoke kept it from doing harm.
        Beside(Bots("Enemy")[0]);

        Do("click btnSmoke", "wait 3");
        Assert.True(Hero.isImmunity);
        Assert.Equal("HeroInvisible", Hero.model.material.name);
        Assert.Equal(0, ShopManager.Instance.smokeAmount);
        Assert.NotNull(GameObject.Find("SmokeCloud(Clone)"));
        Assert.Equal(Hero.healthMaximum, Hero.healthCurrent);

        // 3 + 3.1 seconds passes the six-second limit, so immunity ends and the normal material
        // returns.
        Do("wait 3.1");
        Assert.False(Hero.isImmunity);
        Assert.Equal("Hero", Hero.model.material.name);
    }

    [Fact]
    public void SmokeIsRefusedWhileImmuneOrWithNoneLeft()
    {
        PlayerPrefs.SetInt("smoke", 2);
        Play("Game");
        // The second click falls inside the immunity, so only one of the two smoke bombs is used.
        Do("click btnSmoke", "wait 0.1", "click btnSmoke");
        Assert.Equal(1, ShopManager.Instance.smokeAmount);

        Do("wait 6.5");
        // The amount is zeroed after the first smoke has worn off, so this refusal is for having
        // none, not for immunity.
        ShopManager.Instance.smokeAmount = 0;
        Do("click btnSmoke", "wait 0.1");
        Assert.False(Hero.isImmunity);
    }

    [Fact]
    public void APotionPausesTheGameAndHealsHalfTheMaximumOverThreeSeconds()
    {
        PlayerPrefs.SetInt("potion", 1);
        Play("Game");
        // From 30, the potion heals half of a 100-point maximum, so health ends near 80. Time
        // scale is 0 while it works and back to 1 afterwards.
        Hero.healthCurrent = 30;

        Do("click btnPotion", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Named("HealthPackScreen").activeSelf);
        Assert.False(Named("GameScreen").activeSelf);

        Do("wait 2.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.InRange(Hero.healthCurrent, 79.5f, 80.5f);
        Assert.True(Named("GameScreen").activeSelf);
        Assert.Equal(0, ShopManager.Instance.potionAmount);
    }

    [Fact]
    public void APotionIsRefusedAtFullHealth()
    {
        PlayerPrefs.SetInt("potion", 1);
        Play("Game");

        Do("click btnPotion", "wait 0.1");

        Assert.Equal(1, ShopManager.Instance.potionAmount);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StandingAtTheTreasureStealsItAndLeavingCancelsTheTheft()
    {
        // Seed 36 gives a mission whose first task is Steal. The 1.8-second diagonal walk brings
        // the hero to the treasure.
        Play("Game", 36);
        Assert.Equal(TaskType.Steal, Mission.Instance.tasks[0].type);
        Hero.healthCurrent = 50;
        Do("axis Horizontal 1", "axis Vertical 1", "wait 1.8", "axis Horizontal 0", "axis Vertical 0", "wait 1");
        Assert.True(Named("ThievePanel").activeSelf);

        Do("axis Horizontal -1", "wait 1", "axis Horizontal 0");
        Assert.False(Named("ThievePanel").activeSelf);
        // Walking away closes the panel and puts the theft timer back to 8.
        Assert.Equal(8f, Hero.thieveTimer);

        Do("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 3");
        Assert.Null(GameObject.Find("Goodie(Clone)"));
        // A finished theft removes the goodie, pays 15, heals the hero to full and moves the
        // mission on to the exit task.
        Assert.Equal(15, ShopManager.Instance.money);
        Assert.Equal(Hero.healthMaximum, Hero.healthCurrent);
        Assert.Equal("Escape the castle", TextOf("MissionName"));
    }

    [Fact]
    public void DeathShowsTheLoseWindowAndLeftShiftGivesANewLife()
    {
        // Difficulty 3 falls to 1 on death and comes back to 3 with the new life.
        PlayerPrefs.SetInt("difficulty", 3);
        Play("Game");
        Hero.healthCurrent = 5;
        Beside(Bots("Enemy")[0]);

        Do("wait 3");
        Assert.True(Named("PopupLose").activeSelf);
        Assert.False(Hero.enabled);
        Assert.Equal(1, AdsShown);
        Assert.Equal(1, PlayerPrefs.GetInt("difficulty"));

        Do("key LeftShift", "wait 0.1");
        Assert.False(Named("PopupLose").activeSelf);
        Assert.True(Hero.enabled);
        Assert.Equal(Vector3.zero, Hero.transform.position);
        // The new life starts at the origin with about half of the maximum.
        Assert.InRange(Hero.healthCurrent, 50f, 51f);
        Assert.Equal(3, PlayerPrefs.GetInt("difficulty"));
    }

    [Fact]
    public void OnlyTheDearestArmourAbsorbsAndArmourWornOutIsDropped()
    {
        // Armour is worn in slots 0 and 3, with 30 and 50 armour.
        PlayerPrefs.SetInt("selectedArmor0_0", 1);
        PlayerPrefs.SetFloat("armorHealth0_1", 30);
        PlayerPrefs.SetInt("selectedArmor3_0", 1);
        PlayerPrefs.SetFloat("armorHealth3_1", 50);
        Play("Game");
        var torse = ArmorController.Instance.armor[0];
        var shield = ArmorController.Instance.armor[3];

        Hero.ApplyDamage(20);
        // Of 20 damage, the shield takes 6 (50 to 44) and the hero 14 (100 to 86). The torso
        // armour is left untouched.
        Assert.Equal(86f, Hero.healthCurrent, 3);
        Assert.Equal(44f, shield.CurrentItem.CurrentArmor, 3);
        Assert.Equal(30f, torse.CurrentItem.CurrentArmor);

        // 200 damage wears the shield out, so it drops to index 0 and its saved selection is
        // cleared.
        Hero.ApplyDamage(200);
        Assert.Equal(0, shield.Index);
        Assert.Equal(0, PlayerPrefs.GetInt("selectedArmor3_0"));

        float health = Hero.healthCurrent;
        Hero.ApplyDamage(10);
        // With only the torso left, 10 damage costs the hero 8 and the torso 2 (30 to 28).
        Assert.Equal(health - 8, Hero.healthCurrent, 3);
        Assert.Equal(28f, torse.CurrentItem.CurrentArmor, 3);
    }

    [Fact]
    public void AnAttackIsRefusedWithoutEnoughEnergy()
    {
        Play("Game");
        Hero.energyCurrent = 5;

        Do("click btnAttack");

        // With 5 energy the attack does nothing: the button stays usable and no energy is spent.
        Assert.True(Named("btnAttack").GetComponent<Button>().interactable);
        Assert.Equal(5f, Hero.energyCurrent);
    }

    [Fact]
    public void ChangingToAGivenWeaponShowsIt()
    {
        Play("Game");

        Hero.ChangeWeapon(Hero.weapons[2]);

        Assert.Same(Hero.weapons[2], Hero.currentWeapon);
        Assert.True(Hero.weapons[2].gameObject.activeSelf);
        Assert.False(Hero.weapons[0].gameObject.activeSelf);
    }
}
