/*
 * Moves an enemy straight down every frame and reports to the scene's GameManager when it dies or
 * reaches the barrier line at y 1.5. GameManager.SpawnEnemy fills in its stats.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [System.NonSerialized] public int life;
    [System.NonSerialized] public float speed;
    [System.NonSerialized] public int barrierDamage;
    /// <summary>
    /// Life minus damage already fired at this enemy: FireBolt lowers it at launch, while life
    /// drops only on impact.
    /// </summary>
    [System.NonSerialized] public int fictiveLife;
    private GameManager manager;
    public GameObject deathSlime, warp;

    void Start()
    {
        GetGameManager();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    public void TakeDamage(int damage)
    {
        life -= damage;
        if (life <= 0) // Si le monstre meurt
        {
            GameObject death = Instantiate (deathSlime, transform.position, Quaternion.identity);
            Destroy (death, 0.25f);
            // DestroyEnemy also grants gold and may start the next wave.
            manager.DestroyEnemy(gameObject);
        }
    }
    void GetGameManager()
    {
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Move()
    {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
        if (transform.position.y <= 1.5f)
        {
            GameObject warpObject = Instantiate(warp, transform.position, Quaternion.identity);
            Destroy(warpObject, 0.5f);
            // The manager either removes this enemy or, if barrier life runs out, clears every
            // enemy.
            manager.TakeDamage(barrierDamage, gameObject);
        }
    }
        
}
