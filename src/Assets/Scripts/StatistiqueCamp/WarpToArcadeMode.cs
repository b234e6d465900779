/*
 * Opens the arcade prompt when touched, and loads ArcadeScene when confirmed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WarpToArcadeMode : MonoBehaviour
{
    PlayerCamp player;
    public GameObject ArcadeWarpUI;

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The player reference comes from the colliding object, so Close only works after a
        // contact has set it.
        player = collision.gameObject.GetComponent<PlayerCamp>();
        
        player.inUI = true;
        ArcadeWarpUI.SetActive(true);
    }

    public void GoToArcade()
    {
        SceneManager.LoadScene("ArcadeScene");
    }

    public void Close()
    {
        player.inUI = false;
        ArcadeWarpUI.SetActive(false);
    }
}
