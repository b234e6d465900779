/*
 * Drives the player: click-to-move, an automatic volley of fireballs on a timer, contact damage
 * from enemies, and the buttons that restart or leave after defeat. Targets come from the
 * manager's cell grid, using the x and y cell coordinates that MiniQuad writes on trigger entry,
 * and each pick favours the closest enemy whose fictiveLife is still positive. Both defeat here
 * and level-ups in the manager set the time scale to zero, which is why the scene loaders reset it
 * first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerArcade : MonoBehaviour
{
    /// <summary>
    /// World units per second; move-speed upgrades multiply it by a percentage.
    /// </summary>
    public float vitesseDeplacement = 2.5f;
    private Vector3 positionCible;
    private bool deplacementEnCours = false;
    [System.NonSerialized]
    public int life = 10;
    [System.NonSerialized]
    public int damage = 1;
    [System.NonSerialized]
    public int nbFireBall = 1;
    [System.NonSerialized]
    public int x;
    [System.NonSerialized]
    public int y;
    public GameManagerArcade manager;
    [System.NonSerialized]
    public bool inUI = false;
    private float elapsedTime;
    [System.NonSerialized]
    public float shootBasicInterval;
    public GameObject fireBall;
    public GameObject UIClose;


    private void Start()
    {
        manager = GameObject.Find("GameManager").GetComponent<GameManagerArcade>();

        // Starting the timer at the interval fires the first volley on the first frame.
        elapsedTime = 2f;
        shootBasicInterval = 2f;
    }

    void Update()
    {
        if (!inUI)
        {
            Move();
            elapsedTime += Time.deltaTime;
            if(elapsedTime >= shootBasicInterval)
            {
                elapsedTime = 0f;
                // Each fireball lowers its target's fictiveLife at launch, so the next search
                // moves on once an enemy is covered: with damage 1, an enemy with 3 life can
                // absorb three fireballs, while a 1-life enemy takes one and the rest go
                // elsewhere.
                for(int i = 0; i < nbFireBall; i++)
                {
                    EnemyArcade target = SearchTarget();
                    if (target != null && target.gameObject != null && target.fictiveLife > 0)
                    {
                        GameObject fireBallInstance = Instantiate(fireBall, transform.position, Quaternion.identity);
                        fireBallInstance.GetComponent<FireBallArcade>().Initialisation(target.gameObject, damage);
                    }
                    else
                    {
                        // When no target with positive fictiveLife remains, the rest of the volley
                        // is dropped rather than retried.
                        break;
                    }
                }
            }
        }
    }

    private void Move()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The click is converted to world space and its z is forced to the player's own, so
            // distance and direction stay in the 2D plane.
            positionCible = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            positionCible.z = transform.position.z;
            deplacementEnCours = true;
        }

        if (deplacementEnCours)
        {
            Vector3 direction = (positionCible - transform.position).normalized;
            float moveAmount = vitesseDeplacement * Time.deltaTime;

            // Snapping once the gap fits in one frame's step stops the player from overshooting
            // and jittering around the click point.
            if(Vector3.Distance(transform.position, positionCible) <= moveAmount)
            {
                transform.position = positionCible;
                deplacementEnCours = false;
            }
            else
            {
                transform.position += direction * moveAmount;
            }
        }


    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision, whether with an enemy or not, cancels the current move order.
        deplacementEnCours = false;
        if (collision.gameObject.GetComponent<EnemyArcade>() != null)
        {
            life -= collision.gameObject.GetComponent<EnemyArcade>().damage;
            if(life <= 0)
            {
                // Defeat shows the end panel and freezes time, and Retry or GoToCamp is the way
                // out.
                UIClose.SetActive(true);
                Time.timeScale = 0f;
            }
        }
    }

    /// <summary>
    /// Looks in the player's own cell first. When that cell's list is empty, it gathers the
    /// neighbouring cells that exist on the 9×9 grid: eight for an interior cell, five on an edge
    /// and three in a corner. It returns null when nothing eligible is found.
    /// </summary>
    EnemyArcade SearchTarget()
    {
        List<EnemyArcade> listEnemyTest = new List<EnemyArcade>();
        if (manager.miniQuad[x, y].GetComponent<MiniQuad>().listEnemy.Count > 0)
        {
            EnemyArcade target = GetClosestEnemy(manager.miniQuad[x, y].GetComponent<MiniQuad>().listEnemy);
            if (target != null)
            {
                return target;
            }
        }
        else
        {
            // Interior cells take all eight neighbours; for (4,4) that is columns 3 to 5 and rows
            // 3 to 5, minus the centre.
            if(x != 0 && y != 0 && x != 8 && y != 8)
            {
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);
                if (listEnemyTest.Count > 0)
                {
                    return GetClosestEnemy(listEnemyTest);
                }
            }
            else if ((x == 0 && y == 0) || (x == 0 && y == 8))
            {
                // Column-0 corners: (0,0) takes (0,1), (1,0) and (1,1), while (0,8) takes (1,8),
                // (1,7) and (0,7).
                if (y == 0)
                {
                    listEnemyTest.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);
                    listEnemyTest.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
                    listEnemyTest.AddRange(manager.miniQuad[x + 1, y + 1].GetComponent<MiniQuad>().listEnemy);
                    if (listEnemyTest.Count > 0)
                    {
                        return GetClosestEnemy(listEnemyTest);
                    }
                }
                else if (y == 8)
                {
                    listEnemyTest.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
                    listEnemyTest.AddRange(manager.miniQuad[x + 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                    listEnemyTest.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);
                    if (listEnemyTest.Count > 0)
                    {
                        return GetClosestEnemy(listEnemyTest);
                    }
                }
            }
            else if ((x == 8 && y == 0) || (x == 8 && y == 8))
            {
                // Column-8 corners mirror the column-0 ones, taking the three cells toward column
                // 7.
                if (y == 0)
                {
                    listEnemyTest.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
                    listEnemyTest.AddRange(manager.miniQuad[x - 1, y + 1].GetComponent<MiniQuad>().listEnemy);
                    listEnemyTest.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);
                    if (listEnemyTest.Count > 0)
                    {
                        return GetClosestEnemy(listEnemyTest);
                    }

                }
                else if (y == 8)
                {
                    listEnemyTest.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
                    listEnemyTest.AddRange(manager.miniQuad[x - 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                    listEnemyTest.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);
                    if (listEnemyTest.Count > 0)
                    {
                        return GetClosestEnemy(listEnemyTest);
                    }
                }
            }
            else if(y == 0 && x != 0 && x != 8)
            {
                // Row 0 without corners: the three cells of row 1 around the player plus the two
                // cells beside it in row 0.
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
                if (listEnemyTest.Count > 0)
                {
                    return GetClosestEnemy(listEnemyTest);
                }
            }
            else if (y == 8 && x != 0 && x != 8)
            {
                // Row 8 counterpart: the three cells of row 7 plus the two cells beside the player
                // in row 8.
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
                if (listEnemyTest.Count > 0)
                {
                    return GetClosestEnemy(listEnemyTest);
                }
            }
            else if(x == 0 && y != 0 && y != 8)
            {
                // Column 0 without corners: the three cells of column 1 plus the cells at y-1 and
                // y+1 in column 0.
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x + 1, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);
                if (listEnemyTest.Count > 0)
                {
                    return GetClosestEnemy(listEnemyTest);
                }
            }
            else if(x == 8 && y != 0 && y != 8)
            {
                // Column 8 counterpart: the three cells of column 7 plus the cells at y-1 and y+1
                // in column 8.
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x - 1, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);
                listEnemyTest.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);
                if (listEnemyTest.Count > 0)
                {
                    return GetClosestEnemy(listEnemyTest);
                }
            }
            
        }
        return null;
    }

    /// <summary>
    /// A linear scan for the nearest enemy by straight-line distance from the player. Enemies with
    /// fictiveLife at or below zero are skipped, so the result is null for an empty list or one
    /// whose enemies are all already covered. Ties keep the earlier entry because the comparison is
    /// strict.
    /// </summary>
    EnemyArcade GetClosestEnemy(List<EnemyArcade> enemyList)
    {
        if (enemyList.Count > 0)
        {
            EnemyArcade closestEnemy = null;
            float closestDistance = Mathf.Infinity;
            foreach (EnemyArcade enemy in enemyList)
            {
                if(enemy.fictiveLife > 0)
                {
                    float distance = Vector3.Distance(transform.position, enemy.transform.position);
                    if (distance < closestDistance)
                    {
                        closestEnemy = enemy;
                        closestDistance = distance;
                    }
                }
            }

            return closestEnemy;
        }
        return null;
    }

    public void Retry()
    {
        // The time scale is global and survives a scene load, so it is reset to 1 before reloading
        // the arcade scene to undo the freeze from defeat.
        Time.timeScale = 1;
        SceneManager.LoadScene("ArcadeScene");
    }

    public void GoToCamp()
    {
        // The same reset is needed before leaving for the camp scene.
        Time.timeScale = 1;
        SceneManager.LoadScene("CampScene");
    }
}
