/*
 * Keeps the player's saved progress and camp upgrades in one Data object that lives on across
 * scene loads. It reads gameData.json from the persistent data path in Start, and SaveInJson
 * writes it back. Other scripts find the object by the name "Data", change its public fields
 * directly, then call SaveInJson. The nested GameData class is the shape stored on disk, and each
 * Turret entry holds one sorcerer's attack type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Data : MonoBehaviour
{
    // Stats joueur //
    [NonSerialized] public int waveLevel;
    [NonSerialized] public int waveStage;
    [NonSerialized] public int gold;
    [NonSerialized] public int sorcererDamageLv;
    [NonSerialized] public int sorcererAttackSpeedLv;
    [NonSerialized] public int lifeBaseLv;
    [NonSerialized] public int nbSorcerer;
    [NonSerialized] public int iaType01Lv;
    [NonSerialized] public int lightningChainLv;
    [NonSerialized] public List<Turret> turretList; // défini la liste des tourelle
    // ======== //

    private void Start()
    {
        // Empecher que GameData se spawn à chaque changement de scène //
        if (FindObjectsOfType<Data>().Length > 1)
        {
            // A copy that arrives with a later scene sees the persisted Data as well, so the count
            // is above one and the newcomer removes its own object.
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
        string path = Path.Combine(Application.persistentDataPath, "gameData.json");
        // ======= //
        // Lire le fichier Json et le conserver //
        if (File.Exists(path))
        {
            string json = File.ReadAllText (path);
            // A field missing from the JSON keeps its default 0, which the checks below handle.
            GameData datas = JsonUtility.FromJson<GameData>(json);
            // A stored 0 counts as unset: waveLevel, waveStage and nbSorcerer fall back to 1, so a
            // file with waveLevel 0 loads as wave 1. For the other fields both branches give the
            // same value.
            waveLevel = (datas.waveLevel != 0) ? datas.waveLevel : 1;
            waveStage = (datas.waveStage != 0) ? datas.waveStage : 1;
            gold = (datas.gold != 0) ? datas.gold : 0;
            sorcererDamageLv = (datas.sorcererDamageLv != 0) ? datas.sorcererDamageLv : 0;
            sorcererAttackSpeedLv = (datas.sorcererAttackSpeedLv != 0) ? datas.sorcererAttackSpeedLv : 0;
            lifeBaseLv = (datas.lifeBaseLv != 0) ? datas.lifeBaseLv : 0;
            nbSorcerer = (datas.nbSorcerer != 0) ? datas.nbSorcerer : 1;
            iaType01Lv = (datas.iaType01Lv != 0) ? datas.iaType01Lv : 0;
            lightningChainLv = (datas.lightningChainLv != 0) ? datas.lightningChainLv : 0;
            turretList = new List<Turret>();
            // A null or empty saved list is rebuilt with one default Turret per sorcerer
            // (fireBolt). This keeps turretList[i] valid for every i below nbSorcerer, which
            // SorcManagement and GameManager index.
            if (datas.turretList != null && datas.turretList.Count > 0)
            {
                turretList = datas.turretList;
            }
            else
            {
                for (int i = 0; i < nbSorcerer; i++)
                {
                    turretList.Add(new Turret());
                }
            }
        }
        // Si le fichier n'existe pas en gère les valeurs //
        else
        {
            // First run: wave 1-1, no gold, one sorcerer and no upgrades.
            waveLevel = 1;
            waveStage = 1;
            gold = 0;
            nbSorcerer = 1;
            sorcererDamageLv = 0;
            sorcererAttackSpeedLv = 0;
            lifeBaseLv = 0;
            iaType01Lv = 0;
            lightningChainLv = 0;
            turretList = new List<Turret>();
            for (int i = 0; i < nbSorcerer; i++)
                {
                    turretList.Add(new Turret());
                }
        }
        // ======== //
    }
    // Sauvegarde dans le fichier de sauvegarde GameData sur l'ordi
    public void SaveInJson() 
    {
        // Copies every field into a fresh GameData and overwrites the whole file; nothing is
        // merged with the old contents.
        string json = JsonUtility.ToJson(new GameData {
            waveLevel = waveLevel, 
            waveStage = waveStage,
            gold = gold, 
            lifeBaseLv = lifeBaseLv, 
            sorcererDamageLv = sorcererDamageLv,
            sorcererAttackSpeedLv = sorcererAttackSpeedLv, 
            nbSorcerer = nbSorcerer,
            iaType01Lv = iaType01Lv,
            lightningChainLv = lightningChainLv,
            turretList = turretList});

        string path = Path.Combine(Application.persistentDataPath, "gameData.json");
        File.WriteAllText(path, json);
    }
    // Création de la classe structuré GameData si besoin de créer de nouvelle sauvegarde en Json par exemple
    [Serializable] 
    class GameData 
    {
        /// <summary>
        /// The field names are the JSON keys, so renaming one makes old saves read that value back
        /// as 0.
        /// </summary>
        public int waveLevel;
        public int waveStage;
        public int gold;
        public int lifeBaseLv;
        public int sorcererDamageLv;
        public int sorcererAttackSpeedLv;
        public int nbSorcerer;
        public int iaType01Lv; // spell invoke type 1
        public int lightningChainLv;
        public List<Turret> turretList;
    }

[Serializable]
public class Turret
{
    /// <summary>
    /// A new Turret defaults to fireBolt, the enum's first member.
    /// </summary>
    public AttackType attackType;
}

public enum AttackType
{
    fireBolt,
    lightningChain
}
}
