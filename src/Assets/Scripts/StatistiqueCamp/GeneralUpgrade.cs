/*
 * Runs the camp's upgrade shop. Touching this object opens the panel, stops player movement
 * through inUI and prices each upgrade from the levels stored in Data. Each Upgrade method spends
 * the displayed cost, raises one level, reprices it with the same formula and re-runs
 * ButtonVisible. ButtonVisible shows a buy button only when gold strictly exceeds the price and
 * the cap is not reached, then saves Data. The lightning chain row appears only after
 * SpellMarchant has sold that spell.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GeneralUpgrade : MonoBehaviour
{
    public GameObject generalUpgradeUI;
    Data data;
    public PlayerCamp player;
    public GameObject lightningChain;
    public TextMeshProUGUI textGold;
    public TextMeshProUGUI textDamageCost, textAttackSpeedCost, textLifeBaseCost, textSorcererAddCost, textLightningChainCost;
    public TextMeshProUGUI textDamageLv, textAttackSpeedLv, textLifeBaseLv, textSorcererAddLv, textLightningChainLv;
    int damageCost, attackSpeedCost, lifeBaseCost, sorcererAddCost, lightningChainCost;
    public GameObject damageUpgrade, attackSpeedUpgrade, lifeUpgrade, sorcererUpgrade, lightningChainUpgrade;

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Looked up by name on each contact, because the persistent Data object comes from an
        // earlier scene.
        data = GameObject.Find("Data").GetComponent<Data>();
        player.inUI = true;
        generalUpgradeUI.SetActive(true);
        SetValueUI();
    }

    public void Close()
    {
        player.inUI = false;
        generalUpgradeUI.SetActive(false);
    }

    public void SetValueUI()
    {
        // Prices at level 3: damage 10+30 = 40, attack speed 10+60 = 70, life 5+15 = 20. The
        // sorcerer cost is the count squared times 500, so with 2 sorcerers the third costs 2000.
        damageCost = 10 + (data.sorcererDamageLv * 10);
        attackSpeedCost = 10 + (data.sorcererAttackSpeedLv * 20);
        lifeBaseCost = 5 + (data.lifeBaseLv * 5);
        sorcererAddCost = (data.nbSorcerer * 500 * data.nbSorcerer);

        textGold.text = data.gold.ToString();
        textDamageCost.text = damageCost.ToString();
        textAttackSpeedCost.text = attackSpeedCost.ToString();
        textLifeBaseCost.text = lifeBaseCost.ToString();
        textSorcererAddCost.text = sorcererAddCost.ToString();

        textDamageLv.text = "Lv." + data.sorcererDamageLv.ToString();
        textAttackSpeedLv.text = "Lv." + data.sorcererAttackSpeedLv.ToString();
        textLifeBaseLv.text = "Lv." + data.lifeBaseLv.ToString();
        textSorcererAddLv.text = "Nb." + data.nbSorcerer.ToString();

        // The lightning chain row is shown and priced only once the spell is owned; at level 2 it
        // costs 100000.
        if (data.lightningChainLv > 0)
        {
            lightningChain.SetActive(true);
            lightningChainCost = data.lightningChainLv * 50000;
            textLightningChainCost.text = lightningChainCost.ToString();
            textLightningChainLv.text = "Lv." + data.lightningChainLv.ToString();
        }

        ButtonVisible();
    }

    void ButtonVisible()
    {
        // Gold must strictly exceed the cost, so exactly 40 gold does not buy a 40-gold upgrade.
        if (data.gold > damageCost) // si le joueur a l'argent requis pour acheter l'amélioration
        {
            damageUpgrade.SetActive(true);
        }
        else
        {
            damageUpgrade.SetActive(false);
        }

        // Caps are level 90 for attack speed, 7 sorcerers and level 5 for lightning chain; at a
        // cap the cost text reads Max.
        if (data.gold > attackSpeedCost && data.sorcererAttackSpeedLv < 90) // si le joueur a l'argent requis pour acheter l'amélioration et qu'il ne l'a pas au maximum
        {
            attackSpeedUpgrade.SetActive(true);
        }
        else // si le joueur a l'argent requis mais déjà l'amélioration maximale
        {
            if (data.sorcererAttackSpeedLv >= 90)
                {
                    textAttackSpeedCost.text = "Max";
                }
            attackSpeedUpgrade.SetActive(false);
        }

        if (data.gold > lifeBaseCost)
        {
            lifeUpgrade.SetActive(true);
        }
        else
        {
            lifeUpgrade.SetActive(false);
        }

        if (data.gold > sorcererAddCost && data.nbSorcerer < 7) // si le joueur a l'argent requis pour acheter l'amélioration et qu'il ne l'a pas au maximum
        {
            sorcererUpgrade.SetActive(true);
        }
        else // si le joueur a l'argent requis mais déjà l'amélioration maximale
        {
            if (data.nbSorcerer >= 7)
                {
                    textSorcererAddCost.text = "Max";
                }
            sorcererUpgrade.SetActive(false);
        }

        if (data.gold > lightningChainCost && data.lightningChainLv < 5) // si le joueur a l'argent requis pour acheter l'amélioration et qu'il ne l'a pas au maximum
        {
            lightningChainUpgrade.SetActive(true);
        }
        else // si le joueur a l'argent requis mais déjà l'amélioration maximale
        {
            if (data.lightningChainLv >= 5)
                {
                    textLightningChainCost.text = "Max";
                }
            lightningChainUpgrade.SetActive(false);
        }

        // Runs after every panel opening and every purchase, so each one writes the save file.
        data.SaveInJson();
    }

    public void UpgradeLife()
    {
        // Gold is not rechecked here; the method relies on ButtonVisible having hidden the button
        // when gold is short.
        data.gold -= lifeBaseCost;
        data.lifeBaseLv ++;
        lifeBaseCost = 5 + (data.lifeBaseLv * 5);
        textLifeBaseCost.text = lifeBaseCost.ToString();
        textGold.text = data.gold.ToString();
        textLifeBaseLv.text = "Lv." + data.lifeBaseLv.ToString();
        ButtonVisible();
    }

    public void UpgradeAttackSpeed()
    {
        data.gold -= attackSpeedCost;
        data.sorcererAttackSpeedLv ++;
        attackSpeedCost = 10 + (data.sorcererAttackSpeedLv * 20);
        textGold.text = data.gold.ToString();
        textAttackSpeedCost.text = attackSpeedCost.ToString();
        textAttackSpeedLv.text = "Lv." + data.sorcererAttackSpeedLv.ToString();
        ButtonVisible();
    }

    public void UpgradeDamage()
    {
        data.gold -= damageCost;
        data.sorcererDamageLv ++;
        damageCost = 10 + (data.sorcererDamageLv * 10);
        textGold.text = data.gold.ToString();
        textDamageCost.text = damageCost.ToString();
        textDamageLv.text = "Lv." + data.sorcererDamageLv.ToString();
        ButtonVisible();
    }

    public void SorcererAdd()
    {
        data.gold -= sorcererAddCost;
        data.nbSorcerer ++;
        // Adds a fireBolt Turret so turretList keeps one entry per sorcerer for SorcManagement and
        // GameManager, which index it up to nbSorcerer.
        Data.Turret newTurretData = new Data.Turret();
        data.turretList.Add(newTurretData);
        sorcererAddCost = (data.nbSorcerer * 500 * data.nbSorcerer);
        textGold.text = data.gold.ToString();
        textSorcererAddCost.text = sorcererAddCost.ToString();
        textSorcererAddLv.text = "Nb." + data.nbSorcerer.ToString();
        ButtonVisible();
    }

    public void UpgradeLightningChain()
    {
        data.gold -= lightningChainCost;
        data.lightningChainLv ++;
        // Same formula as SetValueUI: level 2 gives 100000.
        lightningChainCost = 50000 * data.lightningChainLv;
        textGold.text = data.gold.ToString();
        textLightningChainCost.text = lightningChainCost.ToString();
        textLightningChainLv.text = "Lv." + data.lightningChainLv.ToString();
        ButtonVisible();
    }
}
