/*
 * Shows or hides the UIClose panel and, when leaving, saves game data through the scene's
 * GameManager before loading CampScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public GameObject UIClose;
    
    public void OpenUIClose()
    {
        UIClose.SetActive(true);
    }

    public void CloseUIClose()
    {
        UIClose?.SetActive(false);
    }

    public void GoToCamp()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().SaveData();
        SceneManager.LoadScene("CampScene");
    }
}
