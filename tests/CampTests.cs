using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CampTests : Game
{
    static PlayerCamp Player => Find<PlayerCamp>("Player");
    static Vector3 Cam => Camera.main.transform.position;

    [Fact]
    public void Movement_ClickWalksThere_CameraFollowsWithinBounds_WallStops()
    {
        Play.Click(0, -5);
        Play.Wait(2);
        Assert.Equal(new Vector3(0, -5, 0), Player.transform.position);
        Assert.Equal(new Vector3(0, -5, -10), Cam);

        // Clicks are read relative to the camera. With the camera at y = -5, a click at (0, -5)
        // sends the player to y = -10.
        Play.Click(0, -5);
        Play.Wait(2);
        Assert.Equal(new Vector3(0, -10, 0), Player.transform.position);
        // The camera stops following at y = -6.5 while the player is at -10.
        Assert.Equal(-6.5f, Cam.y);

        Play.Click(30, -3.5f);
        Play.Wait(8);
        // The wall at x = 20 is 1 wide, as is the player, so the player stops near x = 19. The
        // camera stops at x = 10.5.
        Assert.InRange(Player.transform.position.x, 18.9f, 19.2f);
        Assert.Equal(10.5f, Cam.x);
    }

    [Fact]
    public void Obelisk_ShowsWave_BackCampLetsWalk_GoFieldLoadsField()
    {
        Data.waveLevel = 3;
        Data.waveStage = 2;
        Walk(0, 8);
        Assert.Equal("Wave 3 - 2", Text("textWave"));
        Assert.True(Player.inUI);

        Play.Press("BackCamp");
        Assert.False(Shown("ObeliskUI"));
        Walk(0, 0);
        Assert.Equal(new Vector3(0, 0, 0), Player.transform.position);

        Walk(0, 8);
        Assert.True(Play.Press("GoField"));
        Assert.Equal("FieldScene", Host.ActiveScene);
    }

    [Fact]
    public void GeneralUpgrade_BuysTakeCostRaiseLevelAndSave_UnaffordableHidden()
    {
        Data.gold = 100;
        Walk(-8, 4);
        Assert.Equal("100", Text("textGold"));
        // 100 gold does not buy a sorcerer. The later buy at 1000 leaves 500.
        Assert.False(Play.Press("SorcererAdd"));

        Assert.True(Play.Press("UpgradeDamage"));
        Assert.True(Play.Press("UpgradeAttackSpeed"));
        Assert.True(Play.Press("UpgradeLife"));
        // The three first buys cost 25 together, leaving 75.
        Assert.Equal("75", Text("textGold"));
        Assert.Equal(("Lv.1", "20"), (Text("textDamageLv"), Text("textDamageCost")));
        Assert.Equal(("Lv.1", "30"), (Text("textAttackSpeedLv"), Text("textAttackSpeedCost")));
        Assert.Equal(("Lv.1", "10"), (Text("textLifeBaseLv"), Text("textLifeBaseCost")));
        Assert.Equal((75, 1, 1, 1), (Saved("gold"), Saved("sorcererDamageLv"), Saved("sorcererAttackSpeedLv"), Saved("lifeBaseLv")));

        Play.Press("Close");
        Data.gold = 1000;
        // Walking off and back reopens the panel, so it is rebuilt with the new gold.
        Walk(-8, 0);
        Walk(-8, 4);
        Assert.True(Play.Press("SorcererAdd"));
        Assert.Equal((2, 2, 500), (Data.nbSorcerer, Data.turretList.Count, Saved("gold")));

        Play.Press("Close");
        Assert.False(Player.inUI);
        Walk(-8, 0);
        Assert.Equal(new Vector3(-8, 0, 0), Player.transform.position);
    }

    [Fact]
    public void GeneralUpgrade_MaxCaps_AndButtonsInHiddenRowsDoNothing()
    {
        Data.gold = 1000;
        Walk(-8, 4);
        Assert.False(Play.Press("UpgradeLightningChain"));
        Play.Press("Close");

        // These values are the caps: attack speed 90, seven sorcerers and lightning chain 5 all
        // show "Max".
        Data.sorcererAttackSpeedLv = 90;
        Data.nbSorcerer = 7;
        Data.lightningChainLv = 5;
        Data.gold = 10000000;
        Walk(-8, 0);
        Walk(-8, 4);
        Assert.Equal(("Max", "Max", "Max"), (Text("textAttackSpeedCost"), Text("textSorcererAddCost"), Text("textLightningChainCost")));
        Assert.False(Play.Press("UpgradeAttackSpeed"));
        Assert.False(Play.Press("SorcererAdd"));
        Assert.False(Play.Press("UpgradeLightningChain"));
        Assert.True(Play.Press("UpgradeDamage"));
    }

    [Fact]
    public void SpellMarchant_BuysShowActive_ThenLightningChainRowsAppear()
    {
        Data.gold = 200000;
        Walk(8, 4);
        Assert.True(Play.Press("BuyIaType01"));
        Assert.True(Play.Press("BuyLightningChain"));
        // The two spells cost 150000 together, leaving 50000.
        Assert.Equal(("50000", "Active", "Active"), (Text("textGold"), Text("textIaType1Cost"), Text("textlightningChainCost")));
        Assert.Equal((50000, 1, 1), (Saved("gold"), Saved("iaType01Lv"), Saved("lightningChainLv")));
        Assert.False(Shown("BuyIaType01"));
        Play.Press("Close");

        Walk(-8, 4);
        Assert.Equal("Lv.1", Text("textLightningChainLv"));
        Play.Press("Close");
        Walk(-8, 0);
        Walk(-8, -6);
        Walk(0, -38);
        Assert.True(Shown("SetAttack1"));
    }

    [Fact]
    public void SorcererRoom_DoorWarpsIn_DeskSetsAttack_WayBackWarpsOut()
    {
        Data.nbSorcerer = 2;
        // A second sorcerer needs its own turretList entry before the desk can show slot 1.
        Data.turretList.Add(new Data.Turret());
        Data.lightningChainLv = 1;
        Walk(-8, -6);
        Assert.Equal(new Vector3(0.5f, -45, 0), Player.transform.position);
        Assert.True(Player.inRoom);

        Walk(0, -38);
        // Inside the room, the camera sits on the room's centre.
        Assert.Equal(new Vector3(0, -40, -10), Cam);
        Assert.True(Shown("SelectSorcered1"));
        Assert.False(Shown("SelectSorcered2"));
        Play.Press("SelectSorcered1");
        Play.Press("SetAttack1");
        Assert.Equal(Color.green, Find<Image>("SelectSorcered1").color);
        Assert.Equal(Data.AttackType.lightningChain, Data.turretList[1].attackType);
        Assert.Equal("lightningChain", Find<Image>("sorcAtk1").sprite.name);
        Play.Press("Close");
        // The chosen attack stays after the desk closes.
        Assert.Equal(Data.AttackType.lightningChain, Data.turretList[1].attackType);
        Assert.Equal(1, Saved("lightningChainLv"));

        Walk(0, -49);
        Assert.Equal(new Vector3(-8, -3, 0), Player.transform.position);
        Assert.False(Player.inRoom);
    }

    [Fact]
    public void ArcadePortal_OpensPanel_CloseReturns_GoToArcadeLoadsArcade()
    {
        Walk(8, -6);
        Assert.True(Shown("ArcadeWarpUI"));
        Play.Press("Close");
        Assert.False(Shown("ArcadeWarpUI"));
        Assert.False(Player.inUI);

        Walk(8, 0);
        Walk(8, -6);
        Assert.True(Play.Press("GoToArcade"));
        Assert.Equal("ArcadeScene", Host.ActiveScene);
    }
}
