/*
 * Main registers the two Scenes builders under build indices 0 and 1. It then drives the game by
 * calling public methods on the components it finds and stepping frames with RunFrame. After each
 * step, ShowMenu or ShowLevel reads those components' public fields and prints them, with On
 * naming the objects that are switched on. At the end it prints the values left in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays Unity's part. It loads the menu, runs frames, and plays one arrival level as a
/// player would, printing what the screen shows at each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        SceneManager.Register(0, Scenes.Menu);
        SceneManager.Register(1, Scenes.Level);
        SceneManager.LoadScene(0);
        // LoadScene only builds the objects. Their scripts' Awake and Start run in the next
        // RunFrame, so one frame is needed before any field is read.
        SceneManager.RunFrame(0.02f);
        ShowMenu("Menu");

        Object.FindObjectOfType<LevelSelect>().ModeSelection("Arrival");
        ShowMenu("Arrival tab chosen");

        Object.FindObjectOfType<LevelSelect>().LoadLevel(0);
        // RunFrame first performs any load queued with LoadSceneAsync and then wakes the new
        // scene's scripts, so the LevelManager is looked up only after this frame.
        SceneManager.RunFrame(0.02f);
        LevelManager level = Object.FindObjectOfType<LevelManager>();
        ShowLevel("Level 1 loaded", level);

        level.ReadytoStartMenu();
        ShowLevel("Help closed", level);

        Transform finish = level.finishlineObj.transform;
        // The car moves by its velocity alone. At 20 units a second and timeScale 1, each 0.1 s
        // frame advances it 2 units along z, so a car 500 units short of the finish needs about
        // 249 frames.
        level.playerCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        for (int frame = 1; Vector3.Distance(level.playerCar.position, finish.position) > 2; frame++)
        {
            SceneManager.RunFrame(0.1f);
            if (frame % 50 == 0)
            {
                ShowLevel("Driving", level);
            }
        }
        // With no physics to raise triggers, the crossing is delivered by hand: SendMessage calls
        // OnTriggerEnter, private methods included, on every script of the finish line object,
        // passing the player's Collider.
        finish.gameObject.SendMessage("OnTriggerEnter", level.playerCar.GetComponent<Collider>());
        ShowLevel("Finish line crossed", level);
        // Anything the level delays with Invoke fires only in a frame whose time has reached it,
        // so frames are stepped until the complete panel switches on.
        while (!level.levcomptObj.activeSelf)
        {
            SceneManager.RunFrame(0.1f);
        }
        ShowLevel("Level complete", level);

        level.BacktoHome();
        SceneManager.RunFrame(0.02f);
        ShowMenu("Back at the menu");

        System.Console.WriteLine("== Saved progress");
        System.Console.WriteLine("Arrival levels unlocked: " + PlayerPrefs.GetInt("ArrivalLevelNum") + ", level 1 stars: " + PlayerPrefs.GetInt("LevelStarAR0"));
        System.Console.WriteLine("Level 1 best time: " + PlayerPrefs.GetFloat("ArrivalMinutes0") + " min " + PlayerPrefs.GetFloat("ArrivalSeconds0") + " s");
        System.Console.WriteLine("Coins (Tcoins): " + PlayerPrefs.GetInt("Tcoins") + ", total distance (TDistance): " + PlayerPrefs.GetFloat("TDistance"));
    }

    static void ShowMenu(string step)
    {
        LevelSelect menu = Object.FindObjectOfType<LevelSelect>();
        System.Console.WriteLine("== " + step);
        System.Console.WriteLine("Panels on: " + On(menu.ArrivalLevel, menu.CheckPointLevel, menu.ParkingLevel, menu.FreeModeLevel, menu.LoadingMenuObj, menu.promptObj));
        System.Console.WriteLine("Tab sprites: " + menu.arrivalImg.sprite.name + " " + menu.checkpointImg.sprite.name + " " + menu.parkingImg.sprite.name + " " + menu.freemodeImg.sprite.name);
        for (int i = 0; i < 3; i++)
        {
            Transform button = menu.ArrivalLevels[i].transform;
            // A star counts when its child is switched on; with children 3 and 4 on and 5 off, the
            // count is 2.
            int stars = (button.GetChild(3).gameObject.activeSelf ? 1 : 0) + (button.GetChild(4).gameObject.activeSelf ? 1 : 0) + (button.GetChild(5).gameObject.activeSelf ? 1 : 0);
            System.Console.WriteLine("Arrival level " + (i + 1) + ": " + (button.GetChild(1).gameObject.activeSelf ? "unlocked" : "locked") + ", " + stars + " stars, best " + menu.ArrivalbestTime[i].text);
        }
    }

    static void ShowLevel(string step, LevelManager level)
    {
        FinishLine finish = level.finishlineObj;
        System.Console.WriteLine("== " + step);
        // The timer and target texts read here are the same Text objects for every level's
        // FinishLine, because Scenes.Level shares them.
        System.Console.WriteLine("Panels on: " + On(level.ArrivalHelp, level.CheckPTHelp, level.pauseMenuObj, finish.finishtext, level.levcomptObj, level.levFailedObj, level.loadingObj));
        System.Console.WriteLine("Distance " + level.destanccetxt.text + ", speed " + level.speedtxt.text + ", time " + finish._text.text + ", target " + finish.besttimeUITXT.text);
        if (level.levcomptObj.activeSelf)
        {
            System.Console.WriteLine("Stars on: " + On(level.AllStars));
            System.Console.WriteLine("Time " + level.finishTXT[0].text + ", best " + level.finishTXT[1].text + ", reward " + level.finishTXT[2].text + ", bonus " + level.finishTXT[3].text + ", total " + level.finishTXT[4].text);
        }
    }

    static string On(params GameObject[] objects)
    {
        // Only activeSelf is checked, so an object switched on under a hidden parent is still
        // listed; when none are on, the result is empty.
        string names = "";
        foreach (GameObject obj in objects)
        {
            if (obj.activeSelf)
            {
                names += obj.name + " ";
            }
        }
        return names;
    }
}
