using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BotTests : EngineTest
{
    [Fact]
    public void BlowsHurtAnEnemyAndKillItForAReward()
    {
        Play("Game");
        var enemy = Beside(Bots("Enemy")[0]);

        Do("click btnAttack", "wait 0.4");
        Assert.Equal(10f, enemy.healthCurrent);
        Assert.False(Named("btnAttack").GetComponent<Button>().interactable);
        Do("wait 0.4", "click btnAttack", "wait 0.5");

        Assert.True(enemy.healthCurrent <= 0);
        Assert.False(enemy.enabled);
        Assert.False(enemy.radarPoint.activeSelf);
        Assert.Equal(10, ShopManager.Instance.money);
        Assert.Equal("+10", TextOf("LootText"));
        Do("wait 5");
        Assert.True(enemy == null);
    }

    [Fact]
    public void AnEnemyChasesAndStrikesAndArmourTakesPartOfEachBlow()
    {
        PlayerPrefs.SetInt("selectedArmor0_0", 2);
        PlayerPrefs.SetFloat("armorHealth0_1", 60);
        Play("Game");
        var enemy = Beside(Bots("Enemy")[0], 4.5f);

        Do("wait 3");

        Assert.True(Vector3.Distance(enemy.transform.position, Hero.transform.position) <= 2f);
        float armourLost = 60 - ArmorController.Instance.armor[0].CurrentItem.CurrentArmor;
        float healthLost = Hero.healthMaximum - Hero.healthCurrent;
        Assert.True(armourLost >= 4);
        Assert.InRange(healthLost, armourLost * 1.5f - 1.6f, armourLost * 1.5f);
    }

    [Fact]
    public void CustomersWanderAndOneHitFleesPastTheAlarmWhichCallsAGuardAndASecondKnocksItOutForTheMission()
    {
        Play("Game", 11);
        Assert.Equal(TaskType.KnockoutCustomer, Mission.Instance.tasks[0].type);
        var customers = Bots("Customer");
        var cashiers = Bots("Cashier");
        var before = customers.Select(c => c.transform.position).ToArray();
        var desks = cashiers.Select(c => c.transform.position).ToArray();
        Do("wait 6");
        Assert.Contains(customers.Zip(before), p => p.First.transform.position != p.Second);
        Assert.Equal(desks, cashiers.Select(c => c.transform.position));

        var customer = Beside(customers[0], 1f);
        Do("click btnAttack", "wait 0.7");
        Assert.True(customer.isAgressive);
        Assert.Equal("RunawayPoint", customer.runawayPoint.name);

        Do("wait 6");
        var guard = Assert.Single(MissionManager.Instance.calledPolice);
        Assert.True(guard.isAgressive);
        Assert.Equal(0, Mission.Instance.currentTask);

        Hero.transform.position = customer.transform.position - new Vector3(1, 0, 0);
        Do("click btnAttack", "wait 0.5");
        Assert.True(customer.healthCurrent <= 0);
        Assert.Equal(1, Mission.Instance.currentTask);
        Assert.Equal(5, ShopManager.Instance.money);
    }

    [Fact]
    public void ACustomerWithALegacyAnimationWandersAndAGuardWithoutAnAttackPartStarts()
    {
        Play("Game");
        var customer = GamePrefabs.Instance.enemies[1];
        Object.Destroy(customer.GetComponent<Animator>());
        customer.AddComponent<Animation>();
        Object.Destroy(GamePrefabs.Instance.guards[0].GetComponentsInChildren<botAttack>(true)[0]);
        Do("wait 0.1");
        BotSpawner.Instance.maxBots++;

        var walker = Object.Instantiate(customer).GetComponent<AiController>();
        Object.Instantiate(GamePrefabs.Instance.guards[0]);
        Do("wait 0.1");
        var start = walker.transform.position;
        Do("wait 1");

        Assert.NotEqual(start, walker.transform.position);
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void TheSpawnerFillsThePopulationByDifficultyAndSleepsFarBots()
    {
        PlayerPrefs.SetInt("difficulty", 2);
        Play("Game");
        var wandering = Object.FindObjectsOfType<AiController>().Where(a => !a.isStanding && !a.isBoss).ToArray();
        Assert.Equal(30, wandering.Length);

        Hero.transform.position = new Vector3(0, 0, -60);
        Do("wait 1");

        Assert.All(wandering, bot => Assert.False(bot.gameObject.activeSelf));
    }

    [Fact]
    public void RadarIconsFollowTheirBotsWithinTheRadarAndMarkTheCashierToRob()
    {
        Play("Game", 31);
        Assert.Equal(TaskType.Rob, Mission.Instance.tasks[0].type);
        Do("wait 0.5");
        var enemy = Bots("Enemy").First(e => Vector3.Distance(e.transform.position, Hero.transform.position) > 12);
        var icon = enemy.radarPoint.transform;

        Assert.Equal("RadarPointsContainer", icon.parent.name);
        Assert.Equal(10f, Vector3.Distance(icon.position, Hero.transform.position), 3);
        Assert.Contains(Object.FindObjectsOfType<MapNavigator>(), m => m.name == "RadarPoint" && m.Target.name == "Cashier(Clone)");

        Object.Destroy(enemy.gameObject);
        Do("wait 0.1");
        Assert.True(icon == null);
    }
}
