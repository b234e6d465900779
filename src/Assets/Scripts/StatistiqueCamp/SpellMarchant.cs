/*
 * Sells two one-time spells at fixed prices: 50000 for iaType01 and 100000 for lightning chain.
 * Buying sets the spell's level to 1 and its label to Active. ButtonVisible shows a buy button
 * only while the spell is unowned and gold strictly exceeds its price, and saves Data every time
 * it runs. Owning lightning chain unlocks its level-ups in GeneralUpgrade and its choice in
 * SorcManagement.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SpellMarchant : MonoBehaviour
{
    Data data;
    public PlayerCamp player;
    public GameObject SpellMarchandUI;
    public TextMeshProUGUI textGold;
    int iaType1Cost;
    public TextMeshProUGUI textIaType1Cost;
    public GameObject iaType01Buy;
    int lightningChainCost;
    public TextMeshProUGUI textlightningChainCost;
    public GameObject lightningChainBuy;


    void OnCollisionEnter2D(Collision2D collision)
    {
        data = GameObject.Find("Data").GetComponent<Data>();
        player.inUI = true;
        SpellMarchandUI.SetActive(true);
        SetValueUI();
    }

    public void SetValueUI()
    {
        textGold.text = data.gold.ToString();
        iaType1Cost = 50000;
        textIaType1Cost.text = iaType1Cost.ToString();
        if (data.iaType01Lv == 1)
        {
            textIaType1Cost.text = "Active";
        }
        lightningChainCost = 100000;
        textlightningChainCost.text = lightningChainCost.ToString();
        // Uses >= 1 because GeneralUpgrade can raise lightningChainLv above 1, and any level
        // counts as owned.
        if (data.lightningChainLv >= 1)
        {
            textlightningChainCost.text = "Active";
        }

        ButtonVisible();
    }

    void ButtonVisible()
    {
        if (data.gold > iaType1Cost && data.iaType01Lv == 0)
        {
            iaType01Buy.SetActive(true);
        }
        else
        {
            iaType01Buy.SetActive(false);
        }

        if (data.gold > lightningChainCost && data.lightningChainLv == 0)
        {
            lightningChainBuy.SetActive(true);
        }
        else
        {
            lightningChainBuy.SetActive(false);
        }

        data.SaveInJson();
    }

    public void BuyIaType01()
    {
        // No gold check here; the button is visible only when the spell is affordable and unowned.
        data.gold -= iaType1Cost;
        data.iaType01Lv = 1;
        textGold.text = data.gold.ToString();
        textIaType1Cost.text = "Active";

        ButtonVisible();
    }

    public void BuyLightningChain()
    {
        data.gold -= lightningChainCost;
        data.lightningChainLv = 1;
        textGold.text = data.gold.ToString();
        textlightningChainCost.text = "Active";

        ButtonVisible();
    }

    public void Close()
    {
        player.inUI = false;
        SpellMarchandUI.SetActive(false);
    }
}
