/*
 * Fires at the enemies listed by the scene's GameManager on a timer, using either single fire
 * bolts or lightning chains. Start looks up the GameManager and Data objects by name, chooses the
 * targeting level and computes the firing interval from the attack speed level. Update adds up
 * elapsed time. Once the interval divided by speedGame has passed and at least one enemy exists,
 * it fires according to attackType. Level0 targets from the front of the list, while Level1 skips
 * enemies whose fictiveLife is no longer positive.
 */
using System.Collections.Generic;
using UnityEngine;

public class Turret : MonoBehaviour
{
    private Data data;
    private GameManager gameManager;

    public enum IAType { Level0, Level1 }
    [System.NonSerialized] public IAType iaType;
    [System.NonSerialized] public Data.AttackType attackType;

    private float elapsedTime = 0;
    public int speedGame;
    public float spawnInterval;
    private float intervalReductionFactor = 0.01f;
    public GameObject fireBolt;
    public GameObject lightningChain;

    void Start()
    {
        GetGameManager();
        GetData();

        // Only a value of exactly 1 selects Level1; every other value, including higher ones,
        // falls back to Level0.
        if (data.iaType01Lv == 1)
        {
            iaType = IAType.Level1;
        }
        else
        {
            iaType = IAType.Level0;
        }
        
        // Each attack speed level cuts 0.01 s, so level 30 gives 0.7 s; past level 90 the result
        // would drop below 0.1 s, so it is clamped.
        spawnInterval = 1.0f - (intervalReductionFactor * data.sorcererAttackSpeedLv);

        if (spawnInterval < 0.1f)
        {
            spawnInterval = 0.1f;
        }

        // Starting at the full interval makes the first shot fire on the first frame an enemy is
        // present.
        elapsedTime = spawnInterval;
        speedGame = 1;
    }

    void Update()
    {
        elapsedTime += Time.deltaTime;
        // With speedGame 2, a 0.7 s interval becomes 0.35 s; the timer is reset only when a shot
        // is attempted.
        if(elapsedTime >= spawnInterval / speedGame && gameManager.enemyList.Count > 0)
        {
            elapsedTime = 0;
            switch (attackType)
            {
                case Data.AttackType.fireBolt:
                    SpawnFireBolt();
                    break;

                case Data.AttackType.lightningChain:
                    SpawnLightningChain();
                    break;
            }
        }
    }

    void GetData()
    {
        data = GameObject.Find("Data").GetComponent<Data>();
    }

    void GetGameManager()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void SpawnFireBolt()
    {
        if(iaType == IAType.Level0)
        {
            if(gameManager.enemyList.Count > 0)
            {
                GameObject firstEnemy = gameManager.enemyList[0];
                Enemy enemyScript = firstEnemy.GetComponent<Enemy>();
                GameObject newBullet = Instantiate(fireBolt, transform.position, Quaternion.identity);
                newBullet.GetComponent<FireBolt>().Initialisation(enemyScript, data.sorcererDamageLv, speedGame);
            }
        }
        else if(iaType == IAType.Level1)
        {
            if (gameManager.enemyList.Count > 0)
            {
                foreach (GameObject enemy in gameManager.enemyList)
                {
                    Enemy enemyScript = enemy.GetComponent<Enemy>();
                    // Picks the first enemy with positive fictiveLife, i.e. one not already fully
                    // covered by reserved damage such as that of a lightning chain.
                    if(enemyScript.fictiveLife > 0)
                    {
                        GameObject newBullet = Instantiate(fireBolt, transform.position, Quaternion.identity);
                        newBullet.GetComponent<FireBolt>().Initialisation(enemyScript, data.sorcererDamageLv, speedGame);
                        break;
                    }
                }
            }
        }
    }

    void SpawnLightningChain()
    {
        if(iaType == IAType.Level0)
        {
            if (gameManager.enemyList.Count > 0)
            {
                List<Enemy> enemyScript = new List<Enemy>();
                int enemyListCount = gameManager.enemyList.Count;

                // A chain holds 2 + lightningChainLv enemies: at level 1 with 5 enemies the first
                // 3 are taken, and with 2 enemies both are taken.
                if (enemyListCount > (1 + data.lightningChainLv))
                {
                    for (int i = 0; i < 2 + data.lightningChainLv; i++)
                    {
                        enemyScript.Add(gameManager.enemyList[i].GetComponent<Enemy>());
                    }
                }
                else
                {
                    for (int i = 0; i < enemyListCount; i++)
                    {
                        enemyScript.Add(gameManager.enemyList[i].GetComponent<Enemy>());
                    }
                }

                if (enemyScript.Count > 0)
                {
                    GameObject newChain = Instantiate(lightningChain, transform.position, Quaternion.identity);
                    newChain.GetComponent<LightingChain>().Initialisation(enemyScript, data.sorcererDamageLv, speedGame);
                }
            }
        }
        else if(iaType == IAType.Level1)
        {
            if (gameManager.enemyList.Count > 0)
            {
                List<Enemy> enemyScript = new List<Enemy>();

                foreach (GameObject enemy in gameManager.enemyList)
                {
                    Enemy enemyComp = enemy.GetComponent<Enemy>();
                    if (enemyComp.fictiveLife > 0)
                    {
                        enemyScript.Add(enemyComp);
                        // Stops once the chain is full, so at most 2 + lightningChainLv enemies
                        // with positive fictiveLife are collected.
                        if (enemyScript.Count >= (2 + data.lightningChainLv))
                        {
                            break;
                        }
                    }
                }

                // If every enemy's fictiveLife is already 0 or less, no chain is spawned and the
                // shot is skipped.
                if (enemyScript.Count > 0)
                {
                    GameObject newChain = Instantiate(lightningChain, transform.position, Quaternion.identity);
                    newChain.GetComponent<LightingChain>().Initialisation(enemyScript, data.sorcererDamageLv, speedGame);
                }
            }
        } 
    }
}
