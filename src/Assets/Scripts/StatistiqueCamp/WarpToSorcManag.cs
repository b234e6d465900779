/*
 * Enters a room: setting inRoom stops PlayerCamp's camera follow and the camera centres on
 * targetZone. The player lands offset from the zone, so a zone at (20,10) puts them at (20.5,5).
 */
using UnityEngine;

public class WarpToSorcManag : MonoBehaviour
{
    public GameObject player;
    public GameObject cam;
    public Transform targetZone;
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        player.GetComponent<PlayerCamp>().inRoom = true;
        player.transform.position = new Vector3(targetZone.position.x + 0.5f, targetZone.position.y - 5, player.transform.position.z);
        cam.transform.position = new Vector3(targetZone.position.x, targetZone.position.y, cam.transform.position.z);
    }
}
