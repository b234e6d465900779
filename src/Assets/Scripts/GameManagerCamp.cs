/*
 * Camp buttons: GoField loads FieldScene, and BackCamp hides the obelisk panel and clears
 * player.inUI so PlayerCamp moves again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerCamp : MonoBehaviour
{
    public GameObject obeliskUI;
    public PlayerCamp player;

    public void GoField()
    {
        SceneManager.LoadScene("FieldScene");
    }
    public void BackCamp() // Quitter l'interface utilisateur du camp
    {
        player.inUI = false;
        obeliskUI.SetActive(false);
    }

}
