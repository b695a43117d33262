/*
 * Drives a mode-and-level select menu whose state lives in PlayerPrefs. Start reads the stored
 * mode into mainmenuSR.HomeMode. For each of the three level lists it then reads a progress count
 * into temp1, temp2 or temp3, toggles child objects and star marks on the level buttons below that
 * count, and writes best times as mm:ss. LoadLevel later checks the chosen id against those same
 * counts, writes the level id to PlayerPrefs and starts async loading of build scene 1.
 * ModeSelection and AutoModeSelection switch which panels, tab sprites and tweens are shown, and
 * store the mode as 1 to 4.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LevelSelect : MonoBehaviour
{

    /// <summary>
    /// Level buttons per mode, indexed by level number. Each button needs at least six children,
    /// since Start toggles children 1 to 5.
    /// </summary>
    public GameObject[] ArrivalLevels;
    public GameObject[] CkPointLevels;
    public GameObject[] ParkingLevels;
    /// <summary>
    /// Progress counts read in Start from ArrivalLevelNum, CkPointLevelNum and ParkingLevelNum.
    /// Levels with an index below the count are the ones Start updates and the only ones LoadLevel
    /// will start in that mode.
    /// </summary>
    [HideInInspector] public int temp1;
    [HideInInspector] public int temp2;
    [HideInInspector] public int temp3;

    /// <summary>
    /// Best time labels per mode. Entry i shows the minutes and seconds stored under that mode's
    /// keys with suffix i.
    /// </summary>
    public Text[] ArrivalbestTime;
    public Text[] CkPointTime;
    public Text[] ParkingbestTime;

    /// <summary>
    /// activeSP marks the selected mode's tab image and deactiveSP marks the other three.
    /// </summary>
    public Sprite activeSP;
    public Sprite deactiveSP;
    public Image arrivalImg;
    public Image checkpointImg;
    public Image parkingImg;
    public Image freemodeImg;

    /// <summary>
    /// Panels, one per mode. Each mode switch hides the panels of the modes not chosen.
    /// </summary>
    public GameObject ArrivalLevel;
    public GameObject CheckPointLevel;
    public GameObject ParkingLevel;
    public GameObject FreeModeLevel;

    public MainMenu mainmenuSR;
    /// <summary>
    /// Tweens indexed 0 Arrival, 1 Checkpoint, 2 Parking and 3 FreeMode, matching the order of the
    /// mode branches below.
    /// </summary>
    public DOTweenAnimation[] LevelAnim;

    /// <summary>
    /// Shown just before each scene load. promptObj is shown instead of loading when a level from
    /// index 6 up is picked while CarID is 0.
    /// </summary>
    public GameObject LoadingMenuObj;
    public GameObject promptObj;
    void Start()
    {
        // A missing Mode key counts as Arrival, since GetInt alone would return 0 and match no
        // branch. Stored values outside 1 to 4 leave HomeMode as it was.
        if (PlayerPrefs.GetInt("Mode") == 1 || PlayerPrefs.HasKey("Mode") == false)
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Arrivial;
        }
        else if (PlayerPrefs.GetInt("Mode") == 2)
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Checkpoint;
        }
        else if (PlayerPrefs.GetInt("Mode") == 3)
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Parking;
        }
        else if (PlayerPrefs.GetInt("Mode") == 4)
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.FreeMode;
        }

        // Looping to temp1 inclusive while testing temp1 > i means only indices 0 to temp1 - 1
        // change. With a count of 3, buttons 0, 1 and 2 are updated, and a count of 0 touches
        // none. ArrivalLevels must hold at least temp1 entries.
        temp1 = PlayerPrefs.GetInt("ArrivalLevelNum");
        for (int i = 0; i <= temp1; i++)
        {
            if (temp1 > i)
            {
                // Each unlocked button shows child 1 and hides child 2.
                ArrivalLevels[i].transform.GetChild(1).gameObject.SetActive(true);
                ArrivalLevels[i].transform.GetChild(2).gameObject.SetActive(false);

                // Children 3, 4 and 5 show one, two or three stars. A stored value of 0, or
                // anything above 3, leaves them as they are set in the scene.
                if (PlayerPrefs.GetInt("LevelStarAR" + i.ToString()) == 3)
                {
                    ArrivalLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                    ArrivalLevels[i].transform.GetChild(4).gameObject.SetActive(true);
                    ArrivalLevels[i].transform.GetChild(5).gameObject.SetActive(true);
                    Debug.Log("show Callaa");
                }
                else if (PlayerPrefs.GetInt("LevelStarAR" + i.ToString()) == 2)
                {
                    ArrivalLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                    ArrivalLevels[i].transform.GetChild(4).gameObject.SetActive(true);
                    ArrivalLevels[i].transform.GetChild(5).gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("LevelStarAR" + i.ToString()) == 1)
                {
                    ArrivalLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                    ArrivalLevels[i].transform.GetChild(4).gameObject.SetActive(false);
                    ArrivalLevels[i].transform.GetChild(5).gameObject.SetActive(false);
                }
            }
           
        }

        // Missing time keys read as 0 and show 00:00. Minutes are not floored but seconds are, so
        // 3 and 7.9 become 03:07, and 12 and 45.2 become 12:45.
        for (int i = 0; i < ArrivalbestTime.Length; i++)
        {
            float min = PlayerPrefs.GetFloat("ArrivalMinutes" + i.ToString());
            float sec = PlayerPrefs.GetFloat("ArrivalSeconds" + i.ToString());

            string TempMinute = min.ToString();
            string TempSeconds = Mathf.Floor(sec).ToString();

            if (min < 10)
            {
                TempMinute = "0" + min.ToString();
            }
            // The padding test uses the raw seconds, so 9.99 floors to 9 and still gets its
            // leading zero.
            if (sec < 10)
            {
                TempSeconds = "0" + Mathf.Floor(sec).ToString();
            }

            ArrivalbestTime[i].text = TempMinute + ":" + TempSeconds;
        }

        // Same unlock and star pass as the arrival list, using CkPointLevelNum and the LevelStarCK
        // prefix.
        temp2 = PlayerPrefs.GetInt("CkPointLevelNum");
        for (int i = 0; i <= temp2; i++)
        {
            if (temp2 > i)
            {
                CkPointLevels[i].transform.GetChild(1).gameObject.SetActive(true);
                CkPointLevels[i].transform.GetChild(2).gameObject.SetActive(false);

                if (PlayerPrefs.GetInt("LevelStarCK" + i.ToString()) == 3)
                {
                    CkPointLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                    CkPointLevels[i].transform.GetChild(4).gameObject.SetActive(true);
                    CkPointLevels[i].transform.GetChild(5).gameObject.SetActive(true);
                }
                else if (PlayerPrefs.GetInt("LevelStarCK" + i.ToString()) == 2)
                {
                    CkPointLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                    CkPointLevels[i].transform.GetChild(4).gameObject.SetActive(true);
                    CkPointLevels[i].transform.GetChild(5).gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("LevelStarCK" + i.ToString()) == 1)
                {
                    CkPointLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                    CkPointLevels[i].transform.GetChild(4).gameObject.SetActive(false);
                    CkPointLevels[i].transform.GetChild(5).gameObject.SetActive(false);
                }
            }
            
        }

        // Checkpoint best times, padded and floored the same way as the arrival times.
        for (int i = 0; i < CkPointTime.Length; i++)
        {
            float min = PlayerPrefs.GetFloat("CkPointMinutes" + i.ToString());
            float sec = PlayerPrefs.GetFloat("CkPointSeconds" + i.ToString());

            string TempMinute = min.ToString();
            string TempSeconds = Mathf.Floor(sec).ToString();

            if (min < 10)
            {
                TempMinute = "0" + min.ToString();
            }
            if (sec < 10)
            {
                TempSeconds = "0" + Mathf.Floor(sec).ToString();
            }

            CkPointTime[i].text = TempMinute + ":" + TempSeconds;
        }

        // Same unlock and star pass for parking, using ParkingLevelNum and the LevelStarPK prefix.
        temp3 = PlayerPrefs.GetInt("ParkingLevelNum");
        for (int i = 0; i <= temp3; i++)
        {

            if (temp3 > i)
            {
                ParkingLevels[i].transform.GetChild(1).gameObject.SetActive(true);
                ParkingLevels[i].transform.GetChild(2).gameObject.SetActive(false);

                if (PlayerPrefs.GetInt("LevelStarPK" + i.ToString()) == 3)
                {
                    ParkingLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                    ParkingLevels[i].transform.GetChild(4).gameObject.SetActive(true);
                    ParkingLevels[i].transform.GetChild(5).gameObject.SetActive(true);
                }
                else if (PlayerPrefs.GetInt("LevelStarPK" + i.ToString()) == 2)
                {
                    ParkingLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                    ParkingLevels[i].transform.GetChild(4).gameObject.SetActive(true);
                    ParkingLevels[i].transform.GetChild(5).gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("LevelStarPK" + i.ToString()) == 1)
                {
                    ParkingLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                    ParkingLevels[i].transform.GetChild(4).gameObject.SetActive(false);
                    ParkingLevels[i].transform.GetChild(5).gameObject.SetActive(false);
                }
            }
           
        }

        // Parking best times, formatted like the other two lists.
        for (int i = 0; i < ParkingbestTime.Length; i++)
        {
            float min = PlayerPrefs.GetFloat("ParkingMinutes" + i.ToString());
            float sec = PlayerPrefs.GetFloat("ParkingSeconds" + i.ToString());

            string TempMinute = min.ToString();
            string TempSeconds = Mathf.Floor(sec).ToString();

            if (min < 10)
            {
                TempMinute = "0" + min.ToString();
            }
            if (sec < 10)
            {
                TempSeconds = "0" + Mathf.Floor(sec).ToString();
            }

            ParkingbestTime[i].text = TempMinute + ":" + TempSeconds;
        }
    }

    /// <summary>
    /// Loads build scene 1 without writing any level id, so that scene starts from whatever ids and
    /// Mode are already stored.
    /// </summary>
    public void ContinueMenu()
    {
        LoadingMenuObj.SetActive(true);
        SceneManager.LoadSceneAsync(1);
    }

    /// <summary>
    /// Called with a button's level index. HomeMode picks which id key is written, and an id at or
    /// above that mode's count is ignored without any feedback.
    /// </summary>
    public void LoadLevel(int id)
    {
        if (mainmenuSR.HomeMode == MainMenu.MenuMode.Arrivial)
        {

            if (id < temp1)
            {
                // With CarID 0 and an id of 6 or more, the id is still stored but only promptObj
                // opens and no scene loads here. For example, id 7 with a count of 10 stores 7 and
                // shows the prompt.
                if (id >= 6 && PlayerPrefs.GetInt("CarID") == 0)
                {
                    promptObj.SetActive(true);
                    PlayerPrefs.SetInt("ArrivalLevelID", id);
                }
                else
                {
                    PlayerPrefs.SetInt("ArrivalLevelID", id);
                    LoadingMenuObj.SetActive(true);
                    SceneManager.LoadSceneAsync(1);
                }
            }
        }
        else if (mainmenuSR.HomeMode == MainMenu.MenuMode.Checkpoint)
        {
            if (id < temp2)
            {
                // Checkpoint applies the same CarID rule as arrival, writing CkPointLevelID
                // instead.
                if (id >= 6 && PlayerPrefs.GetInt("CarID") == 0)
                {
                    promptObj.SetActive(true);
                    PlayerPrefs.SetInt("CkPointLevelID", id);
                }
                else
                {
                    PlayerPrefs.SetInt("CkPointLevelID", id);
                    LoadingMenuObj.SetActive(true);
                    SceneManager.LoadSceneAsync(1);
                }
            }
        }
        else if (mainmenuSR.HomeMode == MainMenu.MenuMode.Parking)
        {

            // Parking checks only the count, with no CarID condition.
            if (id < temp3)
            {
                PlayerPrefs.SetInt("ParkingLevelID", id);
                LoadingMenuObj.SetActive(true);
                SceneManager.LoadSceneAsync(1);
            }
        }
        else if (mainmenuSR.HomeMode == MainMenu.MenuMode.FreeMode)
        {
            // Free mode ignores both id and the progress counts and loads straight away.
            LoadingMenuObj.SetActive(true);
            SceneManager.LoadSceneAsync(1);
        }

    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper one, so ParkingLevelID gets 0 to 9 whatever
    /// ParkingLevelNum holds. ModeSelection calls this for Parking and FreeMode, so those choices
    /// start loading at once.
    /// </summary>
    public void LoadLevelGO()
    {
        PlayerPrefs.SetInt("ParkingLevelID", Random.Range(0,10));
        LoadingMenuObj.SetActive(true);
        SceneManager.LoadSceneAsync(1);

    }

    /// <summary>
    /// Takes the tab's name. Only Arrival, CheckPoint, Parking and FreeMode match, and any other
    /// string changes nothing. Each branch sets HomeMode for LoadLevel and stores Mode 1 to 4 for
    /// the next Start and AutoModeSelection.
    /// </summary>
    public void ModeSelection(string name)
    {
        if (name == "Arrival")
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Arrivial;
            PlayerPrefs.SetInt("Mode", 1);

            ArrivalLevel.SetActive(true);
            CheckPointLevel.SetActive(false);
            ParkingLevel.SetActive(false);
            FreeModeLevel.SetActive(false);
            // DORestart(false) replays the chosen tab's tween from its start, while the other
            // three run backwards.
            LevelAnim[0].DORestart(false);
            LevelAnim[1].DOPlayBackwards();
            LevelAnim[2].DOPlayBackwards();
            LevelAnim[3].DOPlayBackwards();
            arrivalImg.sprite = activeSP;
            checkpointImg.sprite = deactiveSP;
            parkingImg.sprite = deactiveSP;
            freemodeImg.sprite = deactiveSP;
        }
        else if (name == "CheckPoint")
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Checkpoint;
            PlayerPrefs.SetInt("Mode", 2);

            ArrivalLevel.SetActive(false);
            CheckPointLevel.SetActive(true);
            ParkingLevel.SetActive(false);
            FreeModeLevel.SetActive(false);
            LevelAnim[0].DOPlayBackwards();
            LevelAnim[1].DORestart(false);
            LevelAnim[2].DOPlayBackwards();
            LevelAnim[3].DOPlayBackwards();
            arrivalImg.sprite = deactiveSP;
            checkpointImg.sprite = activeSP;
            parkingImg.sprite = deactiveSP;
            freemodeImg.sprite = deactiveSP;
        }
        else if (name == "Parking")
        {
            // Parking hides the Arrival, CheckPoint and FreeMode panels and leaves ParkingLevel's
            // active state unchanged.
            mainmenuSR.HomeMode = MainMenu.MenuMode.Parking;
            PlayerPrefs.SetInt("Mode", 3);

            ArrivalLevel.SetActive(false);
            CheckPointLevel.SetActive(false);
            FreeModeLevel.SetActive(false);
            LevelAnim[0].DOPlayBackwards();
            LevelAnim[1].DOPlayBackwards();
            LevelAnim[2].DORestart(false);
            LevelAnim[3].DOPlayBackwards();
            arrivalImg.sprite = deactiveSP;
            checkpointImg.sprite = deactiveSP;
            parkingImg.sprite = activeSP;
            freemodeImg.sprite = deactiveSP;
            // Choosing Parking does not wait for a level pick: a random parking id is stored and
            // scene 1 starts loading.
            LoadLevelGO();
        }
        else if (name == "FreeMode")
        {
            // FreeMode hides the other three panels and leaves FreeModeLevel's active state
            // unchanged.
            mainmenuSR.HomeMode = MainMenu.MenuMode.FreeMode;
            PlayerPrefs.SetInt("Mode", 4);

            ArrivalLevel.SetActive(false);
            CheckPointLevel.SetActive(false);
            ParkingLevel.SetActive(false);
            LevelAnim[0].DOPlayBackwards();
            LevelAnim[1].DOPlayBackwards();
            LevelAnim[2].DOPlayBackwards();
            LevelAnim[3].DORestart(false);
            arrivalImg.sprite = deactiveSP;
            checkpointImg.sprite = deactiveSP;
            parkingImg.sprite = deactiveSP;
            freemodeImg.sprite = activeSP;
            // FreeMode also calls LoadLevelGO, so it too writes a random ParkingLevelID before
            // loading.
            LoadLevelGO();
        }
    }

    /// <summary>
    /// Restores the tab view from the stored Mode without loading a scene, and a missing key is
    /// written back as 1. Unlike ModeSelection, it only plays the three other tweens backwards and
    /// leaves the chosen one untouched.
    /// </summary>
    public void AutoModeSelection()
    {
        if (PlayerPrefs.GetInt("Mode") == 1 || PlayerPrefs.HasKey("Mode") == false)
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Arrivial;
            PlayerPrefs.SetInt("Mode", 1);

            ArrivalLevel.SetActive(true);
            CheckPointLevel.SetActive(false);
            ParkingLevel.SetActive(false);
            FreeModeLevel.SetActive(false);
            LevelAnim[1].DOPlayBackwards();
            LevelAnim[2].DOPlayBackwards();
            LevelAnim[3].DOPlayBackwards();
            arrivalImg.sprite = activeSP;
            checkpointImg.sprite = deactiveSP;
            parkingImg.sprite = deactiveSP;
            freemodeImg.sprite = deactiveSP;
        }
        else if (PlayerPrefs.GetInt("Mode") == 2)
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Checkpoint;
            // Rewriting the value read keeps Mode unchanged. Only the missing-key case in the
            // first branch adds a new key.
            PlayerPrefs.SetInt("Mode", 2);

            ArrivalLevel.SetActive(false);
            CheckPointLevel.SetActive(true);
            ParkingLevel.SetActive(false);
            FreeModeLevel.SetActive(false);
            LevelAnim[0].DOPlayBackwards();
            LevelAnim[2].DOPlayBackwards();
            LevelAnim[3].DOPlayBackwards();
            arrivalImg.sprite = deactiveSP;
            checkpointImg.sprite = activeSP;
            parkingImg.sprite = deactiveSP;
            freemodeImg.sprite = deactiveSP;
        }
        else if (PlayerPrefs.GetInt("Mode") == 3)
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Parking;
            PlayerPrefs.SetInt("Mode", 3);

            // As in ModeSelection, the Parking branch leaves ParkingLevel's active state as it is.
            ArrivalLevel.SetActive(false);
            CheckPointLevel.SetActive(false);
            FreeModeLevel.SetActive(false);
            LevelAnim[0].DOPlayBackwards();
            LevelAnim[1].DOPlayBackwards();
            LevelAnim[3].DOPlayBackwards();
            arrivalImg.sprite = deactiveSP;
            checkpointImg.sprite = deactiveSP;
            parkingImg.sprite = activeSP;
            freemodeImg.sprite = deactiveSP;
        }
        else if (PlayerPrefs.GetInt("Mode") == 4)
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.FreeMode;
            PlayerPrefs.SetInt("Mode", 4);

            ArrivalLevel.SetActive(false);
            CheckPointLevel.SetActive(false);
            ParkingLevel.SetActive(false);
            LevelAnim[0].DOPlayBackwards();
            LevelAnim[1].DOPlayBackwards();
            LevelAnim[2].DOPlayBackwards();
            arrivalImg.sprite = deactiveSP;
            checkpointImg.sprite = deactiveSP;
            parkingImg.sprite = deactiveSP;
            freemodeImg.sprite = activeSP;
        }
    }
}
