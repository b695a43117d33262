using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share the stand-in's static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes for the tests: each test starts from cleared PlayerPrefs.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        AudioListener.pause = false;
        LevelManager.adscounter = 0;
        Social.localUser.authenticated = false;
        SceneManager.Register(0, Scenes.Menu);
        SceneManager.Register(1, Scenes.Level);
    }

    protected static LevelSelect Menu()
    {
        SceneManager.LoadScene(0);
        SceneManager.RunFrame(0.02f);
        return Object.FindObjectOfType<LevelSelect>();
    }

    // Opens the menu, saves the mode and level, and continues into the level scene.
    protected static LevelManager Level(int mode, string levelKey, int id)
    {
        LevelSelect menu = Menu();
        PlayerPrefs.SetInt("Mode", mode);
        PlayerPrefs.SetInt(levelKey, id);
        menu.ContinueMenu();
        SceneManager.RunFrame(0.02f);
        return Object.FindObjectOfType<LevelManager>();
    }

    protected static void Seconds(float seconds)
    {
        for (int i = 0; i < Mathf.FloorToInt(seconds * 10 + 0.5f); i++)
        {
            SceneManager.RunFrame(0.1f);
        }
    }

    protected static void Contact(Component target, LevelManager level)
    {
        target.gameObject.SendMessage("OnTriggerEnter", level.playerCar.GetComponent<Collider>());
    }

    protected static string Log(System.Action action)
    {
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return log.ToString();
    }
}
