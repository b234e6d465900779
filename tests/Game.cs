using System.IO;
using System.Text.Json;
using TMPro;
using UnityEngine;

// Each test starts the game from the camp, with its save in a fresh temporary folder.
public abstract class Game
{
    protected Game()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // A fixed seed makes random outcomes repeat on every run.
        Random.InitState(1);
        Play.Start();
        Play.Wait(0.02f);
    }

    protected static Data Data => Find<Data>("Data");

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static int Count<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>().Length;
    }

    protected static bool Shown(string name)
    {
        // GameObject.Find skips inactive objects, so hidden ones count as not shown.
        return GameObject.Find(name) != null;
    }

    protected static string Text(string name)
    {
        return Find<TextMeshProUGUI>(name).text;
    }

    protected static int Saved(string field)
    {
        string json = File.ReadAllText(Path.Combine(Application.persistentDataPath, "gameData.json"));
        // Throws if the field is absent or not an integer.
        return JsonDocument.Parse(json).RootElement.GetProperty(field).GetInt32();
    }

    // Clicks the world point (x, y), the camera's offset taken away, and waits for the walk.
    protected static void Walk(float x, float y, float seconds = 4)
    {
        Vector3 cam = Camera.main.transform.position;
        Play.Click(x - cam.x, y - cam.y);
        Play.Wait(seconds);
    }

    // Runs frames until the condition holds, for at most the given seconds.
    protected static bool WaitFor(System.Func<bool> condition, float seconds)
    {
        // Polls every 0.02 s, so 1 second allows at most 50 frames; the final check means a
        // condition met on the last frame still counts.
        for (float t = 0; t < seconds && !condition(); t += 0.02f)
        {
            Play.Wait(0.02f);
        }
        return condition();
    }

    protected static void ToField()
    {
        Walk(0, 8);
        Play.Press("GoField");
    }

    protected static void ToArcade()
    {
        Walk(8, -6);
        Play.Press("GoToArcade");
    }
}
