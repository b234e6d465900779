/*
 * Moves a lightning projectile through a list of enemies in order, damaging each one on arrival.
 * Initialisation must run before Update does anything, because it picks the first target and sets
 * isReady. After each hit, NextTarget aims at the next enemy or destroys the chain.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightingChain : MonoBehaviour {
    private List<Enemy> enemyList;
    private Enemy currentEnemy;
    private int currentEnemyId;
    public float speedBullet;
    public float accelerator;
    private bool isReady;
    private Vector3 posTarget;
    private int damage;
    public GameObject lightningExplosion;

    public void Initialisation(List<Enemy> enemyScript, int _damage, int speedGame) {
        enemyList = enemyScript;
        currentEnemy = enemyScript[0];
        currentEnemyId = 0;
        
        // Integer division scales the level down: _damage 6 gives 7/4 = 1 and _damage 10 gives
        // 11/4 = 2; levels 0 to 2 give 0, which is raised to 1.
        damage = (1 + _damage) / 4;
        if (damage < 1) {
            damage = 1;
        }

        // Damage is reserved on every listed enemy before any hit lands, so fictiveLife checks
        // elsewhere can skip these enemies.
        foreach (Enemy enemy in enemyList) {
            enemy.fictiveLife -= damage;
        }
        
        posTarget = currentEnemy.gameObject.transform.position;
        RotateTowardsEnemy();
        accelerator = speedGame;

        isReady = true;
    }

    private void Update() {
        if (isReady) {
            Move(currentEnemy);
        }
    }

    private void RotateTowardsEnemy() {
        if (currentEnemy != null) {
            Vector3 direction = (posTarget - transform.position).normalized;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0, angle + 180);
        }
    }

    private void Move(Enemy enemy) {
        // posTarget is a snapshot, so a moving enemy is not followed; the aim point sits 0.75
        // units below it.
        Vector3 finalPos = new Vector3(posTarget.x, posTarget.y - 0.75f, posTarget.z);
        Vector3 direction = (finalPos - transform.position).normalized;
        float speed = speedBullet * accelerator * Time.deltaTime;

        // Snapping into place when within one frame's step avoids overshooting the target.
        if (Vector3.Distance(transform.position, finalPos) <= speed) {
            transform.position = finalPos;

            if (enemy != null) {
                enemy.TakeDamage(damage);
            }

            Destroy(Instantiate(lightningExplosion, transform.position, Quaternion.identity), 0.25f);
            
            NextTarget();
        } else {
            transform.position += direction * speed;
        }
    }

    private void NextTarget() {
        currentEnemyId++;

        if (currentEnemyId < enemyList.Count) {
            // A destroyed enemy compares equal to null in Unity, which ends the chain early.
            if (enemyList[currentEnemyId] != null) {
                currentEnemy = enemyList[currentEnemyId];
                posTarget = currentEnemy.gameObject.transform.position;
                RotateTowardsEnemy();
            } else {
                Destroy(gameObject);
            }
        } else {
            Destroy(gameObject);
        }
       
    }
}
