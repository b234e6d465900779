/*
 * Chases the player, either re-aiming every frame or along a heading frozen by SetDirection, and
 * destroys itself once its life reaches zero or below. MiniQuad cells pick the mode and hold list
 * membership, while fireballs lower fictiveLife before they hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyArcade : MonoBehaviour
{
    [System.NonSerialized]
    public float speed = 2f;
    [System.NonSerialized]
    public bool accurateFollow;
    [System.NonSerialized]
    public int damage = 1;
    [System.NonSerialized]
    public int life;
    /// <summary>
    /// Life minus the damage of fireballs still in flight; the player's targeting skips enemies at
    /// zero or below.
    /// </summary>
    [System.NonSerialized]
    public int fictiveLife;
    private int expGiven;
    [System.NonSerialized]
    public MiniQuad miniQuad;
    public int x;
    public int y;
    private Vector3 directionFixe;
    private GameObject player;
    private GameManagerArcade manager;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        manager = GameObject.Find("GameManager").GetComponent<GameManagerArcade>();
        // Stats scale by integer division of the wave count: at waveSpawned 7, life is 1+2=3,
        // speed is 2+1*0.2=2.2 and the reward is 6.
        life = 1 + (manager.waveSpawned / 3);
        fictiveLife = life;
        speed = 2f + (manager.waveSpawned/5 * 0.2f);
        expGiven = life * 2;
    }

    public void SetDirection(Vector3 posTarget)
    {
        // The heading is the unit vector toward the player at the moment of the call, and it stays
        // fixed until another trigger changes it.
        directionFixe = (player.transform.position - transform.position).normalized;
        accurateFollow = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (accurateFollow)
        {
            Vector3 direction = (player.transform.position - transform.position).normalized;
            transform.Translate(direction * speed * Time.deltaTime);
        }
        else
        {
            transform.Translate(directionFixe * speed * Time.deltaTime);
        }
    }

    public void TakeDamage(int damage)
    {
        life -= damage;
        if (life <= 0)
        {
            miniQuad.listEnemy.Remove(this);
            manager.GiveExp(expGiven);
            Destroy(gameObject);
        }
    }
}
