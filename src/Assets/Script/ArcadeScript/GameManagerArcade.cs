/*
 * Owns the 9×9 cell grid, the wave timer and the experience track. When the timer reaches
 * spawnInterval, a wave spawns along one side of a box around the player's cell, which MiniQuad
 * reports through SetPosPlayer, and SetWave then grows the next wave and shortens the interval.
 * Dying enemies call GiveExp, and a level-up freezes time and opens the upgrade panel.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class GameManagerArcade : MonoBehaviour
{
    public GameObject[,] miniQuad;
    public List<GameObject> miniQuadList;
    [System.NonSerialized]
    public int x;
    [System.NonSerialized]
    public int y;
    private int spawnXMin;
    private int spawnXMax;
    private int spawnYMin;
    private int spawnYMax;
    private int posX;
    private int posY;
    public GameObject enemyBasic;
    private int enemyToSpawn;
    private float elapsedTime;
    private float spawnInterval;
    [System.NonSerialized]
    public int waveSpawned;
    public PlayerArcade player;
    private int exp;
    private int expToLevelUp;
    private int level;
    public UIUpgrade uiUpgrade;
    public TextMeshProUGUI textLevel;
    public TextMeshProUGUI textExp;
    public Image imageToFill;
    public float fillSpeed = 1f;
    private float targetFillAmount = 1f;

    // Start is called before the first frame update
    void Start()
    {
        miniQuad = new GameObject[9, 9];

        // Cells are assigned row by row: index i maps to column i%9 and row i/9, so index 10
        // becomes (1,1), and the list must hold at most 81 cells in that order.
        for (int i = 0; i < miniQuadList.Count; i++)
        {
            MiniQuad script = miniQuadList[i].GetComponent<MiniQuad>();
            script.x = i % 9;
            script.y = i / 9;
            miniQuad[i % 9, i / 9] = miniQuadList[i];
        }
        enemyToSpawn = 5;
        spawnInterval = 15f;
        waveSpawned = 0;
        elapsedTime = 15f;
        exp = 0;
        level = 0;
        expToLevelUp = 20;
        SetUIExpLevel();
    }

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;
        if (elapsedTime >= spawnInterval)
        {
            elapsedTime = 0f;
            SpawnEnemy(enemyToSpawn);
        }
    }

    public void SetPosPlayer(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    void SpawnEnemy(int nbEnemyToSpawn)
    {
        // The spawn box reaches three cells from the player and is clamped to 0..8, so with the
        // player at column 1 it spans columns 0 to 4.
        spawnXMin = x - 3 >= 0 ? x - 3 : 0;
        spawnXMax = x + 3 < 9 ? x + 3 : 8;
        spawnYMin = y - 3 >= 0 ? y - 3 : 0;
        spawnYMax = y + 3 < 9 ? y + 3 : 8;

        // One side is chosen per wave: 0 fixes the lowest row, 1 the highest column, 2 the highest
        // row and 3 the lowest column, and each enemy then varies along that side.
        int randomNumber = Random.Range(0, 4);

        switch (randomNumber)
        {
            case 0:
                posY = spawnYMin;
                break;
            case 1:
                posX = spawnXMax;
                break;
            case 2:
                posY = spawnYMax;
                break;
            case 3:
                posX = spawnXMin;
                break;
        }

        for (int i = 0; i < nbEnemyToSpawn; i++)
        {
            switch (randomNumber)
            {
                case 0:
                    // Random.Range on ints excludes its upper bound, so the varying coordinate
                    // runs from the minimum to one below the maximum.
                    posX = Random.Range(spawnXMin, spawnXMax);
                    break;
                case 1:
                    posY = Random.Range(spawnYMin, spawnYMax);
                    break;
                case 2:
                    posX = Random.Range(spawnXMin, spawnXMax);
                    break;
                case 3:
                    posY = Random.Range(spawnYMin, spawnYMax);
                    break;
            }
            Vector3 spawnPosition = new Vector3(miniQuad[posX, posY].transform.position.x, miniQuad[posX, posY].transform.position.y, -1f);
            Instantiate(enemyBasic, spawnPosition, Quaternion.identity);
        }

        waveSpawned++;
        SetWave();
    }

    private void SetWave()
    {
        enemyToSpawn = 5 + (waveSpawned / 4);
        // Integer division makes the cut grow slowly: after waves 2, 3 and 4 the interval goes 15
        // to 14 to 13 to 11, and it never drops below 5 seconds.
        spawnInterval -= (waveSpawned/2);
        if (spawnInterval < 5f)
        {
            spawnInterval = 5f;
        }
    }

    public void GiveExp(int expGiven)
    {
        exp += expGiven;
        textExp.text = exp.ToString();
        if (exp >= expToLevelUp)
        {
            level++;
            // The surplus carries over and the threshold grows by ten times the new level: at
            // threshold 20, 18+4 leaves 2 of 30 at level 1.
            exp %= expToLevelUp;
            expToLevelUp += 10 * level;
            Time.timeScale = 0;
            uiUpgrade.SelectUpgrade();
        }

        SetUIExpLevel();
    }

    private void SetUIExpLevel()
    {
        textExp.text = exp.ToString() + " / " + expToLevelUp.ToString();
        textLevel.text = "Lv." + level.ToString();
        targetFillAmount = (float)exp / expToLevelUp;
        imageToFill.fillAmount = targetFillAmount;
    }
}
