/*
 * Shows a three-choice upgrade panel on level-up and applies the chosen upgrade to the player.
 * SelectUpgrade builds a pool of eligible upgrades, draws up to three without repeats and wires
 * each button through SetUpButton. Each choice handler then sets the time scale back to 1 and
 * hides the panel, ending the pause that GiveExp started.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIUpgrade : MonoBehaviour
{
    public enum Upgrade
    {
        nothing,
        fireball,
        atk,
        atkspd,
        movespd
    }

    public PlayerArcade player;
    public List<Button> buttons;
    public List<Sprite> sprites;
    public List<TextMeshProUGUI> texts;
    /// <summary>
    /// The pool for the current panel, rebuilt on every SelectUpgrade call.
    /// </summary>
    List<Upgrade> upgradeList;
    /// <summary>
    /// These limits only decide whether an upgrade is offered, so a chosen percentage can carry a
    /// stat past them: a speed of 6.9 raised by 14% becomes about 7.87.
    /// </summary>
    private const int nbFireBallMax = 4;
    private const float atkSpeedMin = 0.1f;
    private const float moveSpeedMax = 7f;


    public void SelectUpgrade()
    {
        gameObject.SetActive(true);
        upgradeList = new List<Upgrade>();
        // Attack is always eligible, so the pool holds one to four entries and the first button
        // always gets a real upgrade.
        upgradeList.Add(Upgrade.atk);
        if(player.nbFireBall < nbFireBallMax)
        {
            upgradeList.Add(Upgrade.fireball);
        }
        if(player.shootBasicInterval > atkSpeedMin)
        {
            upgradeList.Add(Upgrade.atkspd);
        }
        if (player.vitesseDeplacement < moveSpeedMax)
        {
            upgradeList.Add(Upgrade.movespd);
        }
        for (int i = 0; i < 3; i++)
        {
            if (upgradeList.Count > 0)
            {
                // Each pick is removed after it is drawn, so no upgrade appears twice; once the
                // pool runs dry, the remaining buttons show the empty choice.
                int random = Random.Range(0, upgradeList.Count);
                SetUpButton(upgradeList[random], i);
                upgradeList.Remove(upgradeList[random]);
            }
            else
            {
                SetUpButton(Upgrade.nothing, i);
            }
        }
    }

    private void SetUpButton(Upgrade upgr, int pos)
    {
        // A fresh event replaces the button's onClick each time, so listeners from earlier panels
        // do not pile up. The sprites list must follow the enum order, index 0 through 4.
        Button.ButtonClickedEvent onClickEvent = new Button.ButtonClickedEvent();
        switch (upgr)
        {
            case Upgrade.nothing:
                buttons[pos].image.sprite = sprites[0];
                texts[pos].text = "Rien";
                onClickEvent.AddListener(delegate { Nothing(); });
                buttons[pos].onClick = onClickEvent;
                break;
            case Upgrade.fireball:
                buttons[pos].image.sprite = sprites[1];
                texts[pos].text = "Fire ball +1";
                onClickEvent.AddListener(delegate { UpFireBall(); });
                buttons[pos].onClick = onClickEvent;
                break;
            case Upgrade.atk:
                buttons[pos].image.sprite = sprites[2];
                // The integer Range excludes its upper bound, giving +1 to +14, and the delegate
                // captures this roll so the label and the applied bonus match.
                int upAtk = Random.Range(1, 15);
                texts[pos].text = "Atk +" + upAtk.ToString();
                onClickEvent.AddListener(delegate { UpAtk(upAtk); });
                buttons[pos].onClick = onClickEvent;
                break;
            case Upgrade.atkspd:
                buttons[pos].image.sprite = sprites[3];
                // Rolls 5 to 14 percent, with the same exclusive upper bound.
                int upAtkSpeed = Random.Range(5, 15);
                texts[pos].text = "Atk speed +" + upAtkSpeed.ToString() +"%";
                onClickEvent.AddListener(delegate { UpAtkSpeed(upAtkSpeed); });
                buttons[pos].onClick = onClickEvent;
                break;
            case Upgrade.movespd:
                buttons[pos].image.sprite = sprites[4];
                int upMoveSpeed = Random.Range(5, 15);
                texts[pos].text = "Move speed +" + upMoveSpeed.ToString() + "%";
                onClickEvent.AddListener(delegate { UpMoveSpeed(upMoveSpeed); });
                buttons[pos].onClick = onClickEvent;
                break;
        }
    }

    public void Nothing()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpFireBall()
    {
        player.nbFireBall += 1;
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpAtk(int damageUp)
    {
        player.damage += damageUp;
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpAtkSpeed(int atkSpeedUp)
    {
        Debug.Log("Avant" + player.shootBasicInterval.ToString());
        // Shrinks the interval by the percentage: 2 seconds with a 10% roll becomes 1.8 seconds.
        player.shootBasicInterval = player.shootBasicInterval * ((100f- atkSpeedUp) / 100f);
        Debug.Log("Après" + player.shootBasicInterval.ToString());
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpMoveSpeed(int moveSpeedUp)
    {
        // Grows the speed by the percentage: 2.5 with a 10% roll becomes 2.75.
        player.vitesseDeplacement = player.vitesseDeplacement * ((100f + moveSpeedUp) / 100f);
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
