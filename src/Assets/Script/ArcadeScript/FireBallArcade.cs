/*
 * A homing projectile that waits for Initialisation, then each frame turns toward its target and
 * steps toward its current position, dealing damage and leaving a short-lived explosion on
 * arrival.
 */
using UnityEngine;

public class FireBallArcade : MonoBehaviour
{
    private EnemyArcade enemy;
    private bool isReady = false;
    private Vector3 posTarget;
    private int damage;
    private GameObject enemyGo;
    public GameObject fireExplosion;
    public float speedBullet;
    public void Initialisation(GameObject target, int _damage)
    {
        enemy = target.GetComponent<EnemyArcade>();
        enemyGo = target;
        damage = _damage;
        // The damage is booked against fictiveLife at launch, so later fireballs in the same
        // volley skip an enemy that this one will already kill.
        enemy.fictiveLife -= damage;
        posTarget = enemy.gameObject.transform.position;
        isReady = true;
    }

    private void Update()
    {
        if (isReady)
        {
            RotateTowardsEnemy();
            Move();
        }
    }

    void RotateTowardsEnemy()
    {
        if (enemy != null)
        {
            Vector3 direction = (enemyGo.transform.position - transform.position).normalized;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0, angle + 180f);
        }
    }

    private void Move()
    {
        Vector3 direction = (enemyGo.transform.position - transform.position).normalized;
        float moveAmount = speedBullet * Time.deltaTime;
        // Snapping once the remaining gap fits in one frame's step keeps the fireball from
        // overshooting and oscillating around the target.
        if (Vector3.Distance(transform.position, enemyGo.transform.position) <= moveAmount)
        {
            transform.position = enemyGo.transform.position;
            // Unity's overloaded null check is true once the enemy component is destroyed, so
            // damage goes only to a living target.
            if (enemy != null)
            {
                enemy.TakeDamage(damage);
            }
            GameObject fireballExplo = Instantiate(fireExplosion, transform.position, Quaternion.identity);
            Destroy(fireballExplo, 0.25f);
            Destroy(gameObject);
        }
        else
        {
            transform.position += direction * moveAmount;
        }
    }
}
