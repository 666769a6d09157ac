/*
 * Checks the props of the "Game" scene: breakable crates and their pieces, music and footstep
 * sound, and the police booth. It also covers the performance grade, props set up once at start,
 * effects that remove themselves, and props that react to hits. Most tests load the scene with
 * Play, then walk, wait or call methods through the host and check objects by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests : EngineTest
{
    [Fact]
    public void ThreeBlowsBreakTheCrateAndThrowItsPieces()
    {
        Play("Game");
        // Half a second south brings the crate within reach of an attack.
        Do("axis Vertical -1", "wait 0.5", "axis Vertical 0");
        var crate = Named("Crate").GetComponent<Breakable>();

        Do("click btnAttack", "wait 0.8", "click btnAttack", "wait 0.8");
        // Two blows leave 1 of 3 health, so the third breaks the crate.
        Assert.Equal(1, crate.Health);
        Do("click btnAttack", "wait 0.8");

        Assert.Equal(0, crate.Health);
        Assert.False(crate.enabled);
        Assert.False(crate.GetComponent<BoxCollider>().enabled);
        // Once broken, the crate stops taking hits and throws its piece, then is destroyed within
        // 2.5 seconds.
        Assert.NotEqual(Vector3.zero, Named("CratePiece").GetComponent<Rigidbody>().velocity);
        Do("wait 2.5");
        Assert.True(crate == null);
    }

    [Fact]
    public void ABreakableIgnoresHitsWithinAFifthOfASecondAndCanKeepItsMainObject()
    {
        Play("Game");
        var crate = Named("Crate").GetComponent<Breakable>();
        var piece = Named("CratePiece");

        crate.Health--;
        // Two hits in the same instant count once.
        crate.Health--;
        Assert.Equal(2, crate.Health);

        // 0.3 seconds is past the fifth of a second, so this hit counts.
        Do("wait 0.3");
        crate.Health--;
        Assert.Equal(1, crate.Health);

        crate.destroyMainObject = false;
        Do("wait 0.3");
        crate.Health--;
        Do("wait 3.5");
        // With destroyMainObject off, breaking removes the piece but keeps the crate.
        Assert.True(piece == null);
        Assert.True(crate != null);
    }

    [Fact]
    public void MusicPlaysAndTheBoothAndFootstepsSound()
    {
        Play("Game");
        Assert.True(Named("GameManager").GetComponent<AudioSource>().isPlaying);
        // soundManager plays footsteps only while the hero walks, and it is silent again within 2
        // seconds of stopping.
        Assert.False(GameManager.Instance.soundManager.isPlaying);

        Do("axis Horizontal 1", "wait 1");
        Assert.True(GameManager.Instance.soundManager.isPlaying);
        Do("axis Horizontal 0", "wait 2");
        Assert.False(GameManager.Instance.soundManager.isPlaying);

        var booth = Named("PoliceBooth");
        Assert.False(booth.GetComponent<AudioSource>().isPlaying);
        // Walking west for 2.5 seconds reaches the booth. The booth then plays its sound, removes
        // its policeWC and turns off its collider.
        Do("axis Horizontal -1", "wait 2.5", "axis Horizontal 0");
        Assert.True(booth.GetComponent<AudioSource>().isPlaying);
        Assert.Null(booth.GetComponent<policeWC>());
        Assert.False(booth.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ASavedPerformanceGradeSlowsThePhysicsStep()
    {
        Play("Game");
        Assert.NotNull(GameObject.Find("PerfomanceChecker(Clone)"));
        // The first load keeps the 0.02 step set before each test. A saved grade of 1 makes it
        // 0.03 on the next load.
        Assert.Equal(0.02f, Time.fixedDeltaTime);

        PlayerPrefs.SetInt("PerfomanceGrade", 1);
        Play("Game");

        Assert.Equal(0.03f, Time.fixedDeltaTime);
    }

    [Fact]
    public void WorldPropsAreSetUpOnceAndTheDebugMoneyWorksOnlyBeforeTheFirstFrame()
    {
        Play("Empty");
        // The scene is started without a frame, so the debug call below runs before its first one.
        Host.Start("Game");
        Do("call DebugMoney NotFinalVersionAddMoney.AddMoney 500", "wait 0.1");
        Assert.Equal(500, ShopManager.Instance.money);
        // The debug money is given once, and then its object is removed.
        Assert.Null(GameObject.Find("DebugMoney"));

        // WorldInit removes itself after setup. The cargo keeps one of two child sets, and the
        // crate gets one of two materials.
        Assert.Null(Named("WorldInit").GetComponent<WorldInit>());
        var cargo = Named("CargoStack(Clone)").transform;
        var kept = Enumerable.Range(0, cargo.childCount).Select(i => cargo.GetChild(i).name).ToArray();
        Assert.Contains(string.Join(",", kept), new[] { "Boxes,Barrels", "Sacks" });
        Assert.Contains(Named("Crate").GetComponent<RandomTexture>().appliedMaterial.name, new[] { "Wood", "DarkWood" });

        var goodie = Object.Instantiate(GamePrefabs.Instance.goodies[0]);
        Do("wait 1");
        // A goodie turns 20 degrees about y in one second.
        Assert.Equal(20f, goodie.transform.rotation.eulerAngles.y, 0);
    }

    [Fact]
    public void EffectsRemoveThemselvesInTime()
    {
        PlayerPrefs.SetInt("smoke", 1);
        Play("Game");
        Do("click btnSmoke");
        var blood = Object.Instantiate(Hero.blood);
        var body = new GameObject("Body");
        var pool = Object.Instantiate(UnityEngine.Object.FindObjectOfType<AiController>().bloodPref);
        pool.transform.parent = body.transform;

        // The blood is gone within 5.1 seconds and the smoke cloud within 6.1. The blood pool
        // takes its parent body with it between 6.1 and 10.1 seconds.
        Do("wait 5.1");
        Assert.True(blood == null);
        Do("wait 1");
        Assert.Null(GameObject.Find("SmokeCloud(Clone)"));
        Assert.True(body != null);
        Do("wait 4");
        Assert.True(body == null);
    }

    [Fact]
    public void PropsReactToTheHeroAndItsWeapons()
    {
        Play("Game");
        var dummy = Named("PoliceDummy");
        Hero.transform.position = dummy.transform.position + new Vector3(1, 0, 0);
        Do("click btnAttack", "wait 0.5");
        // Hitting the dummy pays 25 and turns its collider off.
        Assert.Equal(25, ShopManager.Instance.money);
        Assert.False(dummy.GetComponent<CapsuleCollider>().enabled);

        var enemy = Bots("Enemy")[0];
        enemy.transform.position = Named("BotDestroyer").transform.position;
        Do("wait 0.1");
        // Touching BotDestroyer removes a bot within a frame.
        Assert.True(enemy == null);

        Do("call Sword weaponBoxControl.EnableBoxCollider");
        Assert.Contains("enebled", Output);

        var straw = Named("StrawMan");
        Do("call StrawMan RagdollLoader.Load");
        Assert.False(straw.activeSelf);
        var ragdoll = straw.GetComponent<RagdollLoader>().newModel;
        // Load hides the straw man and builds a new model whose hips stand where the old ones did.
        Assert.Equal(Named("StrawManHips").transform.position, ragdoll.transform.Find("Hips").position);
        var helper = new RagdollHelper(ragdoll);
        Assert.All(helper.rbs, rb => Assert.True(rb.isKinematic));
        helper.TurnOn(new Vector3(-4, 0, -6), 5f);
        // The ragdoll bodies stay kinematic until TurnOn releases them.
        Assert.All(helper.rbs, rb => Assert.False(rb.isKinematic));
        Assert.Equal(new Vector3(0, 0, 5), helper.rbs[0].velocity);
    }
}
