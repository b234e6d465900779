/*
 * A grid-cell trigger that keeps the list of enemies inside it and reports the player's current
 * cell to both the manager and the player, which spawning and targeting depend on.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniQuad : MonoBehaviour
{
    [System.NonSerialized]
    public List<EnemyArcade> listEnemy = new List<EnemyArcade>();
    [System.NonSerialized]
    public GameManagerArcade gameManager;
    [System.NonSerialized]
    public int x = 0;
    [System.NonSerialized]
    public int y = 0;
    
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerArcade>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<EnemyArcade>() != null)
        {
            // An enemy is listed in only one cell at a time, because it leaves its previous cell's
            // list before joining this one.
            if(collision.GetComponent<EnemyArcade>().miniQuad != null)
            {
                collision.GetComponent<EnemyArcade>().miniQuad.listEnemy.Remove(collision.GetComponent<EnemyArcade>());
            }
            listEnemy.Add(collision.gameObject.GetComponent<EnemyArcade>());
            // Enemies track the player exactly only within two cells on each axis: with the player
            // at (4,4), cell (6,5) qualifies, but cell (7,4) gives a fixed heading instead.
            if (gameManager.x-3 < x && x < gameManager.x+3 && gameManager.y - 3 < y && y < gameManager.y + 3)
            {
                collision.gameObject.GetComponent<EnemyArcade>().accurateFollow = true;
                collision.gameObject.GetComponent<EnemyArcade>().miniQuad = this;
            }
            else
            {
                Vector3 targetPos = new Vector3(x, y, -1f);
                collision.gameObject.GetComponent<EnemyArcade>().SetDirection(targetPos);
                collision.gameObject.GetComponent<EnemyArcade>().miniQuad = this;
            }
        }
        else if (collision.gameObject.GetComponent<PlayerArcade>() != null)
        {
            gameManager.SetPosPlayer(x, y);

            PlayerArcade player = collision.gameObject.GetComponent<PlayerArcade>();
            player.x = x;
            player.y = y;
        }
    }
}
