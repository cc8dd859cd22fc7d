/*
 * Checks rules that the job tests depend on: level steps change the enemy prefabs and not enemies
 * already alive, kill-count bonuses reach each enemy only once, and the spawn wait has a lower
 * floor. Each test starts from Joc's scene after Quiet.
 */
using UnityEngine;
using Xunit;

// Rules that the jobs rest on and that no job test takes.
public class RuleTests : Joc
{
    [Fact]
    public void LevelStepsChangeThePrefabsSoOnlyLaterEnemiesAreFaster()
    {
        Quiet();
        Enemig2 before2 = Spawn<Enemig2>(gm.enemig2, 5, 5);
        Enemig1 before1 = Spawn<Enemig1>(gm.enemig1, -5, 5);
        float speed2 = before2.velocitatEnemic, speed1 = before1.velocitatEnemic;
        // Passing level 4 and then level 16 is expected to add 0.3 in all to each prefab's speed,
        // while the two enemies spawned earlier keep their speed.
        gm.nivel = 4;
        Run(0.02f);
        gm.nivel = 16;
        Run(0.02f);
        Assert.Equal((speed2, speed1), (before2.velocitatEnemic, before1.velocitatEnemic));
        Assert.Equal(speed2 + 0.3f, Spawn<Enemig2>(gm.enemig2, 5, -5).velocitatEnemic);
        Assert.Equal(speed1 + 0.3f, Spawn<Enemig1>(gm.enemig1, -5, -5).velocitatEnemic);
    }

    [Fact]
    public void KillCountBonusesApplyOncePerEnemy()
    {
        Quiet();
        gm.Enemigs1Morts = 10;
        gm.Enemigs2Morts = 20;
        gm.Enemigs3Morts = 30;
        Enemig1 enemig1 = Spawn<Enemig1>(gm.enemig1, 5, 5);
        Enemig2 enemig2 = Spawn<Enemig2>(gm.enemig2, -5, 5);
        Enemig3 enemig3 = Spawn<Enemig3>(gm.enemig3, 5, -5);
        Enemig4 enemig4 = Spawn<Enemig4>(gm.enemig4, -5, -5);
        // Each enemy spawned after the counters reach 10, 20 and 30 is expected to get its one
        // bonus on top of the prefab value, still applied only once after 5 frames.
        Run(0.1f);
        Assert.Equal(gm.enemig1.velocitatEnemic + 0.5f, enemig1.velocitatEnemic);
        Assert.Equal(gm.enemig2.tempsEntreDisparo - 0.5f, enemig2.tempsEntreDisparo);
        Assert.Equal(gm.enemig3.velocitatEnemic + 0.2f, enemig3.velocitatEnemic);
        Assert.Equal(gm.enemig4.velocitatEnemic + 0.4f, enemig4.velocitatEnemic);
    }

    [Fact]
    public void SpawnWaitNeverFallsBelowTheFloor()
    {
        Quiet();
        spawner.Enemig1Top = 100;
        // A negative interval would allow a spawn every frame if there were no floor; with zero
        // speed the enemies pile up, and the count must stay at or below 100 divided by
        // minFrecuenciaGeneracion, plus one.
        spawner.maxFrecuenciaGeneracion1 = -500;
        gm.enemig1.velocitatEnemic = 0;
        Run(1);
        Assert.InRange(GameObject.FindObjectsOfType<Enemig1>().Length, 2, 100 / spawner.minFrecuenciaGeneracion + 1);
    }
}
