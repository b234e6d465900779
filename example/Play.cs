// The commands that play the game, for the console and the tests alike.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Play
{
    // The game starts in CampScene.
    public static void Start()
    {
        // Reset empties the scene table too, so registering must follow it; the first scene is
        // then built at once, before any frame runs.
        Host.Reset();
        Scenes.Register();
        Host.LoadFirstScene("CampScene");
    }

    // A left click at a screen point, then one frame.
    public static void Click(float x, float y)
    {
        // The next frame's Updates see the click; the flag is cleared after them and the contacts.
        Host.Click(x, y);
        Host.Frame();
    }

    // Invokes the onClick of the active button named name, then runs one frame; false when there is none.
    public static bool Press(string name)
    {
        // Only objects active in the hierarchy are searched; with duplicate names, the
        // earliest-created object's button wins.
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
        if (button == null)
        {
            return false;
        }
        button.onClick.Invoke();
        // The listeners ran outside any frame, so this frame is what lets their destroys or scene
        // load take effect.
        Host.Frame();
        return true;
    }

    public static void Wait(float seconds)
    {
        // Each frame is the fixed unscaled step, so wait 1 runs 50 frames whatever timeScale is.
        for (int i = 0; i < Math.Round(seconds / Time.unscaledDeltaTime); i++)
        {
            Host.Frame();
        }
    }

    public static string Show()
    {
        List<string> lines = new List<string> { "scene: " + Host.ActiveScene };
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            lines.Add("Player: " + player.transform.position);
        }
        if (Camera.main != null)
        {
            lines.Add("camera: " + Camera.main.transform.position);
        }
        foreach (TextMeshProUGUI text in Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            lines.Add(text.gameObject.name + ": " + text.text);
        }
        Button[] buttons = Object.FindObjectsOfType<Button>();
        foreach (Button button in buttons)
        {
            Sprite sprite = button.image != null ? button.image.sprite : null;
            lines.Add("button " + button.gameObject.name + (sprite != null ? " (" + sprite.name + ")" : ""));
        }
        foreach (Image image in Object.FindObjectsOfType<Image>())
        {
            // Images serving as a button's graphic are skipped; fill prints with two decimals in
            // invariant culture, 0.5 as 0.50.
            if (image.GetComponent<Button>() == null && !buttons.Any(b => b.image == image))
            {
                lines.Add(image.gameObject.name + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
        }
        // Copies are named after their source plus (Clone), so two copies of Coin list as
        // Coin(Clone) x2.
        IEnumerable<string> clones = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Where(n => n.EndsWith("(Clone)"))
            .GroupBy(n => n).Select(g => g.Key + " x" + g.Count());
        if (clones.Any())
        {
            lines.Add("clones: " + string.Join(", ", clones));
        }
        return string.Join(Environment.NewLine, lines);
    }
}
