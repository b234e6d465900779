/*
 * Runs a tower-defence battle. Start copies wave and gold from Data, places one turret per
 * sorcerer and sizes the wave, then Update spawns enemies on a timer. Enemies report kills through
 * DestroyEnemy and barrier hits through TakeDamage. Clearing a wave grants a bonus and advances; a
 * loss clears the field, steps back one wave and locks progress until UnlockWave. Both outcomes
 * restart spawning through SetWave and save gold and wave to Data.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject EnemyToSpawn; // définir les ennemi à spawn
    public GameObject minSpawnX; // zone a laquelle le monstre peut naitre en X min
    public GameObject maxSpawnX; // zone a laquelle le monstre peut naitre en X max
    public GameObject spawnY; // zone a laquelle le monstre peut naitre en Y
    private float elapsedTime = 0;
    private int CountSpawned = 0;
    public int totalEnemyToSpawn = 10; // définir la quantitées d'ennemi à spawn par manches
    public float spawnInterval = 10; // définir le temps entre deux apparition d'ennemis        
    public List<GameObject> enemyList; // défini la liste des ennemi en cours
    private int lifeEnemy;
    private float speedEnemy;
    private int barrierDamage;
    Data data;
    /// <summary>
    /// Working copies; only SaveData writes them back into Data.
    /// </summary>
    private int waveLevel;
    private int waveStage;
    private int life;
    private int gold;
    public TextMeshProUGUI textLife;
    public TextMeshProUGUI textWave, textGold, textStageEndIndication;
    public GameObject speedGameX2, speedGameX4;
    public GameObject lockWaveButton, stageEndIndication, speedGameActivated;
    public GameObject turret;
    public List<Transform> turretListSpawnPoint;
    public List<Turret> turretList;
    /// <summary>
    /// 1 unless SpeedGame sets another value; it divides the spawn interval and multiplies enemy
    /// and turret speed.
    /// </summary>
    int speedGame;
    /// <summary>
    /// While true, a win repeats the current wave instead of advancing.
    /// </summary>
    bool lockWave;

    void Start()
    {
        data = GameObject.Find("Data").GetComponent<Data>();
        waveLevel = data.waveLevel;
        waveStage = data.waveStage;
        gold = data.gold;
        textGold.text = gold.ToString();
        // Barrier life is 9 plus the life upgrade level, so 12 at level 3; SetWave resets it every
        // wave.
        life = 9 + data.lifeBaseLv;
        speedGame = 1;

        // Speed buttons: stages 5 to 9 offer x2, stage 10 and above offer x4, and lower stages
        // offer neither.
        if(data.waveStage < 10 && data.waveStage >= 5)
        {
            speedGameX2.SetActive(true);
            speedGameX4.SetActive(false);
        }
        else if (data.waveStage >= 10)
        {
            speedGameX2.SetActive(false);
            speedGameX4.SetActive(true);
        }

        SpawnTurret();
        SetWave();
        
        elapsedTime = 0;
    }

    void SpawnTurret()
    {
        for (int i = 0; i < data.nbSorcerer; i++)
        {
            GameObject newTurret = Instantiate(turret, turretListSpawnPoint[i].position, Quaternion.identity);
            // turretListSpawnPoint needs nbSorcerer entries; each turret takes the saved attack
            // type at the same index.
            newTurret.GetComponent<Turret>().attackType = data.turretList[i].attackType;
            turretList.Add(newTurret.GetComponent<Turret>());
        }
    }

    void SetWave()
    {
        CountSpawned = 0;
        // At wave 3-2 there are 26 enemies, spawned 20/26 ≈ 0.77 s apart, so a wave takes about 20
        // s at x1. Enemy life is (2+3)*2 = 10 and barrier damage is 6.
        totalEnemyToSpawn = (10 + waveLevel)*waveStage;
        spawnInterval = 20f / totalEnemyToSpawn;
        life = 9 + data.lifeBaseLv;
        textLife.text = life.ToString();
        lifeEnemy = (2 + waveLevel)*waveStage;
        // Integer division, so levels 1 to 9 all give speed 1.
        speedEnemy = 1 + waveLevel/10;
        barrierDamage = waveLevel * waveStage;
        textWave.text = waveLevel.ToString() + " - " + waveStage.ToString();
    }

    void Update()
    {
        if (CountSpawned < totalEnemyToSpawn)
        {
            elapsedTime += Time.deltaTime;
            // At x4 the wait is a quarter of spawnInterval.
            if (elapsedTime >= spawnInterval/speedGame)
            {
                elapsedTime = 0f;
                SpawnEnemy();
            }
            // The Stage Win/Lost banner hides after the eighth spawn.
            if (CountSpawned > 7)
            {
                stageEndIndication.SetActive(false);
            }
        }
    }

    void SpawnEnemy()
    {
        if(EnemyToSpawn != null)
        {
            float spawnXValue = GenerateRandomNumber(minSpawnX.transform.position.x, maxSpawnX.transform.position.x);
            Vector3 spawnValue = new Vector3(spawnXValue, spawnY.transform.position.y, -1);
            GameObject newEnemy = Instantiate(EnemyToSpawn, spawnValue, Quaternion.identity);
            Enemy enemyScript = newEnemy.GetComponent<Enemy>();
            enemyScript.life = lifeEnemy;
            enemyScript.fictiveLife = lifeEnemy;
            enemyScript.speed = speedEnemy * speedGame;
            enemyScript.barrierDamage = barrierDamage;
            enemyList.Add(newEnemy);
            CountSpawned++;
        }
    }
    
    private float GenerateRandomNumber(float min, float max)
    {
        // The range ends one unit past maxSpawnX: min -3 and max 3 give x from -3 to 4.
        return Random.Range(min, max+1);
    }

    public void TakeDamage(int damage, GameObject objectToRemove)
    {
        life -= damage;
        textLife.text = life.ToString();
        // On a loss the enemy that hit is still in enemyList, so LooseWave destroys it with the
        // rest.
        if (life <= 0)
        {
            // Defaite
            LooseWave();
        }
        else
        {
            DestroyEnemy(objectToRemove);
        }
    }

    public void DestroyEnemy(GameObject objectToRemove)
    {
        enemyList.Remove(objectToRemove);
        Destroy(objectToRemove);
        // Every removal pays the wave's enemy life as gold, barrier hits included.
        gold += lifeEnemy;
        textGold.text = gold.ToString();
        // Si toutes les vagues sont finis et que les monstres sont mort
        if (totalEnemyToSpawn == CountSpawned && enemyList.Count == 0 && life > 0)
        {
            NextWave();
        }
    }

    void NextWave()
    {
        textStageEndIndication.text = "Stage Win";
        stageEndIndication.SetActive(true);
        // Bonus at wave 3-2: 2*10+3 = 23 gold.
        gold += (waveStage * 10) + waveLevel;
        textGold.text = gold.ToString();
        if (!lockWave)
        {
            waveLevel ++;
            // Levels cycle from 1 to 9: level 9 of stage 2 moves on to level 1 of stage 3.
            if (waveLevel >= 10)
            {
                waveStage ++;
                waveLevel = 1;
            }
        }
        SetWave();
        SaveData();
    }

    void LooseWave()
    {
        textStageEndIndication.text = "Stage Lost";
        stageEndIndication.SetActive(true);
        foreach (GameObject obj in enemyList)
        {
            Destroy(obj);
        }
        enemyList.Clear();
        // Only the first loss after unlocking steps back; while locked, losses replay the same
        // wave.
        if (!lockWave)
        {
            lockWave = true;
            lockWaveButton.SetActive(true);
            // La première vague (1 - 1) ne descend pas plus bas
            if (waveLevel > 1 || waveStage > 1)
            {
                waveLevel --;
            }
            // Steps back across stages: level 1 of stage 3 becomes level 9 of stage 2, and wave
            // 1-1 stays put.
            if (waveLevel < 1)
            {
                waveStage --;
                waveLevel = 9;
            }
        }
        SetWave();
        SaveData();
    }
    public void SpeedGame(int speed)
    {
        // Pressing the speed that is already active returns to 1.
        if (speedGame != speed)
        {
            speedGame = speed;
            speedGameActivated.SetActive(true);
        }
        else
        {
            speedGame = 1;
            speedGameActivated.SetActive(false);
        }
        foreach(Turret tour in turretList)
        {
            tour.speedGame = speedGame;
        }
        // Only live enemies are updated; later ones get the new speed in SpawnEnemy.
        foreach(GameObject enemy in enemyList)
        {
            enemy.GetComponent<Enemy>().speed = speedEnemy * speedGame;
        }
    }

    public void SaveData()
    {
        // Only gold and wave change during battle; the other Data fields are saved unchanged.
        data.gold = gold;
        data.waveLevel = waveLevel;
        data.waveStage = waveStage;
        data.SaveInJson();
    }

    public void UnlockWave()
    {
        lockWave = false;
        lockWaveButton.SetActive(false);
    }
}
