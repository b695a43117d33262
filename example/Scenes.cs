/*
 * Each builder creates GameObjects, which join the loaded scene as they are constructed, and
 * assigns them to the public fields of LevelSelect, LevelManager, SoundController, FinishLine and
 * CheckPointManger. No script runs until the next RunFrame calls Awake and Start. Obj makes every
 * object with its name, starting active flag and parent, and those flags decide which panels show
 * first. Level wires ten levels per mode through its local function FinishLevel, which reads
 * manager, finishText and the timer texts from the enclosing method, so those are made before the
 * loop that calls it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as the editor's scene files would hold them: build index 0
/// is the menu, 1 the level. The tests build the same scenes.
/// </summary>
public static class Scenes
{
    public static void Menu()
    {
        LevelSelect select = new GameObject("LevelSelect").AddComponent<LevelSelect>();
        select.mainmenuSR = new GameObject("MainMenu").AddComponent<MainMenu>();
        // Only the arrival panel starts shown, matching the active sprite given to the arrival tab
        // below.
        select.ArrivalLevel = Obj("ArrivalPanel", true, null);
        select.CheckPointLevel = Obj("CheckPointPanel", false, null);
        select.ParkingLevel = Obj("ParkingPanel", false, null);
        select.FreeModeLevel = Obj("FreeModePanel", false, null);
        // LevelAnim[i] sits on panels[i], in the order arrival, checkpoint, parking, free mode,
        // which is the same order as MainMenu.MenuMode.
        select.LevelAnim = new DOTweenAnimation[4];
        GameObject[] panels = { select.ArrivalLevel, select.CheckPointLevel, select.ParkingLevel, select.FreeModeLevel };
        for (int i = 0; i < 4; i++)
        {
            select.LevelAnim[i] = panels[i].AddComponent<DOTweenAnimation>();
        }
        // These arrays must exist before LevelButtons runs, because it fills their ten slots with
        // each button's BestTime text.
        select.ArrivalbestTime = new Text[10];
        select.CkPointTime = new Text[10];
        select.ParkingbestTime = new Text[10];
        // The buttons are children of their panel, so a hidden panel also hides its buttons and
        // texts in the hierarchy.
        select.ArrivalLevels = LevelButtons("Arrival", select.ArrivalLevel, select.ArrivalbestTime);
        select.CkPointLevels = LevelButtons("CheckPoint", select.CheckPointLevel, select.CkPointTime);
        select.ParkingLevels = LevelButtons("Parking", select.ParkingLevel, select.ParkingbestTime);
        select.activeSP = new Sprite { name = "TabActive" };
        select.deactiveSP = new Sprite { name = "TabInactive" };
        select.arrivalImg = Obj("ArrivalTab", true, null).AddComponent<Image>();
        select.checkpointImg = Obj("CheckPointTab", true, null).AddComponent<Image>();
        select.parkingImg = Obj("ParkingTab", true, null).AddComponent<Image>();
        select.freemodeImg = Obj("FreeModeTab", true, null).AddComponent<Image>();
        select.arrivalImg.sprite = select.activeSP;
        select.checkpointImg.sprite = select.parkingImg.sprite = select.freemodeImg.sprite = select.deactiveSP;
        select.LoadingMenuObj = Obj("Loading", false, null);
        select.promptObj = Obj("Prompt", false, null);
    }

    // Children of a button: 0 its best time, 1 unlocked, 2 locked, 3 to 5 the stars.
    static GameObject[] LevelButtons(string mode, GameObject panel, Text[] bestTimes)
    {
        // Children are numbered in the order they are attached, which gives the layout above.
        // Every button starts locked with no stars, and any unlocking is left to the scripts at
        // run time.
        GameObject[] buttons = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            buttons[i] = Obj(mode + "Level" + i, true, panel.transform);
            bestTimes[i] = Obj("BestTime", true, buttons[i].transform).AddComponent<Text>();
            Obj("Unlocked", false, buttons[i].transform);
            Obj("Locked", true, buttons[i].transform);
            for (int s = 0; s < 3; s++)
            {
                // Star0 to Star2 land at child indexes 3 to 5.
                Obj("Star" + s, false, buttons[i].transform);
            }
        }
        return buttons;
    }

    public static void Level()
    {
        LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
        SoundController sound = new GameObject("SoundController").AddComponent<SoundController>();
        // The four clips go out through this one AudioSource, separate from each car's two
        // sources.
        sound.soundSource = sound.gameObject.AddComponent<AudioSource>();
        sound.checkPointClip = new AudioClip { name = "CheckPoint" };
        sound.levelCompleteClip = new AudioClip { name = "LevelComplete" };
        sound.backClip = new AudioClip { name = "Back" };
        sound.buttonClickClip = new AudioClip { name = "ButtonClick" };

        manager.AllCars = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Both cars start switched off, so their VehicleControl gets no Awake, Start or Update
            // until a script switches one on. Meanwhile they wait at (-50, 0, -50), away from
            // every start point.
            GameObject car = Obj("PlayerCar" + i, false, null);
            car.tag = "Player";
            car.transform.position = new Vector3(-50, 0, -50);
            car.AddComponent<Rigidbody>();
            car.AddComponent<Collider>();
            VehicleControl control = car.AddComponent<VehicleControl>();
            // engineSound is added before musicSound, so GetComponent<AudioSource> on a car
            // returns the engine source.
            control.engineSound = car.AddComponent<AudioSource>();
            control.musicSound = car.AddComponent<AudioSource>();
            manager.AllCars[i] = car;
        }
        manager.carAIZone1 = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            manager.carAIZone1[i] = Obj("AICar" + i, true, null);
            // For i = 0, 1 and 2, the AI cars stand along z at 200, 550 and 900.
            manager.carAIZone1[i].transform.position = new Vector3(0, 0, 200 + 350 * i);
        }

        manager.destanccetxt = Obj("DistanceText", true, null).AddComponent<Text>();
        manager.speedtxt = Obj("SpeedText", true, null).AddComponent<Text>();
        manager.besttimeUI = Obj("BestTimeUI", true, null);
        // This text is a child of besttimeUI, so hiding that object hides the text as well.
        Text bestTime = Obj("BestTimeText", true, manager.besttimeUI.transform).AddComponent<Text>();
        Text timer = Obj("TimerText", true, null).AddComponent<Text>();
        Text timerFraction = Obj("TimerFractionText", true, null).AddComponent<Text>();
        manager.FreemodeTimer = Obj("FreeModeTimer", false, null);
        manager.MinimapObj = Obj("Minimap", true, null);
        // One controls object holds both steering styles. The wheel starts on and the arrows off,
        // agreeing with the controll value of 1 that MainMenu stores on a first run.
        manager.Controller = new[] { Obj("Controls", true, null) };
        manager.wheelSteer = Obj("WheelSteer", true, manager.Controller[0].transform);
        manager.ArrowSteer = Obj("ArrowSteer", false, manager.Controller[0].transform);

        manager.pauseMenuObj = Obj("PauseMenu", false, null);
        manager.pauseAnim = new[] { manager.pauseMenuObj.AddComponent<DOTweenAnimation>() };
        manager.SettingMenuObj = Obj("SettingMenu", false, manager.pauseMenuObj.transform);
        manager.SettingAnim = new[] { manager.SettingMenuObj.AddComponent<DOTweenAnimation>() };
        Transform settings = manager.SettingMenuObj.transform;
        // Each ON/OFF pair starts with ON shown. This matches the default of 0 for VSound and
        // GMusic, which VehicleControl reads as not muted.
        manager.MusicON = Obj("MusicON", true, settings);
        manager.MusicOFF = Obj("MusicOFF", false, settings);
        manager.vehicleON = Obj("VehicleSoundON", true, settings);
        manager.vehicleOFF = Obj("VehicleSoundOFF", false, settings);
        manager.VibrationON = Obj("VibrationON", true, settings);
        manager.VibrationOFF = Obj("VibrationOFF", false, settings);

        manager.levcomptObj = Obj("LevelCompletePanel", false, null);
        Transform complete = manager.levcomptObj.transform;
        manager.AllStars = new GameObject[3];
        manager.jobdoneTXTObj = new Text[3];
        manager.Jobsdone = new GameObject[3];
        // The stars, job-done texts and job-done marks come in threes, all hidden under the
        // complete panel.
        for (int i = 0; i < 3; i++)
        {
            manager.AllStars[i] = Obj("Star" + i, false, complete);
            manager.jobdoneTXTObj[i] = Obj("JobDoneText" + i, false, complete).AddComponent<Text>();
            manager.Jobsdone[i] = Obj("JobDone" + i, false, complete);
        }
        // finishTXT indexes 0 to 4 hold Time, BestTime, Reward, Bonus and Total, the order in
        // which Program prints them.
        string[] finishTexts = { "Time", "BestTime", "Reward", "Bonus", "Total" };
        manager.finishTXT = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            manager.finishTXT[i] = Obj(finishTexts[i] + "Text", true, complete).AddComponent<Text>();
        }
        manager.levFailedObj = Obj("LevelFailedPanel", false, null);
        manager.crashResumeBtn = Obj("ResumeButton", true, manager.levFailedObj.transform);
        manager.loadingObj = Obj("Loading", false, null);
        manager.googlemobads = Obj("Ads", true, null).AddComponent<GoogleMobileAdsDemoScript>();
        manager.ArrivalHelp = Obj("ArrivalHelp", false, null);
        manager.CheckPTHelp = Obj("CheckPointHelp", false, null);
        manager.ArrowObjARR = Obj("ArrivalReminderArrow", false, manager.ArrivalHelp.transform);
        manager.ArrowObjCK = Obj("CheckPointReminderArrow", false, manager.CheckPTHelp.transform);
        manager.roadblocks = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            manager.roadblocks[i] = Obj("Roadblock" + i, false, null);
        }

        // One FinishText object is shared by every FinishLine built below.
        GameObject finishText = Obj("FinishText", false, null);
        CheckPointManger checkPoints = CheckPoints("CheckPointManager");
        CheckPointManger parkingCheckPoints = CheckPoints("ParkingCheckPointManager");
        manager.checkPTManagerObj = checkPoints.gameObject;
        manager.checkPTManagerObjParking = parkingCheckPoints.gameObject;
        manager.ArrivalLevels = new GameObject[10];
        manager.CheckPTLevels = new GameObject[10];
        manager.ParkingLevels = new GameObject[10];
        manager.PlayerPosArrival = new Transform[10];
        manager.PlayerPosCheckPT = new Transform[10];
        manager.PlayerPosParking = new Transform[10];
        // For each i, the arrival level is a top-level object and the checkpoint level goes under
        // the checkpoint group. The parking level goes under the parking group only from i = 5:
        // for example, ParkingLevel7 becomes a child of ParkingCheckPointManager and fills its
        // checkpoints[7], while that group's slots 0 to 4 stay null.
        for (int i = 0; i < 10; i++)
        {
            manager.ArrivalLevels[i] = FinishLevel("ArrivalLevel" + i, i, null);
            manager.CheckPTLevels[i] = FinishLevel("CheckPointLevel" + i, i, checkPoints);
            manager.ParkingLevels[i] = FinishLevel("ParkingLevel" + i, i, i > 4 ? parkingCheckPoints : null);
            manager.PlayerPosArrival[i] = Obj("ArrivalStart" + i, true, null).transform;
            manager.PlayerPosCheckPT[i] = Obj("CheckPointStart" + i, true, null).transform;
            manager.PlayerPosParking[i] = Obj("ParkingStart" + i, true, null).transform;
            // Start points of the same index share (5i, 0, 0), so level 3 of every mode starts at
            // x = 15.
            manager.PlayerPosArrival[i].position = manager.PlayerPosCheckPT[i].position = manager.PlayerPosParking[i].position = new Vector3(5 * i, 0, 0);
        }

        // Level i ends at its finish line, 500 units ahead of its start. A checkpoint group is a
        // level of its own, with its checkpoints as children.
        GameObject FinishLevel(string name, int i, CheckPointManger group)
        {
            // Every level starts hidden; when a group is given, the level becomes a child of that
            // group.
            GameObject level = Obj(name, false, group == null ? null : group.transform);
            level.transform.position = new Vector3(5 * i, 0, 500);
            level.AddComponent<MeshRenderer>();
            FinishLine finish = level.AddComponent<FinishLine>();
            finish.finishtext = finishText;
            finish.levelcomptobj = manager.levcomptObj;
            finish.levelfailedobj = manager.levFailedObj;
            finish.ControllerObj = manager.Controller;
            // Each level's target time is 1 min 0 s.
            finish.bestMin = 1;
            finish.bestSec = 0;
            finish.besttimeUITXT = bestTime;
            finish._text = timer;
            finish._text2 = timerFraction;
            if (group != null)
            {
                // The group's slot i holds the whole level, not one checkpoint.
                group.checkpoints[i] = level;
                for (int n = 0; n < 3; n++)
                {
                    GameObject checkPoint = Obj("CheckPoint" + n, true, level.transform);
                    // Checkpoints n = 0, 1 and 2 sit at z = 125, 250 and 375, evenly spaced before
                    // the finish line at z = 500.
                    checkPoint.transform.position = new Vector3(5 * i, 0, 125 * (n + 1));
                    checkPoint.AddComponent<CheckPointSR>().checkpointNo = n;
                    // Only checkpoint 0 starts with its renderer, its marker's renderer and its
                    // minimap item enabled; the other two start unseen.
                    checkPoint.AddComponent<MeshRenderer>().enabled = n == 0;
                    Obj("Marker", true, checkPoint.transform).AddComponent<MeshRenderer>().enabled = n == 0;
                    checkPoint.AddComponent<bl_MiniMapItem>().enabled = n == 0;
                }
            }
            return level;
        }
    }

    // The manager's checkPointBG marks checkpoint n with its child n + 5.
    static CheckPointManger CheckPoints(string name)
    {
        // The group starts hidden with ten empty level slots. CheckPointBG gets eight children,
        // Frame0 to Frame4 and then Mark0 to Mark2, so for k = 6 the name is Mark1 at child index
        // 6.
        CheckPointManger manager = Obj(name, false, null).AddComponent<CheckPointManger>();
        manager.checkpoints = new GameObject[10];
        manager.checkPointBG = Obj("CheckPointBG", true, manager.transform);
        for (int k = 0; k < 8; k++)
        {
            Obj(k < 5 ? "Frame" + k : "Mark" + (k - 5), true, manager.checkPointBG.transform);
        }
        return manager;
    }

    static GameObject Obj(string name, bool active, Transform parent)
    {
        GameObject obj = new GameObject(name);
        // The flag is set before parenting. The constructor has already added the object to the
        // scene's list, and a null parent leaves it at the root.
        obj.SetActive(active);
        obj.transform.SetParent(parent);
        return obj;
    }
}
