/*
 * When touched, shows the obelisk panel with the saved wave as "Wave level - stage", for example
 * "Wave 3 - 2", and sets inUI so PlayerCamp stops moving.
 */
using TMPro;
using UnityEngine;

public class ObeliskWarp : MonoBehaviour
{
    public GameObject obeliskUI;
    public PlayerCamp player;
    Data data;
    public TextMeshProUGUI textWave;

    void OnCollisionEnter2D(Collision2D collision)
    {
        data = GameObject.Find("Data").GetComponent<Data>();
        textWave.text = "Wave " + data.waveLevel.ToString() + " - " + data.waveStage.ToString();
        player.inUI = true;
        obeliskUI.SetActive(true);
    }
}
