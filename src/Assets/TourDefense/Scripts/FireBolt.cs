/*
 * A projectile that flies to where its target stood at launch, deals damage on arrival and leaves
 * a short-lived explosion. It stays idle until Initialisation supplies the target, damage and game
 * speed.
 */
using UnityEngine;

public class FireBolt : MonoBehaviour
{
    Enemy enemy;
    public float speedBullet, accelerator;
    private Vector3 posTarget;
    bool isReady;
    int damage;
    public GameObject fireExplosion;

    public void Initialisation(Enemy enemyScript, int _damage, int speedGame)
    {
        enemy = enemyScript;
        // Every bolt deals at least 1 damage, so a _damage of 2 hits for 3. The damage is taken
        // off fictiveLife at once, before impact.
        damage = 1 + _damage;
        enemy.fictiveLife -= damage;
        posTarget = enemy.gameObject.transform.position;
        RotateTowardsEnemy();
        accelerator = speedGame;
        isReady = true;
    }
    
    void Update()
    {
        if (isReady)
        {
            Move();
        }
    }

    private void RotateTowardsEnemy()
    {
        if (enemy != null)
        {
            Vector3 direction = (posTarget - transform.position).normalized;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

            transform.rotation = Quaternion.Euler(0, 0, angle + 180);
        }
    }

    void Move()
    {
        // Aims 1.25 units below the recorded position; enemies only move down, so this point lies
        // on the path ahead of the target.
        Vector3 targetPosition = new Vector3(posTarget.x, posTarget.y - 1.25f, posTarget.z);
        Vector3 direction = (targetPosition - transform.position).normalized;
        // Scales with game speed, so at x4 the bolt covers four times the distance per frame.
        // Snapping to the target when it is within one frame's step stops the bolt overshooting.
        float distanceThisFrame = speedBullet * accelerator * Time.deltaTime;

        if (Vector3.Distance(transform.position, targetPosition) <= distanceThisFrame)
        {
            transform.position = targetPosition;
            // The target may have been destroyed in flight; the bolt still explodes at the point.
            if (enemy != null)
            {
                enemy.TakeDamage(damage);
            }
            GameObject fireDeath = Instantiate (fireExplosion, transform.position, Quaternion.identity);
            Destroy (fireDeath, 0.25f);
            Destroy (gameObject);
        }
        else
        {
            transform.position += direction * distanceThisFrame;
        }
    }
}
