/*
 * Lets the player choose an attack type for each sorcerer. Touching the object opens the panel,
 * shows one slot per sorcerer with its current attack icon, and reveals the lightning chain choice
 * once that spell is owned. SelectSorcered picks a slot, then SetAttack writes the type into
 * Data.turretList and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SorcManagement : MonoBehaviour
{
    Data data;
    public PlayerCamp player;
    public GameObject SorcManagUI;
    public List<GameObject> sorcObjs;
    public List<Image> sorcBg;
    public List<Image> sorcAtk = new List<Image>();
    public Sprite fireBolt, lightningChain;
    int sorcIdSelected;
    public GameObject lightningChainObj;


    void OnCollisionEnter2D(Collision2D collision)
    {
        data = GameObject.Find("Data").GetComponent<Data>();
        player.inUI = true;
        SorcManagUI.SetActive(true);
        SetUI();
    }

    void SetUI()
    {
        // sorcObjs and sorcAtk need at least nbSorcerer entries.
        for (int i = 0; i < data.nbSorcerer; i++)
        {
            sorcObjs[i].SetActive(true);
            if (data.turretList[i].attackType == Data.AttackType.fireBolt)
            {
                sorcAtk[i].sprite = fireBolt;
            }
            else if (data.turretList[i].attackType == Data.AttackType.lightningChain)
            {
                sorcAtk[i].sprite = lightningChain;
            }
        }
        if (data.lightningChainLv > 0)
        {
            lightningChainObj.SetActive(true);
        }
    }

    public void SetAttack(int idAttack)
    {
        // The int follows the enum order: 0 is fireBolt and 1 is lightningChain. Before any
        // selection, sorcIdSelected is 0, the first sorcerer.
        data.turretList[sorcIdSelected].attackType = (Data.AttackType)idAttack;
        switch (idAttack)
        {
            case 0:
                sorcAtk[sorcIdSelected].sprite = fireBolt;
                break;
            case 1:
                sorcAtk[sorcIdSelected].sprite = lightningChain;
                break;
        }
        data.SaveInJson();
    }

    public void SelectSorcered(int id)
    {
        ResetBg();
        // Only one slot stays highlighted: every background turns black before the chosen one
        // turns green.
        sorcBg[id].color = Color.green;
        sorcIdSelected = id;
    }

    void ResetBg()
    {
        foreach (var Obj in sorcBg)
        {
            Obj.color = Color.black;
        }
    }

    public void Close()
    {
        data.SaveInJson();
        player.inUI = false;
        SorcManagUI.SetActive(false);
    }
}
