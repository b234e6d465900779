// The host's part of the three scenes: the objects each scene holds, with their public fields set
// as the scene's inspector would. Missing art is a plain Sprite with a name.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code: every builder creates GameObjects by name, adds the
/// scripts' components and fills their public fields, and the tests later find many of these
/// objects by the same names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host keeps each builder under its scene name, and SceneManager.LoadScene passes its name on
    /// to Host.LoadScene, so these three strings must match the names the scripts and tests load.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("CampScene", BuildCamp);
        Host.RegisterScene("FieldScene", BuildField);
        Host.RegisterScene("ArcadeScene", BuildArcade);
    }

    // Camp layout: obelisk (0, 8), general upgrade (-8, 4), spell merchant (8, 4), sorcerer room door (-8, -6),
    // arcade portal (8, -6), walls at x = ±20 and y = ±12; the sorcerer room lies apart, around (0, -40).
    static void BuildCamp()
    {
        // The tests reach this object through GameObject.Find("Data"), so its name matters; every
        // camp build adds a new one.
        new GameObject("Data").AddComponent<Data>();
        // The tests' Walk takes the main camera's x and y away from each click; the sorcerer-room
        // door is given this camera's GameObject.
        Camera cam = MainCamera();
        GameObject playerObj = Obj("Player", 0, 0);
        Box(playerObj, 1, 1);
        PlayerCamp player = playerObj.AddComponent<PlayerCamp>();
        player.mainCamera = cam;
        // The horizontal walls, 41 wide, span x from -20.5 to 20.5 and so cover the outer edges of
        // the side walls at x = ±20; the side walls, 23 tall, span y from -11.5 to 11.5 and meet
        // the inner edges of the horizontal walls at y = ±12.
        Box(Obj("Wall", 0, 12), 41, 1);
        Box(Obj("Wall", 0, -12), 41, 1);
        Box(Obj("Wall", -20, 0), 1, 23);
        Box(Obj("Wall", 20, 0), 1, 23);

        GameManagerCamp manager = Obj("GameManager", 0, 0).AddComponent<GameManagerCamp>();
        manager.player = player;
        // The manager and the obelisk share one hidden panel that holds the GoField and BackCamp
        // buttons, so neither button can be pressed until the panel is shown; the tests' ToField
        // walks to (0, 8) and then presses GoField.
        GameObject obeliskUI = Panel("ObeliskUI");
        manager.obeliskUI = obeliskUI;
        ObeliskWarp obelisk = Building("Obelisk", 0, 8).AddComponent<ObeliskWarp>();
        obelisk.obeliskUI = obeliskUI;
        obelisk.player = player;
        obelisk.textWave = Text("textWave", obeliskUI);
        // A method group such as manager.GoField becomes the Action that ButtonObj adds as the
        // click listener, so each bound method takes no arguments.
        ButtonObj("GoField", obeliskUI, manager.GoField);
        ButtonObj("BackCamp", obeliskUI, manager.BackCamp);

        GeneralUpgrade upgrade = Building("GeneralUpgrade", -8, 4).AddComponent<GeneralUpgrade>();
        GameObject upgradeUI = Panel("GeneralUpgradeUI");
        upgrade.generalUpgradeUI = upgradeUI;
        upgrade.player = player;
        upgrade.textGold = Text("textGold", upgradeUI);
        upgrade.textDamageCost = Text("textDamageCost", upgradeUI);
        upgrade.textDamageLv = Text("textDamageLv", upgradeUI);
        upgrade.damageUpgrade = ButtonObj("UpgradeDamage", upgradeUI, upgrade.UpgradeDamage);
        upgrade.textAttackSpeedCost = Text("textAttackSpeedCost", upgradeUI);
        upgrade.textAttackSpeedLv = Text("textAttackSpeedLv", upgradeUI);
        upgrade.attackSpeedUpgrade = ButtonObj("UpgradeAttackSpeed", upgradeUI, upgrade.UpgradeAttackSpeed);
        upgrade.textLifeBaseCost = Text("textLifeBaseCost", upgradeUI);
        upgrade.textLifeBaseLv = Text("textLifeBaseLv", upgradeUI);
        upgrade.lifeUpgrade = ButtonObj("UpgradeLife", upgradeUI, upgrade.UpgradeLife);
        upgrade.textSorcererAddCost = Text("textSorcererAddCost", upgradeUI);
        upgrade.textSorcererAddLv = Text("textSorcererAddLv", upgradeUI);
        upgrade.sorcererUpgrade = ButtonObj("SorcererAdd", upgradeUI, upgrade.SorcererAdd);
        // This sub-panel is hidden on its own as well, so showing the upgrade panel still leaves
        // the lightning-chain cost, level and button hidden.
        upgrade.lightningChain = Panel("LightningChain", upgradeUI);
        upgrade.textLightningChainCost = Text("textLightningChainCost", upgrade.lightningChain);
        upgrade.textLightningChainLv = Text("textLightningChainLv", upgrade.lightningChain);
        upgrade.lightningChainUpgrade = ButtonObj("UpgradeLightningChain", upgrade.lightningChain, upgrade.UpgradeLightningChain);
        ButtonObj("Close", upgradeUI, upgrade.Close);

        SpellMarchant merchant = Building("SpellMarchant", 8, 4).AddComponent<SpellMarchant>();
        GameObject merchantUI = Panel("SpellMarchandUI");
        merchant.SpellMarchandUI = merchantUI;
        merchant.player = player;
        merchant.textGold = Text("textGold", merchantUI);
        merchant.textIaType1Cost = Text("textIaType1Cost", merchantUI);
        merchant.iaType01Buy = ButtonObj("BuyIaType01", merchantUI, merchant.BuyIaType01);
        merchant.textlightningChainCost = Text("textlightningChainCost", merchantUI);
        merchant.lightningChainBuy = ButtonObj("BuyLightningChain", merchantUI, merchant.BuyLightningChain);
        ButtonObj("Close", merchantUI, merchant.Close);

        // The room lies outside the walls at y = ±12. The exit's target, (-8, -3), is three units
        // above the door, so a 1×1 player there (y from -3.5 to -2.5) does not touch the door's
        // 2×2 box (y from -7 to -5).
        GameObject room = Obj("SorcRoom", 0, -40);
        GameObject outside = Obj("SorcDoorOutside", -8, -3);
        WarpToSorcManag door = Building("WarpToSorcManag", -8, -6).AddComponent<WarpToSorcManag>();
        door.player = playerObj;
        door.cam = cam.gameObject;
        door.targetZone = room.transform;
        WarpToSorcManagBat exit = Building("WarpToSorcManagBat", 0, -49).AddComponent<WarpToSorcManagBat>();
        exit.player = playerObj;
        exit.targetZone = outside.transform;

        SorcManagement desk = Building("SorcManagement", 0, -38).AddComponent<SorcManagement>();
        GameObject deskUI = Panel("SorcManagUI");
        desk.SorcManagUI = deskUI;
        desk.player = player;
        desk.fireBolt = Art("fireBolt");
        desk.lightningChain = Art("lightningChain");
        desk.sorcObjs = new List<GameObject>();
        desk.sorcBg = new List<Image>();
        // Seven slots, matching the seven turret spawn points of the field scene.
        for (int i = 0; i < 7; i++)
        {
            // The lambda needs a copy made in each pass: a C# for loop shares one variable across
            // its iterations, so capturing i would make every slot call SelectSorcered(7).
            int id = i;
            GameObject slot = Panel("Sorcerer" + i, deskUI);
            GameObject select = ButtonObj("SelectSorcered" + i, slot, () => desk.SelectSorcered(id));
            // Each slot ends up with two images: the select object's own Image, kept in sorcBg,
            // and this child Image, which replaces it as the button's image and is kept in
            // sorcAtk.
            Image atk = Obj("sorcAtk" + i, 0, 0, select).AddComponent<Image>();
            select.GetComponent<Button>().image = atk;
            desk.sorcObjs.Add(slot);
            desk.sorcBg.Add(select.GetComponent<Image>());
            desk.sorcAtk.Add(atk);
        }
        ButtonObj("SetAttack0", deskUI, () => desk.SetAttack(0));
        desk.lightningChainObj = Panel("LightningChainAttack", deskUI);
        // SetAttack(1) sits inside the hidden LightningChainAttack panel, so until that panel is
        // shown only SetAttack(0) can be reached.
        ButtonObj("SetAttack1", desk.lightningChainObj, () => desk.SetAttack(1));
        ButtonObj("Close", deskUI, desk.Close);

        // The tests' ToArcade walks to this point and presses GoToArcade in the panel below.
        WarpToArcadeMode portal = Building("WarpToArcadeMode", 8, -6).AddComponent<WarpToArcadeMode>();
        portal.ArcadeWarpUI = Panel("ArcadeWarpUI");
        ButtonObj("GoToArcade", portal.ArcadeWarpUI, portal.GoToArcade);
        ButtonObj("Close", portal.ArcadeWarpUI, portal.Close);
    }

    // Field layout: enemies spawn at y = 10 between x = -4 and 4 and walk down to the barrier at y = 1.5;
    // the seven sorcerers stand at y = 0.
    static void BuildField()
    {
        // No camera and no Data are built here; the field tests change the Data built in the camp
        // before loading this scene.
        GameManager manager = Obj("GameManager", 0, 0).AddComponent<GameManager>();
        GameObject enemyPrefab = Host.Prefab("Enemy");
        Enemy enemy = enemyPrefab.AddComponent<Enemy>();
        enemy.deathSlime = Host.Prefab("DeathSlime");
        enemy.warp = Host.Prefab("Warp");
        manager.EnemyToSpawn = enemyPrefab;
        manager.minSpawnX = Obj("minSpawnX", -4, 10);
        manager.maxSpawnX = Obj("maxSpawnX", 4, 10);
        manager.spawnY = Obj("spawnY", 0, 10);
        manager.enemyList = new List<GameObject>();
        // A null parent leaves these texts at the root, so they are shown from the start and the
        // tests read them by name.
        manager.textLife = Text("textLife", null);
        manager.textWave = Text("textWave", null);
        manager.textGold = Text("textGold", null);
        // Both speed buttons start hidden, and each calls SpeedGame with its own factor.
        manager.speedGameX2 = ButtonObj("speedGameX2", null, () => manager.SpeedGame(2));
        manager.speedGameX2.SetActive(false);
        manager.speedGameX4 = ButtonObj("speedGameX4", null, () => manager.SpeedGame(4));
        manager.speedGameX4.SetActive(false);
        manager.speedGameActivated = Panel("speedGameActivated");
        // The tests press this button by its object name, UnlockWave.
        manager.lockWaveButton = ButtonObj("UnlockWave", null, manager.UnlockWave);
        manager.lockWaveButton.SetActive(false);
        manager.stageEndIndication = Panel("stageEndIndication");
        manager.textStageEndIndication = Text("textStageEndIndication", manager.stageEndIndication);

        // One turret prefab carries both projectile prefabs, each at bullet speed 10.
        GameObject turretPrefab = Host.Prefab("Turret");
        Turret turret = turretPrefab.AddComponent<Turret>();
        turret.fireBolt = Host.Prefab("FireBolt");
        FireBolt fireBolt = turret.fireBolt.AddComponent<FireBolt>();
        fireBolt.speedBullet = 10;
        fireBolt.fireExplosion = Host.Prefab("FireExplosion");
        turret.lightningChain = Host.Prefab("LightningChain");
        LightingChain chain = turret.lightningChain.AddComponent<LightingChain>();
        chain.speedBullet = 10;
        chain.lightningExplosion = Host.Prefab("LightningExplosion");
        manager.turret = turretPrefab;
        manager.turretList = new List<Turret>();
        manager.turretListSpawnPoint = new List<Transform>();
        for (int i = 0; i < 7; i++)
        {
            // Spawn point i sits at x = i - 3, so the seven points run from -3 (i = 0) to 3 (i =
            // 6) at y = 0, one unit apart.
            manager.turretListSpawnPoint.Add(Obj("TurretSpawnPoint" + i, i - 3, 0).transform);
        }

        UIManager ui = Obj("UIManager", 0, 0).AddComponent<UIManager>();
        // OpenUIClose stays at the root and visible, while the close and GoToCamp buttons can only
        // be reached once this hidden panel is shown.
        ui.UIClose = Panel("UIClose");
        ButtonObj("OpenUIClose", null, ui.OpenUIClose);
        ButtonObj("CloseUIClose", ui.UIClose, ui.CloseUIClose);
        ButtonObj("GoToCamp", ui.UIClose, ui.GoToCamp);
    }

    // Arcade layout: the 9×9 grid of unit squares centred on (0, 0), square i at column i % 9 and row i / 9.
    static void BuildArcade()
    {
        MainCamera();
        GameManagerArcade manager = Obj("GameManager", 0, 0).AddComponent<GameManagerArcade>();
        manager.miniQuadList = new List<GameObject>();
        for (int i = 0; i < 81; i++)
        {
            // Square i goes at world (i % 9 - 4, i / 9 - 4), so grid cell (c, r) is at (c - 4, r -
            // 4); i = 40 gives column 4, row 4, the square at (0, 0) where the player starts.
            GameObject quad = Obj("MiniQuad" + i, i % 9 - 4, i / 9 - 4);
            // Trigger colliders report overlaps in Unity without blocking movement.
            Box(quad, 1, 1).isTrigger = true;
            quad.AddComponent<MiniQuad>();
            manager.miniQuadList.Add(quad);
        }
        manager.enemyBasic = Host.Prefab("EnemyBasic");
        manager.enemyBasic.AddComponent<EnemyArcade>();
        Box(manager.enemyBasic, 0.5f, 0.5f);

        GameObject playerObj = Obj("Player", 0, 0);
        Box(playerObj, 0.5f, 0.5f);
        PlayerArcade player = playerObj.AddComponent<PlayerArcade>();
        player.fireBall = Host.Prefab("FireBall");
        FireBallArcade fireBall = player.fireBall.AddComponent<FireBallArcade>();
        fireBall.speedBullet = 8;
        fireBall.fireExplosion = Host.Prefab("FireExplosion");
        player.UIClose = Panel("UIClose");
        ButtonObj("Retry", player.UIClose, player.Retry);
        ButtonObj("GoToCamp", player.UIClose, player.GoToCamp);
        manager.player = player;

        GameObject upgradeUI = Panel("UIUpgrade");
        UIUpgrade upgrade = upgradeUI.AddComponent<UIUpgrade>();
        upgrade.player = player;
        upgrade.buttons = new List<Button>();
        upgrade.texts = new List<TextMeshProUGUI>();
        upgrade.sprites = new List<Sprite> { Art("nothing"), Art("fireball"), Art("atk"), Art("atkspd"), Art("movespd") };
        for (int i = 0; i < 3; i++)
        {
            // The three choice buttons get no listener here, because ButtonObj adds none for a
            // null action.
            upgrade.buttons.Add(ButtonObj("Choice" + i, upgradeUI, null).GetComponent<Button>());
            upgrade.texts.Add(Text("textChoice" + i, upgradeUI));
        }
        manager.uiUpgrade = upgrade;
        manager.textLevel = Text("textLevel", null);
        manager.textExp = Text("textExp", null);
        manager.imageToFill = Obj("imageToFill", 0, 0).AddComponent<Image>();
    }

    static Camera MainCamera()
    {
        GameObject cam = Obj("Main Camera", 0, 0);
        // With z = -10 the camera stands in front of every object, since Obj places them all at z
        // = 0.
        cam.transform.position = new Vector3(0, 0, -10);
        return cam.AddComponent<Camera>();
    }

    static GameObject Obj(string name, float x, float y, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        // parent?.transform gives null for a null parent, which leaves the object at the root.
        go.transform.parent = parent?.transform;
        return go;
    }

    static Collider2D Box(GameObject go, float width, float height)
    {
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector3(width, height, 0);
        return box;
    }

    static GameObject Building(string name, float x, float y)
    {
        GameObject go = Obj(name, x, y);
        // Every building gets the same 2×2 box, one unit to each side of its centre.
        Box(go, 2, 2);
        return go;
    }

    // Every panel starts hidden.
    static GameObject Panel(string name, GameObject parent = null)
    {
        GameObject panel = Obj(name, 0, 0, parent);
        // Children added later under the panel are hidden with it; the tests' Shown relies on
        // GameObject.Find, which finds no inactive object.
        panel.SetActive(false);
        return panel;
    }

    static TextMeshProUGUI Text(string name, GameObject parent)
    {
        return Obj(name, 0, 0, parent).AddComponent<TextMeshProUGUI>();
    }

    static GameObject ButtonObj(string name, GameObject parent, Action onClick)
    {
        GameObject go = Obj(name, 0, 0, parent);
        Button button = go.AddComponent<Button>();
        button.image = go.AddComponent<Image>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return go;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }
}
