/*
 * Checks story missions built from tasks and the survival mode run by MissionManager in the "Game"
 * scene. Story tests read the task list and current index of Mission.Instance and push progress
 * through Mission.Progress or by killing bots. They then check the win popup, stars, gold and
 * saved prefs. Survival tests follow the kill goal, the treasure hunts between waves and what is
 * saved for the next load. The seed passed to Play decides which mission or treasure is drawn, so
 * the expected tasks hold only for the seeds given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : EngineTest
{
    [Fact]
    public void AStoryMissionRunsFromItsTaskToTheOpenExitAndAWin()
    {
        Play("Game", 1);
        // Seed 1 draws a kill task with a goal of one, followed by the exit.
        Assert.Equal(new[] { TaskType.KillPolice, TaskType.Leave }, Mission.Instance.tasks.Select(t => t.type));
        Assert.Equal("Kill 1 monsters", TextOf("MissionName"));
        Assert.Equal("0/1", TextOf("MissionProgress"));
        var enemy = Beside(Bots("Enemy")[0]);
        enemy.healthCurrent = 1;

        // The enemy beside the hero has 1 health, so one attack finishes the first task within
        // half a second.
        Do("click btnAttack", "wait 0.5");
        Assert.Equal("Escape the castle", TextOf("MissionName"));
        var exit = Assert.Single(MissionManager.Instance.leavePoints, l => l.activeSelf);
        // Exactly one leave point is active. The other keeps its door shut with an obstacle and a
        // stopped animator, and an arrow points the way.
        var shut = MissionManager.Instance.leavePoints.Single(l => l != exit).GetComponent<LeavePoint>().doors[0];
        Assert.NotNull(shut.GetComponent<NavMeshObstacle>());
        Assert.False(shut.GetComponent<Animator>().enabled);
        Assert.True(Named("Arrow").activeSelf);

        // Walking toward the open exit along x for 3.5 seconds reaches it.
        Do("axis Horizontal " + Math.Sign(exit.transform.position.x), "wait 3.5");
        Assert.True(Named("PopupWin").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, GameManager.Instance.StarsEnabled.Count(s => s.activeSelf));
        Assert.Equal("You've earned 100 gold", TextOf("GoldEarned"));
        // The win pays 100 gold, and the other 10 were earned before it.
        Assert.Equal(110, ShopManager.Instance.money);
    }

    [Fact]
    public void GeneratedMissionsHaveTwoToFourTasksEndingWithTheExitAndLockDoorsAndPlaceObstacles()
    {
        int locked = 0, obstacles = 0;
        for (int seed = 1; seed <= 30; seed++)
        {
            // This is set on every pass so that each seed loads at difficulty 9.
            PlayerPrefs.SetInt("difficulty", 9);
            Play("Game", seed);
            var mission = Mission.Instance;
            var types = mission.tasks.Select(t => t.type).ToArray();

            Assert.InRange(types.Length, 2, 4);
            Assert.Equal(TaskType.Leave, types.Last());
            // Leave comes only last and Break never appears before it. There is at most one Boss,
            // and no two neighbouring tasks share a type.
            Assert.DoesNotContain(types.Take(types.Length - 1), t => t == TaskType.Leave || t == TaskType.Break);
            Assert.True(types.Count(t => t == TaskType.Boss) <= 1);
            Assert.DoesNotContain(types.Zip(types.Skip(1)), p => p.First == p.Second);
            foreach (var task in mission.tasks)
                Assert.InRange(task.neededProgress, 1, task.type == TaskType.Boss || task.type == TaskType.Leave ? 1 : 2);
            Assert.All(mission.doorsToLock, door => Assert.True(door.IsLocked));
            Assert.InRange(mission.doorsToLock.Length, 0, 2);
            // One barrel is placed per obstacle point.
            Assert.Equal(mission.obstaclesPoints.Length, UnityEngine.Object.FindObjectsOfType<Breakable>().Count(b => b.name == "Barrel(Clone)"));
            locked += mission.doorsToLock.Length;
            obstacles += mission.obstaclesPoints.Length;
        }
        // Across the 30 seeds at least one door is locked and one obstacle placed, so the per-seed
        // checks did not all run on empty lists.
        Assert.True(locked > 0 && obstacles > 0);
    }

    [Fact]
    public void ATaskCountsOnlyItsOwnTypeAndProgressAfterTheLastTaskIsDropped()
    {
        Play("Game", 1);
        var mission = Mission.Instance;

        // A Rob report does not count toward a KillPolice task.
        Mission.Progress(TaskType.Rob, 1);
        Assert.Equal(0, mission.currentTask);
        Assert.Equal("0/1", TextOf("MissionProgress"));

        Mission.Progress(TaskType.KillPolice, 1);
        Assert.Equal(1, mission.currentTask);
        Mission.Progress(TaskType.Leave, 1);
        Assert.Equal(2, mission.currentTask);
        Assert.True(Named("PopupWin").activeSelf);

        // Index 2 equals the number of tasks, so the mission is won. Later progress leaves the
        // index there.
        Mission.Progress(TaskType.Leave, 1);
        Assert.Equal(2, mission.currentTask);
    }

    [Fact]
    public void AWinGivesThreeStarsOnlyAtFullHealthAndGoldByDifficultyThenTheNextLevel()
    {
        PlayerPrefs.SetInt("difficulty", 2);
        PlayerPrefs.SetInt("levelCurrent", 1);
        PlayerPrefs.SetInt("levelMax", 6);
        Play("Game");
        // One point short of full health gives two stars, not three.
        Hero.healthCurrent = Hero.healthMaximum - 1;

        GameManager.Instance.Win();
        Assert.Equal(new[] { true, true, false }, GameManager.Instance.StarsEnabled.Select(s => s.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("levelStars1"));
        // The win raises difficulty from 2 to 3, pays 150 and saves the stars under the level
        // number.
        Assert.Equal(3, PlayerPrefs.GetInt("difficulty"));
        Assert.Equal(150, ShopManager.Instance.money);
        Assert.Equal("Challenge 2 completed!", TextOf("WinText"));

        // Next level stores levelCurrent 2 and reloads the game. A win at full health there gives
        // three stars.
        Do("wait 0.1", "click btnNextLevel", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(1, Application.loadedLevel);
        Do("wait 0.1");
        GameManager.Instance.Win();
        Assert.Equal(3, GameManager.Instance.StarsEnabled.Count(s => s.activeSelf));
        Assert.Equal(3, PlayerPrefs.GetInt("levelStars2"));
    }

    [Fact]
    public void SurvivalAlternatesPrisonerWavesAndTreasureHuntsWithAGoalOneLarger()
    {
        PlayerPrefs.SetInt("mode", 1);
        Play("Game");
        var missions = MissionManager.Instance;
        // Counts only enabled prisoners, which are the ones of the current wave.
        Func<int> prisoners = () => Bots("Prisoner").Count(a => a.enabled);
        Assert.Equal("FIND AND KILL YAKUZA:", TextOf("MissionName"));
        Assert.Equal(1, prisoners());
        var prisoner = Beside(Bots("Prisoner")[0]);
        prisoner.healthCurrent = 1;

        Do("click btnAttack", "wait 0.5");
        // Once the kill goal of 1 is met, the goal grows to 2 and a treasure hunt starts with the
        // arrow showing.
        Assert.Equal(2, missions.needKill);
        Assert.True(missions.needRun);
        Assert.Equal("THIEVE THE \nTREASURE", TextOf("MissionName"));
        Assert.True(missions.arrow.activeSelf);
        var treasure = Assert.Single(missions.surviveTargetObjs, t => t.activeSelf);

        // Standing on the treasure for 3 seconds steals it and ends the hunt. A wave of 2
        // prisoners then starts, with progress back at 0.
        Hero.transform.position = treasure.transform.position;
        Do("wait 3");
        Assert.False(missions.needRun);
        Assert.False(missions.arrow.activeSelf);
        Assert.Equal(2, prisoners());
        Assert.Equal("0/2", TextOf("MissionProgress"));
        Assert.Equal(0, Mission.Instance.currentTask);
    }

    [Fact]
    public void ASurvivalTreasureStolenOnceShowsAgainWhenALaterHuntPicksIt()
    {
        PlayerPrefs.SetInt("mode", 1);
        Play("Game");
        var missions = MissionManager.Instance;
        var stolen = new List<GameObject>();
        for (int hunt = 0; hunt < 2; hunt++)
        {
            // The prisoners are taken as an array before the attacks kill them.
            foreach (var prisoner in Bots("Prisoner").Where(a => a.enabled).ToArray())
            {
                Beside(prisoner).healthCurrent = 1;
                Do("click btnAttack", "wait 0.8");
            }
            stolen.Add(Assert.Single(missions.surviveTargetObjs, t => t.activeSelf));
            Hero.transform.position = stolen[hunt].transform.position;
            Do("wait 3");
            Assert.False(missions.needRun);
        }
        // With the default seed the second hunt picks the same treasure as the first, so that
        // treasure must be shown again to be found.
        Assert.Same(stolen[0], stolen[1]);
    }

    [Fact]
    public void SurvivalResumesItsGoalAndTreasureHuntOnTheNextLoad()
    {
        PlayerPrefs.SetInt("mode", 1);
        Play("Game");
        MissionManager.Instance.currentKill = 1;
        // One frame later, currentKill 1 has been saved as a goal of 2 and the hunt as needRun 1.
        Do("wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("kills"));
        Assert.Equal(1, PlayerPrefs.GetInt("needRun"));

        Play("Game");

        // The reload restores the goal and the hunt, with one treasure shown.
        Assert.Equal(2, MissionManager.Instance.needKill);
        Assert.True(MissionManager.Instance.needRun);
        Assert.Single(MissionManager.Instance.surviveTargetObjs, t => t.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeShowsAnAdEveryThirdTimeAndLeadsToRestartOrTheMenu()
    {
        PlayerPrefs.SetInt("difficulty", 4);
        Play("Game");
        // Pausing sets time scale to 0, and resuming sets it back.
        Do("click btnPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Named("PopupPause").activeSelf);
        Do("click btnResume", "click btnPause", "click btnResume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, AdsShown);
        Do("click btnPause");
        // The third pause shows the ad.
        Assert.Equal(1, AdsShown);

        Do("wait 0.1", "click btnRestart", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
        // Restart reloads the game at normal speed, with difficulty dropped from 4 to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("difficulty"));
        Assert.False(Named("PopupPause").activeSelf);

        Do("click btnPause", "wait 0.1", "click btnMainMenu", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
    }
}
