/*
 * Checks the save file without a scene. A Data made in a fresh temporary folder starts with
 * new-game values, and after SaveInJson and Host.Reset a new Data in the same folder reads the
 * values back. The tests run one at a time because they share Host state and
 * Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
    static Data NewData()
    {
        Data data = new GameObject("Data").AddComponent<Data>();
        // The values are read only after one frame has run.
        Host.Frame();
        return data;
    }

    [Fact]
    public void SaveJob_NewGameDefaults_ThenSavedValuesReadBack()
    {
        Host.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Data data = NewData();
        Assert.Equal((1, 1, 0, 1), (data.waveLevel, data.waveStage, data.gold, data.nbSorcerer));
        Assert.Equal(Data.AttackType.fireBolt, Assert.Single(data.turretList).attackType);

        data.waveLevel = 4;
        data.waveStage = 2;
        data.gold = 1234;
        data.lightningChainLv = 1;
        data.nbSorcerer = 2;
        data.turretList.Add(new Data.Turret { attackType = Data.AttackType.lightningChain });
        data.SaveInJson();

        // persistentDataPath is kept, so the new Data finds the file just written.
        Host.Reset();
        Data read = NewData();
        Assert.Equal((4, 2, 1234, 2, 1), (read.waveLevel, read.waveStage, read.gold, read.nbSorcerer, read.lightningChainLv));
        Assert.Equal(Data.AttackType.lightningChain, read.turretList[1].attackType);
    }
}
