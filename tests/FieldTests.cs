/*
 * Drives the field scene from the camp: each test sets fields of the camp's Data, walks to the
 * obelisk, presses GoField, and reads the results from the shown texts and from gameData.json
 * through Saved. The wave text gives the level, then the stage: "2 - 1" means waveLevel 2,
 * waveStage 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests : Game
{
    static GameManager Manager => Find<GameManager>("GameManager");

    [Fact]
    public void Wave_SorcerersFireBoltsAndChains_KillsAddGold_WinRaisesLevelAndSaves()
    {
        // Damage level 100 and a second turret entry with lightning chain give two sorcerers, each
        // with one projectile in flight after two seconds.
        Data.sorcererDamageLv = 100;
        Data.lightningChainLv = 1;
        Data.nbSorcerer = 2;
        Data.turretList.Add(new Data.Turret { attackType = Data.AttackType.lightningChain });
        ToField();
        Play.Wait(2);
        Assert.Equal(2, Manager.turretList.Count);
        Assert.NotEmpty(Manager.enemyList);
        Assert.Equal(1, Count<FireBolt>());
        Assert.Equal(1, Count<LightingChain>());

        Play.Wait(1);
        Assert.Equal("3", Text("textGold"));
        Assert.True(WaitFor(() => Shown("stageEndIndication"), 30));
        Assert.Equal("Stage Win", Text("textStageEndIndication"));
        // A win at level 1, stage 1 moves to level 2, stage 1 and saves it.
        Assert.Equal("2 - 1", Text("textWave"));
        Assert.Equal((2, 1, int.Parse(Text("textGold"))), (Saved("waveLevel"), Saved("waveStage"), Saved("gold")));
    }

    [Fact]
    public void Waves_RollOverToNextStage_AndLossLowersOnceThenLocks()
    {
        Data.waveLevel = 9;
        Data.sorcererDamageLv = 1000;
        Data.sorcererAttackSpeedLv = 90;
        ToField();
        Play.Wait(22);
        // A win at level 9 rolls over to level 1 of the next stage, shown as "1 - 2".
        Assert.Equal("1 - 2", Text("textWave"));
        Assert.Equal((1, 2), (Saved("waveLevel"), Saved("waveStage")));
        Play.Press("OpenUIClose");
        Play.Press("GoToCamp");

        Data.waveLevel = 5;
        Data.waveStage = 1;
        Data.sorcererDamageLv = 0;
        Data.sorcererAttackSpeedLv = 0;
        ToField();
        Play.Wait(15);
        Assert.Equal("Stage Lost", Text("textStageEndIndication"));
        // A loss lowers level 5 to 4, thirty more seconds still leave it at 4 - 1, and a second
        // press of UnlockWave fails.
        Assert.Equal("4 - 1", Text("textWave"));
        Assert.Equal(4, Saved("waveLevel"));
        Play.Wait(30);
        Assert.Equal("4 - 1", Text("textWave"));
        Assert.True(Play.Press("UnlockWave"));
        Assert.False(Play.Press("UnlockWave"));
        Play.Press("OpenUIClose");
        Play.Press("GoToCamp");

        // A loss at the first wave keeps it at 1 - 1
        Data.waveLevel = 1;
        // With no sorcerers the wave is lost.
        Data.nbSorcerer = 0;
        ToField();
        Play.Wait(25);
        Assert.Equal("Stage Lost", Text("textStageEndIndication"));
        Assert.Equal("1 - 1", Text("textWave"));
        Assert.Equal((1, 1), (Saved("waveLevel"), Saved("waveStage")));
    }

    [Fact]
    public void SpeedGame_X2AtStage5_SpeedsTurretsAndEnemies_PressAgainResets()
    {
        Data.waveStage = 5;
        ToField();
        // At stage 5 X4 cannot be pressed, while X2 can be pressed after one second.
        Assert.False(Play.Press("speedGameX4"));
        Play.Wait(1);
        Assert.True(Play.Press("speedGameX2"));
        Assert.Equal(2, Manager.turretList[0].speedGame);
        Assert.All(Manager.enemyList, e => Assert.Equal(2f, e.GetComponent<Enemy>().speed));
        Assert.True(Shown("speedGameActivated"));

        Play.Press("speedGameX2");
        Assert.Equal(1, Manager.turretList[0].speedGame);
        Assert.All(Manager.enemyList, e => Assert.Equal(1f, e.GetComponent<Enemy>().speed));
        Assert.False(Shown("speedGameActivated"));
    }

    [Fact]
    public void Menu_OpensAndCloses_GoToCampSavesAndKeepsData()
    {
        // BuildCamp adds a new Data on every camp build, so the single-Data check shows that the
        // Data kept from the field is the one left after the return.
        Data kept = Data;
        kept.sorcererDamageLv = 100;
        ToField();
        Play.Press("OpenUIClose");
        Assert.True(Shown("UIClose"));
        Play.Press("CloseUIClose");
        Assert.False(Shown("UIClose"));

        Play.Wait(5);
        string gold = Text("textGold");
        Play.Press("OpenUIClose");
        Play.Press("GoToCamp");
        Play.Wait(0.02f);
        Assert.Equal("CampScene", Host.ActiveScene);
        Assert.Same(kept, Assert.Single(Object.FindObjectsOfType<Data>()));
        Assert.Equal(gold, kept.gold.ToString());
        Assert.Equal(kept.gold, Saved("gold"));
    }

    [Fact]
    public void TurretIaLevel1_SkipsSpentEnemies_ChainHits2PlusLightningChainLv()
    {
        Data.iaType01Lv = 1;
        Data.sorcererDamageLv = 2;
        Data.sorcererAttackSpeedLv = 90;
        ToField();
        Play.Wait(2.3f);
        // With IaType01 level 1, the lone enemy already has fictive life 0 and no second bolt has
        // been fired at it.
        Assert.Equal(0, Assert.Single(Manager.enemyList).GetComponent<Enemy>().fictiveLife);
        Assert.Equal(1, Count<FireBolt>());
        Play.Press("OpenUIClose");
        Play.Press("GoToCamp");

        Data.iaType01Lv = 0;
        Data.sorcererDamageLv = 0;
        Data.sorcererAttackSpeedLv = 0;
        Data.waveStage = 10;
        Data.lightningChainLv = 1;
        Data.turretList[0].attackType = Data.AttackType.lightningChain;
        ToField();
        Play.Wait(1.3f);
        Assert.True(Manager.enemyList.Count > 4);
        // A chain at lightningChainLv 1 hits 2 + 1 = 3 enemies, the only ones with fictive life
        // under 30.
        Assert.Equal(3, Manager.enemyList.Count(e => e.GetComponent<Enemy>().fictiveLife < 30));
    }

    [Fact]
    public void FireBolt_ReachingADestroyedEnemy_DoesNotHitItAgain()
    {
        Data.sorcererDamageLv = 100;
        Data.sorcererAttackSpeedLv = 90;
        ToField();
        Play.Wait(3.5f);
        // Gold stays at 3 and the list empty, so a bolt that reaches a destroyed enemy gives no
        // second hit.
        Assert.Equal("3", Text("textGold"));
        Assert.Empty(Manager.enemyList);
    }
}
