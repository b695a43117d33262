/*
 * Sets up and runs one driving level and its menus, using PlayerPrefs saved in earlier scenes.
 * Awake reads the play mode, car and level IDs and turns on the matching car, level root, help
 * panel and roadblock. Start moves the car to its spawn point and reports achievements from the
 * stored stars, distance and coins. Update refreshes the HUD and culls AI cars by distance each
 * frame. The UI handlers pause, resume, toggle settings, show the level-complete rewards, and
 * reload the scene or return to scene 0, keeping timeScale and AudioListener state consistent
 * across those transitions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Gates PauseMenu1. It becomes true in Awake when the mode's help panel is skipped or the mode
    /// is Parking or FreeMode, and later through ReadytoStartMenu.
    /// </summary>
    public bool isReadytoGo;
    
    /// <summary>
    /// Set by the first LevelManager to wake; a later instance does not replace it.
    /// </summary>
    public static LevelManager StaticInstance; 
    public GameObject levcomptObj;
    public GameObject pauseMenuObj;
    public GameObject levFailedObj;
    /// <summary>
    /// On-screen driving controls, hidden while paused and shown again on resume.
    /// </summary>
    public GameObject[] Controller;
    public GameObject loadingObj;
    public Transform playerCar;     
    /// <summary>
    /// Set by no method here.
    /// </summary>
    [HideInInspector]public bool isPauseMenu;
    [HideInInspector]public bool isLevelComplete;
    [HideInInspector]public bool isLevelFailed;
    [HideInInspector]public VehicleControl PlayerSrObj;
    public GameObject SettingMenuObj;
    public DOTweenAnimation[] pauseAnim;
    public DOTweenAnimation[] SettingAnim;
    /// <summary>
    /// AI cars that AICarShow turns on or off every frame by their distance to the player.
    /// </summary>
    public GameObject[] carAIZone1;
    /// <summary>
    /// Time.time taken in Awake. BacktoHome subtracts it to add this session's play time to
    /// "TimeSpend".
    /// </summary>
    float startTime;
    public GameObject MusicON;
    public GameObject MusicOFF;
    public GameObject vehicleON;
    public GameObject vehicleOFF;
    public GameObject VibrationON;
    public GameObject VibrationOFF;
    public GameObject wheelSteer;
    public GameObject ArrowSteer;
    public GameObject[] AllCars;

    /// <summary>
    /// The three level arrays are indexed by the saved level ID of their mode, as are the matching
    /// PlayerPos spawn arrays.
    /// </summary>
    public GameObject[] ArrivalLevels;
    public GameObject[] CheckPTLevels;
    public GameObject[] ParkingLevels;
    public GameObject checkPTManagerObj;
    public GameObject checkPTManagerObjParking;

    public Transform[] PlayerPosArrival;
    public Transform[] PlayerPosCheckPT;
    public Transform[] PlayerPosParking;

    public Text destanccetxt;
    public Text speedtxt;
    public GameObject[] AllStars;
    /// <summary>
    /// Index 0 is the run time, 1 the best time, 2 the base reward, 3 the bonus and 4 the total, as
    /// LevelCompleteMenu and Update fill them.
    /// </summary>
    public Text[] finishTXT;
    public Text[] jobdoneTXTObj;
    public GameObject[] Jobsdone;
    public FinishLine finishlineObj;
    /// <summary>
    /// Added on top of the mode reward in LevelCompleteMenu; nothing here assigns it.
    /// </summary>
    [HideInInspector]public int Bonusvalue;
    /// <summary>
    /// Arrival levels 3 to 9 each enable one entry, so seven entries are used.
    /// </summary>
    public GameObject[] roadblocks; 

    public GameObject besttimeUI;
    public GameObject FreemodeTimer;
    public GameObject MinimapObj;

    /// <summary>
    /// Root position of the active level. It stays Vector3.zero in FreeMode because no level is
    /// selected there.
    /// </summary>
    [HideInInspector]public Vector3 targetPosition;
    int StarCtr;
    /// <summary>
    /// Straight-line distance from the spawn point to targetPosition, computed once in Start.
    /// </summary>
    [HideInInspector]public float LevelDist;

    [HideInInspector]
    public FinishLine gameFinishedObj;
    [HideInInspector]
    public int resumercounter;
    public GameObject crashResumeBtn;
    public GoogleMobileAdsDemoScript googlemobads;


    public GameObject ArrivalHelp;
    public GameObject CheckPTHelp;

    public GameObject ArrowObjARR;
    public GameObject ArrowObjCK;
    public bool isAdsOpened;
    public PlayMode playmode;

    /// <summary>
    /// Static, so it survives the scene reload in RetryLev and counts retries across levels.
    /// </summary>
    public static int adscounter;
    /// <summary>
    /// "Mode" 1 to 4 selects these members in order in Awake.
    /// </summary>
    public enum PlayMode 
    {
        Arrivial,
        Checkpoint,
        Parking,
        FreeMode
    }

    // Use this for initialization
    void Awake()
    {
        // The singleton is set first because the playerCar lookup below reads AllCars through
        // StaticInstance.
        if (StaticInstance == null)
        {                       //this wil make sure this is always a singletone.
            StaticInstance = this;
        }


        isReadytoGo = false;



        // A "Mode" value outside 1 to 4 leaves playmode at its current value. FreeMode also swaps
        // the best-time panel for the free-mode timer.
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            playmode = PlayMode.Arrivial;
        }
        else if (PlayerPrefs.GetInt("Mode") == 2)
        {
            playmode = PlayMode.Checkpoint;
        }
        else if (PlayerPrefs.GetInt("Mode") == 3)
        {
            playmode = PlayMode.Parking;
        }
        else if (PlayerPrefs.GetInt("Mode") == 4)
        {
            playmode = PlayMode.FreeMode;
            besttimeUI.SetActive(false);
            FreemodeTimer.SetActive(true);
        }


        startTime = Time.time;

        // Every car is hidden, then only the one at index "CarID" is shown and used as the player.
        for (int i = 0; i < AllCars.Length; i++)
        {
            AllCars[i].SetActive(false);
        }
        AllCars[PlayerPrefs.GetInt("CarID")].SetActive(true);
        playerCar = LevelManager.StaticInstance.AllCars[PlayerPrefs.GetInt("CarID")].transform;


        if (playmode == PlayMode.Arrivial)
        {
            // A flag of 1 skips the help panel and lets the player start at once. Otherwise the
            // player must dismiss it through ReadytoStartMenu before pausing is allowed.
            if (PlayerPrefs.GetInt("ArrivalHelp") == 1)
            {
                ArrivalHelp.SetActive(false);
                isReadytoGo = true;
            }
            else
            {
                ArrivalHelp.SetActive(true);
            }

        }
        if (playmode == PlayMode.Checkpoint)
        {
            if (PlayerPrefs.GetInt("CheckPTHelp") == 1)
            {
                CheckPTHelp.SetActive(false);
                isReadytoGo = true;
            }
            else
            {
                CheckPTHelp.SetActive(true);
            }

        }
        // These modes have no help panel, so they are ready straight away.
        if (playmode == PlayMode.Parking || playmode == PlayMode.FreeMode)
        {
            isReadytoGo = true;
        }

        if (playmode == PlayMode.Arrivial)
        {
            ArrivalLevels[PlayerPrefs.GetInt("ArrivalLevelID")].SetActive(true);
            targetPosition = ArrivalLevels[PlayerPrefs.GetInt("ArrivalLevelID")].transform.position;

            // The roadblock index is the level ID minus 3. For example, ArrivalLevelID 5 enables
            // roadblocks[2], and levels 0 to 2 get none.
            if (PlayerPrefs.GetInt("ArrivalLevelID") == 3)
            {
                roadblocks[0].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("ArrivalLevelID") == 4)
            {
                roadblocks[1].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("ArrivalLevelID") == 5)
            {
                roadblocks[2].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("ArrivalLevelID") == 6)
            {
                roadblocks[3].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("ArrivalLevelID") == 7)
            {
                roadblocks[4].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("ArrivalLevelID") == 8)
            {
                roadblocks[5].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("ArrivalLevelID") == 9)
            {
                roadblocks[6].SetActive(true);
            }
        }
        else if (playmode == PlayMode.Checkpoint)
        {
            CheckPTLevels[PlayerPrefs.GetInt("CkPointLevelID")].SetActive(true);
            targetPosition = CheckPTLevels[PlayerPrefs.GetInt("CkPointLevelID")].transform.position;
            checkPTManagerObj.SetActive(true);
        }
        else if (playmode == PlayMode.Parking)
        {
            ParkingLevels[PlayerPrefs.GetInt("ParkingLevelID")].SetActive(true);
            targetPosition = ParkingLevels[PlayerPrefs.GetInt("ParkingLevelID")].transform.position;
            // Parking level IDs 5 and above also enable the parking checkpoint manager.
            if (PlayerPrefs.GetInt("ParkingLevelID") > 4)
            {
                checkPTManagerObjParking.SetActive(true);
            }                        
        }

        // A stored 1 means off. Music only changes the button icons here, while vehicle sound off
        // also mutes the whole AudioListener.
        if (PlayerPrefs.GetInt("GMusic") == 1)
        {
            MusicON.SetActive(false);
            MusicOFF.SetActive(true);
        }
        if (PlayerPrefs.GetInt("VSound") == 1)
        {
            vehicleON.SetActive(false);
            vehicleOFF.SetActive(true);
            AudioListener.volume = 0f;
        }
        else
        {
            AudioListener.volume = 1f;
        }

        Debug.Log("Mode and LevelNo" + PlayerPrefs.GetInt("Mode") + ":" + PlayerPrefs.GetInt("ParkingLevelID") + "" + PlayerPrefs.GetInt("CkPointLevelID") + "" + PlayerPrefs.GetInt("ArrivalLevelID"));

    }

    private void Start()
    {
        // Start runs after Awake, so playerCar already points at the selected car.
        PlayerSrObj = playerCar.GetComponent<VehicleControl>(); 
        gameFinishedObj = FindObjectOfType<FinishLine>();

        if (playerCar != null)
        {
            if (playmode == PlayMode.Arrivial)
            {
                // The rotation is rebuilt from the spawn point's Euler angles. FreeMode matches no
                // branch, so the car keeps its scene placement.
                playerCar.position = PlayerPosArrival[PlayerPrefs.GetInt("ArrivalLevelID")].position;
                playerCar.rotation = Quaternion.Euler(PlayerPosArrival[PlayerPrefs.GetInt("ArrivalLevelID")].eulerAngles.x, PlayerPosArrival[PlayerPrefs.GetInt("ArrivalLevelID")].eulerAngles.y, PlayerPosArrival[PlayerPrefs.GetInt("ArrivalLevelID")].eulerAngles.z);
            }
            else if (playmode == PlayMode.Checkpoint)
            {
                playerCar.position = PlayerPosCheckPT[PlayerPrefs.GetInt("CkPointLevelID")].position;
                playerCar.rotation = Quaternion.Euler(PlayerPosCheckPT[PlayerPrefs.GetInt("CkPointLevelID")].eulerAngles.x, PlayerPosCheckPT[PlayerPrefs.GetInt("CkPointLevelID")].eulerAngles.y, PlayerPosCheckPT[PlayerPrefs.GetInt("CkPointLevelID")].eulerAngles.z);
            }
            else if (playmode == PlayMode.Parking)
            {
                playerCar.position = PlayerPosParking[PlayerPrefs.GetInt("ParkingLevelID")].position;
                playerCar.rotation = Quaternion.Euler(PlayerPosParking[PlayerPrefs.GetInt("ParkingLevelID")].eulerAngles.x, PlayerPosParking[PlayerPrefs.GetInt("ParkingLevelID")].eulerAngles.y, PlayerPosParking[PlayerPrefs.GetInt("ParkingLevelID")].eulerAngles.z);
            }
        }
        LevelDist = Vector3.Distance(playerCar.position, targetPosition);

        finishlineObj = FindObjectOfType<FinishLine>();

        // Reported when any mode's saved level ID is above 0, whatever mode is being played.
        if (PlayerPrefs.GetInt("ArrivalLevelID") > 0 || PlayerPrefs.GetInt("CkPointLevelID") > 0 || PlayerPrefs.GetInt("ParkingLevelID")>0)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0, (bool success) =>
                {
                });
            }
        }
       

        // These counts bound the star loops. StarCtr counts only levels with exactly 3 stars
        // across all three modes.
        int arlev = PlayerPrefs.GetInt("ArrivalLevelNum");
        int ckpointlev = PlayerPrefs.GetInt("CkPointLevelNum");
        int parkinglev = PlayerPrefs.GetInt("ParkingLevelNum");
        StarCtr = 0;
        for (int i = 0; i < arlev; i++)
        {
            if (PlayerPrefs.GetInt("LevelStarAR" + i) == 3)
            {
                StarCtr++;
            }
        }
        for (int i = 0; i < ckpointlev; i++)
        {
            if (PlayerPrefs.GetInt("LevelStarCK" + i) == 3)
            {
                StarCtr++;
            }
        }
        for (int i = 0; i < parkinglev; i++)
        {
            if (PlayerPrefs.GetInt("LevelStarPK" + i) == 3)
            {
                StarCtr++;
            }
        }
        // Looks for three consecutive parking levels i, i+1 and i+2 that all have 3 stars. The
        // first match reports the achievement and stops the loop.
        for(int i = 0; i < parkinglev-3; i++)
        {
            if (PlayerPrefs.GetInt("LevelStarPK" + i) == 3)
            {
                if (PlayerPrefs.GetInt("LevelStarPK" + (i+1)) == 3)
                {
                    if (PlayerPrefs.GetInt("LevelStarPK" + (i + 2)) == 3)
                    {
                        if (Social.localUser.authenticated)
                        {
                            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100.0, (bool success) =>
                            {
                            });
                        }
                        break;
                    }
                }
            }
        }

        // Example: two three-star arrival levels and three three-star checkpoint levels give
        // StarCtr 5, which passes this check but not the next one.
        if (StarCtr >= 5)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100.0, (bool success) =>
                {
                });
            }
        }
        if (StarCtr >= 10)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100.0, (bool success) =>
                {
                });
            }
        }
        // The distance and coin thresholds read "TDistance" and "Tcoins". BacktoHome here writes
        // "TravelledDistance", not "TDistance".
        if (PlayerPrefs.GetFloat("TDistance") >= 5000)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100.0, (bool success) =>
                {
                });
            }
        }
        if (PlayerPrefs.GetFloat("TDistance") >= 10000)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_6", 100.0, (bool success) =>
                {
                });
            }
        }
        if (PlayerPrefs.GetInt("Tcoins") >= 10000)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_7", 100.0, (bool success) =>
                {
                });
            }
        }
        if (PlayerPrefs.GetInt("Tcoins") >= 20000)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_8", 100.0, (bool success) =>
                {
                });
            }
        }
    }
    void Update()
    {
        // The cast applies before the division, so this is integer division. For example, 1234.7
        // becomes 1234 and shows as 123.
        destanccetxt.text = "" + (int)PlayerSrObj.distanceTravelled / 10;
        speedtxt.text = "" + (int)PlayerSrObj.speed + " km/h";
        if (finishlineObj != null)
        {
            finishTXT[1].text = System.String.Format("{0:00}:{1:00}", finishlineObj.bestMin, finishlineObj.bestSec);
        }
        // Culling runs every frame, so AI cars appear and disappear as the player crosses the
        // 400-unit radius.
        AICarShow();

        // Keeps the shared retry counter below 3. RetryLev also resets it after showing an ad.
        if (adscounter >= 3)
        {
            adscounter = 0;
        }

    }
    /// <summary>
    /// Saves the next level ID, then reloads the current scene so Awake builds the new level from
    /// PlayerPrefs.
    /// </summary>
    public void NextLev()
    {
        if (playmode == PlayMode.Arrivial)
        {  
            // Arrival and checkpoint IDs stop at 9. Parking picks a random ID from 0 to 9, because
            // the integer Random.Range excludes its upper bound.
            if (PlayerPrefs.GetInt("ArrivalLevelID") < 9)
            {
                PlayerPrefs.SetInt("ArrivalLevelID", PlayerPrefs.GetInt("ArrivalLevelID") + 1);
            }
        }
        else if (playmode == PlayMode.Checkpoint)
        {
            if (PlayerPrefs.GetInt("CkPointLevelID") < 9)
            {
                PlayerPrefs.SetInt("CkPointLevelID", PlayerPrefs.GetInt("CkPointLevelID") + 1);
            }
        }
        else if (playmode == PlayMode.Parking)
        {
            PlayerPrefs.SetInt("ParkingLevelID", Random.Range(0, 10));
        }

        // Resets time so the reloaded scene does not start frozen if it was paused.
        Time.timeScale = 1;
       
        if (levcomptObj != null)
        {
            levcomptObj.SetActive(false);
        }

        loadingObj.SetActive(true);
        SoundController.Static.playBackSound();
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
    }
    public void RePositionPlayer()
    {
        // Sets pitch and roll to zero and turns the heading by 2 degrees, so each call rights the
        // car and rotates it a little.
        playerCar.rotation = Quaternion.Euler(0f, playerCar.eulerAngles.y + 2f, 0f);
    }
    /// <summary>
    /// Reloads the same level. The random parking ID is written in every mode but read only in
    /// Parking mode.
    /// </summary>
    public void RetryLev()
    {
        Time.timeScale = 1;
 
        if (levcomptObj != null)
        {
            levcomptObj.SetActive(false);
        }

        loadingObj.SetActive(true);
          SoundController.Static.playBackSound();
        AudioListener.pause = false;
        PlayerPrefs.SetInt("ParkingLevelID", Random.Range(0, 10));
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        // Increased after the reload is requested. Every third retry shows an interstitial and
        // resets the count.
        adscounter++;
        if (adscounter >= 3)
        {
            googlemobads.ShowInterstitial();
            adscounter = 0;
        }
    }
    /// <summary>
    /// A car at 400 units or more is disabled and a closer one enabled. For example, cars at 399
    /// and 400 units end up on and off.
    /// </summary>
    public void AICarShow()
    {
        for (int i = 0; i < carAIZone1.Length; i++)
        {

            float dist = Vector3.Distance(playerCar.position, carAIZone1[i].transform.position);
            if (dist >= 400)
            {
                carAIZone1[i].SetActive(false);
            }
            else
            {
                carAIZone1[i].SetActive(true);
            }
        }

    }

    /// <summary>
    /// Leaves for build index 0, saving stats only when a level ended.
    /// </summary>
    public void BacktoHome()
    {
        Time.timeScale = 1f;
         SoundController.Static.playBackSound();
        // Distance and time are added only when the complete or failed panel is showing. Distance
        // is truncated to an int, and time is scaled time, so it excludes any time spent paused.
        if (levcomptObj.activeSelf)
        {
            PlayerPrefs.SetInt("TravelledDistance", PlayerPrefs.GetInt("TravelledDistance") + (int)PlayerSrObj.distanceTravelled);
            PlayerPrefs.SetFloat("TimeSpend", PlayerPrefs.GetFloat("TimeSpend") + (Time.time - startTime));
        }
        if (levFailedObj.activeSelf)
        {
            PlayerPrefs.SetInt("TravelledDistance", PlayerPrefs.GetInt("TravelledDistance") + (int)PlayerSrObj.distanceTravelled);
            PlayerPrefs.SetFloat("TimeSpend", PlayerPrefs.GetFloat("TimeSpend") + (Time.time - startTime));
        }

        // Loads build index 0 synchronously. timeScale was reset above and the sound is reset
        // here, so the next scene is not frozen or silent after a pause.
        AudioListener.pause = false;
        AudioListener.volume = 1;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Reverses PauseMenu1: restores time, controls and minimap, plays the pause animations
    /// backwards and unmutes audio. The volume goes back to 1 whatever the vehicle-sound setting
    /// is.
    /// </summary>
    public void ResumeMenu()
    {
        Time.timeScale = 1;
        pauseMenuObj.SetActive(false);
        for (int i = 0; i < Controller.Length; i++)
        {
            Controller[i].SetActive(true);
        }
        MinimapObj.SetActive(true);

        for (int i = 0; i < pauseAnim.Length; i++)
        {
            pauseAnim[i].DOPlayBackwards();

        }

        AudioListener.pause = false;
        AudioListener.volume = 1;
        SoundController.Static.PlayButtonClickSound();
    }
    /// <summary>
    /// Dismisses both help panels and allows pausing. Awake sets isReadytoGo this same way when
    /// help is skipped.
    /// </summary>
    public void ReadytoStartMenu()
    {
        ArrivalHelp.SetActive(false);
        CheckPTHelp.SetActive(false);
        isReadytoGo = true;
    }
    /// <summary>
    /// Toggles the mode's arrow object and stores whether it is on. A stored 1 makes the next Awake
    /// skip the help panel and start ready.
    /// </summary>
    public void OFFReminder()
    {
        if (playmode == PlayMode.Arrivial)
        {
            if (!ArrowObjARR.activeSelf)
            {
                PlayerPrefs.SetInt("ArrivalHelp", 1);
                ArrowObjARR.SetActive(true);
            }
            else
            {
                PlayerPrefs.SetInt("ArrivalHelp", 0);
                ArrowObjARR.SetActive(false);
            }
        }
        if (playmode == PlayMode.Checkpoint)
        {
            if (!ArrowObjCK.activeSelf)
            {
                PlayerPrefs.SetInt("CheckPTHelp", 1);
                ArrowObjCK.SetActive(true);
            }
            else
            {
                PlayerPrefs.SetInt("CheckPTHelp", 0);
                ArrowObjCK.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Delegates to the ResumeMenu of the FinishLine found in Start and counts the resume.
    /// </summary>
    public void ResumeCrashedMenu()
    {
         gameFinishedObj.ResumeMenu();
        resumercounter++;
     }
    /// <summary>
    /// Does nothing until the level is ready. Otherwise it hides the controls and minimap and plays
    /// the click sound before freezing time and pausing audio.
    /// </summary>
    public void PauseMenu1()
    {
        if (LevelManager.StaticInstance.isReadytoGo)
        {
            toHideControllMenu();
            pauseMenuObj.SetActive(true);
            for (int i = 0; i < pauseAnim.Length; i++)
            {
                pauseAnim[i].DORestart();
            }
            SoundController.Static.PlayButtonClickSound();
            MinimapObj.SetActive(false);
            AudioListener.volume = 0;
            // With timeScale at 0, Time.time stops advancing, so pause time is left out of
            // BacktoHome's time total.
            Time.timeScale = 0f;
            AudioListener.pause = true;
        }
    }
    public void toHideControllMenu()
    {
        for (int i = 0; i < Controller.Length; i++)
        {
            Controller[i].SetActive(false);
        }
    }
    public void toShowHideenControllMenu()
    {
        for (int i = 0; i < Controller.Length; i++)
        {
            Controller[i].SetActive(true);
        }
    }

    /// <summary>
    /// Each settings handler updates the icons and stores its flag, where 1 means off, before
    /// calling SoundSettingMenu on the player's vehicle.
    /// </summary>
    public void gameSoundToOFF()
    {
        MusicON.SetActive(false);
        MusicOFF.SetActive(true);
        PlayerPrefs.SetInt("GMusic", 1);
        PlayerSrObj.SoundSettingMenu();
        SoundController.Static.PlayButtonClickSound();

    }
    public void gameSoundToON()
    {
        MusicON.SetActive(true);
        MusicOFF.SetActive(false);
        PlayerPrefs.SetInt("GMusic", 0);
        PlayerSrObj.SoundSettingMenu();
        SoundController.Static.PlayButtonClickSound();

    }
    public void vehicleSoundToOFF()
    {
        vehicleON.SetActive(false);
        vehicleOFF.SetActive(true);
        PlayerPrefs.SetInt("VSound", 1);
        PlayerSrObj.SoundSettingMenu();
        SoundController.Static.PlayButtonClickSound();

    }
    public void vehicleSoundToON()
    {
        vehicleON.SetActive(true);
        vehicleOFF.SetActive(false);
        PlayerPrefs.SetInt("VSound", 0);
        PlayerSrObj.SoundSettingMenu();
        SoundController.Static.PlayButtonClickSound();

    }
    public void VibrationToOFF()
    {
        VibrationON.SetActive(false);
        VibrationOFF.SetActive(true);
        PlayerPrefs.SetInt("vibration", 1);
        PlayerSrObj.SoundSettingMenu();
        SoundController.Static.PlayButtonClickSound();

    }
    public void VibrationToON()
    {
        VibrationON.SetActive(true);
        VibrationOFF.SetActive(false);
        PlayerPrefs.SetInt("vibration", 0);
        PlayerSrObj.SoundSettingMenu();
        SoundController.Static.PlayButtonClickSound();

    }
    /// <summary>
    /// Toggles the settings panel, restarting its animations on open and reversing them on close.
    /// The click sound plays even when no panel is assigned.
    /// </summary>
    public void OptionMenu()
    {
        if (SettingMenuObj != null)
        {
            if (SettingMenuObj.activeSelf)
            {
                SettingMenuObj.SetActive(false);
                for (int i = 0; i < SettingAnim.Length; i++)
                {
                    SettingAnim[i].DOPlayBackwards();

                }
            }
            else
            {
                SettingMenuObj.SetActive(true);
                for (int i = 0; i < SettingAnim.Length; i++)
                {
                    SettingAnim[i].DORestart();
                }
            }
        }
        SoundController.Static.PlayButtonClickSound();

    }
    /// <summary>
    /// Swaps "controll" between 1, the arrow controls, and 2, the steering wheel. Any other stored
    /// value, such as the default 0, changes nothing but still plays the click.
    /// </summary>
    public void ControllMenu()
    {

        if (PlayerPrefs.GetInt("controll") == 1)
        {
            PlayerPrefs.SetInt("controll", 2);
            wheelSteer.SetActive(false);
            ArrowSteer.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("controll") == 2)
        {
            PlayerPrefs.SetInt("controll", 1);
            wheelSteer.SetActive(true);
            ArrowSteer.SetActive(false);
        }
        SoundController.Static.PlayButtonClickSound();

    }

    public void ShowAICars(GameObject[] AICars)
    {
        for (int i = 0; i < AICars.Length; i++)
        {
            AICars[i].SetActive(true);
        }
    }
    public void HideAICars(GameObject[] AICars)
    {
        for (int i = 0; i < AICars.Length; i++)
        {
            AICars[i].SetActive(false);
        }
    }
    /// <summary>
    /// Shows one star object per earned star and the job-done text and icon at index StarCounter
    /// minus 1. A StarCounter outside 0 to 3 leaves all of them unchanged.
    /// </summary>
    public void LevelCompleteMenu()
    {

        if (finishlineObj.StarCounter == 3)
        {            
            AllStars[0].SetActive(true);
            AllStars[1].SetActive(true);
            AllStars[2].SetActive(true);
            jobdoneTXTObj[2].gameObject.SetActive(true);
            Jobsdone[2].gameObject.SetActive(true);

        }
        else if (finishlineObj.StarCounter == 2)
        {
            AllStars[0].SetActive(true);
            AllStars[1].SetActive(true);
            AllStars[2].SetActive(false);
            jobdoneTXTObj[1].gameObject.SetActive(true);
            Jobsdone[1].gameObject.SetActive(true);

        }
        else if (finishlineObj.StarCounter == 1)
        {
            AllStars[0].SetActive(true);
            AllStars[1].SetActive(false);
            AllStars[2].SetActive(false);
            jobdoneTXTObj[0].gameObject.SetActive(true);
            Jobsdone[0].gameObject.SetActive(true);
        }
        else if (finishlineObj.StarCounter == 0)
        {
            AllStars[0].SetActive(false);
            AllStars[1].SetActive(false);
            AllStars[2].SetActive(false);
        }

        // Seconds are floored so the time shows whole seconds, for example 1 minute 7.8 seconds as
        // 01:07.
        finishTXT[0].text = System.String.Format("{0:00}:{1:00}", finishlineObj.minutes, Mathf.Floor(finishlineObj.seconds));
        finishTXT[1].text = System.String.Format("{0:00}:{1:00}", finishlineObj.bestMin, finishlineObj.bestSec);


        if (playmode == PlayMode.Arrivial)
        {
            // The reward grows with stars and levels played. For example, 2 stars with
            // ArrivalLevelNum 4 gives 1000 + 400 = 1400, and a Bonusvalue of 200 makes 1600 added
            // to "Tcoins".
            int reward = finishlineObj.StarCounter * 500 + PlayerPrefs.GetInt("ArrivalLevelNum") * 100;
            finishTXT[2].text = "$ " + reward;
            finishTXT[3].text = "$ " + Bonusvalue;
            finishTXT[4].text = "$ " + (reward + Bonusvalue);
            PlayerPrefs.SetInt("Tcoins", PlayerPrefs.GetInt("Tcoins") + (reward + Bonusvalue));
        }
        else if (playmode == PlayMode.Checkpoint)
        {
            int reward = finishlineObj.StarCounter * 500 + PlayerPrefs.GetInt("CkPointLevelNum") * 100;
            finishTXT[2].text = "$ " + reward;
            finishTXT[3].text = "$ " + Bonusvalue;
            finishTXT[4].text = "$ " + (reward + Bonusvalue);
            PlayerPrefs.SetInt("Tcoins", PlayerPrefs.GetInt("Tcoins") + (reward + Bonusvalue));
        }
        else if (playmode == PlayMode.Parking)
        {
            // Parking pays a flat 1500 whatever the stars. FreeMode matches no branch, so it adds
            // no coins and leaves the reward texts unchanged.
            int reward = 1500;
            finishTXT[2].text = "$ " + reward;
            finishTXT[3].text = "$ " + Bonusvalue;
            finishTXT[4].text = "$ " + (reward + Bonusvalue);
            PlayerPrefs.SetInt("Tcoins", PlayerPrefs.GetInt("Tcoins") + (reward + Bonusvalue));
        }
        Debug.Log("Level Completed Call");       
      
    }


}
