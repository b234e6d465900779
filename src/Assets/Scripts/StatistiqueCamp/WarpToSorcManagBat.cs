/*
 * Leaves a room: clearing inRoom lets PlayerCamp's camera follow again, and the player is placed
 * on targetZone.
 */
using UnityEngine;

public class WarpToSorcManagBat : MonoBehaviour
{
    public GameObject player;
    public Transform targetZone;
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        player.GetComponent<PlayerCamp>().inRoom = false;
        player.transform.position = new Vector3(targetZone.position.x, targetZone.position.y, player.transform.position.z);
    }
}
