/*
 * Times a level run, fails it when the run exceeds the allowed time, and completes it when the
 * player crosses the finish trigger. Update calls TimeUp each frame and compares elapsed time
 * against the limit held in bestMin and bestSec. Going over the limit freezes the car and shows
 * the fail panel, and ResumeMenu adds time so the run can continue. Crossing the line, when the
 * mode's conditions hold, shows the finish text; two seconds later ShowMenu rates the run with
 * stars, unlocks the next level and saves a per-level best time in PlayerPrefs under keys for the
 * current mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinishLine : MonoBehaviour
{

    public GameObject finishtext;
    public GameObject levelcomptobj;
    public GameObject levelfailedobj;
    /// <summary>
    /// Found at Start from the VehicleControl in the scene, replacing any value set in the
    /// inspector.
    /// </summary>
    public Transform playerCar;
    /// <summary>
    /// Made kinematic on failure and on completion. ShowMenu checks this state and does nothing if
    /// the car is already frozen.
    /// </summary>
    Rigidbody playerRigid;
    public GameObject[] ControllerObj;
    //Time Texts
    public float seconds, minutes;
    /// <summary>
    /// Display-only counter for the fraction field. It runs down from 60 at 500 units per second
    /// and wraps, and it is never added to the elapsed time.
    /// </summary>
    float miliseconds;
    /// <summary>
    /// Only assigned in Checkpoint mode and in Parking levels with an ID above 4, which are the
    /// same cases in which the finish trigger reads it.
    /// </summary>
    public CheckPointManger checkptmanager;
    //best time
    public float bestMin;
    public float bestSec;
    /// <summary>
    /// Stars earned by the last completed run, from 0 to 3, set by ShowStars.
    /// </summary>
    public int StarCounter;
    public Text besttimeUITXT;

    /// <summary>
    /// _text shows minutes and seconds, and _text2 shows the wrapping fraction counter.
    /// </summary>
    public Text _text;
    public Text _text2;


    // Use this for initialization
    void Start()
    {
        // The first VehicleControl found is treated as the player car, and its Rigidbody is cached
        // for stopping and freezing.
        playerCar = FindObjectOfType<VehicleControl>().transform;
        playerRigid = playerCar.GetComponent<Rigidbody>();
        if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Checkpoint)
        {
            checkptmanager = FindObjectOfType<CheckPointManger>();
        }
        // Parking levels with an ID of 4 or less finish without checkpoints (see OnTriggerEnter),
        // so no manager is looked up for them.
        if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking && PlayerPrefs.GetInt("ParkingLevelID")>4)
        {
            checkptmanager = FindObjectOfType<CheckPointManger>();
        }
        minutes = 0;
        seconds = 0;
        // FreeMode has no time limit, so the limit text is left untouched there.
        if (LevelManager.StaticInstance.playmode != LevelManager.PlayMode.FreeMode)
        {
            besttimeUITXT.text = string.Format("{0:00}:{1:00}", bestMin, bestSec);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Advances the timer before the limit check, so the comparison sees this frame's time.
        TimeUp();
        if (LevelManager.StaticInstance.playmode != LevelManager.PlayMode.FreeMode)
        {
            besttimeUITXT.text = string.Format("{0:00}:{1:00}", bestMin, bestSec);
        }
        // Fails the run once elapsed time passes the limit. For example, with bestMin 1 and
        // bestSec 30 the limit is 90 s, so 1:30.02 fails. The check on the fail panel keeps this
        // from running again every frame while the panel is shown.
        if (((minutes * 60 + seconds) - (bestMin * 60 + bestSec)) > 0 && LevelManager.StaticInstance.playmode != LevelManager.PlayMode.FreeMode && !levelfailedobj.activeSelf)
        {
            playerRigid.velocity = Vector3.zero;
            playerRigid.isKinematic = true;
            LevelManager.StaticInstance.MinimapObj.SetActive(false);
            LevelManager.StaticInstance.toHideControllMenu();
            // Once the player has resumed at least once, the resume button is hidden on later
            // failures.
            if(LevelManager.StaticInstance.resumercounter>0){
                LevelManager.StaticInstance.crashResumeBtn.SetActive(false);
            }
            levelfailedobj.SetActive(true);
            // Audio is muted while the fail panel is up, and ResumeMenu restores it.
            AudioListener.volume = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag=="playercollider")
        {
            // Ignores the trigger while the finish text or the completion panel is already shown,
            // so crossing again cannot start a second finish.
            if (!finishtext.activeSelf && !levelcomptobj.activeSelf)
            {
                if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Arrivial)
                {
                    GetComponent<MeshRenderer>().enabled = false;
                    finishtext.SetActive(true);
                    OnFinsh();
                }
                else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Checkpoint)
                {
                    // Checkpoint mode only finishes after the last checkpoint has set the
                    // manager's flag; crossing earlier does nothing.
                    if (checkptmanager.isAllCheckPTchecked)
                    {
                        GetComponent<MeshRenderer>().enabled = false;
                        finishtext.SetActive(true);
                        OnFinsh();
                    }
                }
                else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking)
                {
                    // Parking levels with an ID above 4 require all checkpoints, while lower IDs
                    // finish on contact.
                    if(PlayerPrefs.GetInt("ParkingLevelID")>4){
                        if (checkptmanager.isAllCheckPTchecked)
                        {
                            GetComponent<MeshRenderer>().enabled = false;
                            finishtext.SetActive(true);
                            OnFinsh();
                        }
                    }else{
                        GetComponent<MeshRenderer>().enabled = false;
                        finishtext.SetActive(true);
                        OnFinsh();
                    }
                    
                }
                Debug.Log("Finished Call");
            }
        }
    }
    /// <summary>
    /// Continues a failed run by raising the limit by 15 seconds, so a 90 s limit becomes 105 s and
    /// the Update check turns false again. It also undoes the freeze, the hidden UI and the muting
    /// done on failure. The counter it increments hides the resume button on the next failure.
    /// </summary>
    public void ResumeMenu(){
        bestSec += 15f;
        playerRigid.isKinematic = false;
        LevelManager.StaticInstance.MinimapObj.SetActive(true);
        LevelManager.StaticInstance.toShowHideenControllMenu();
        levelfailedobj.SetActive(false);
        LevelManager.StaticInstance.resumercounter++;
        AudioListener.volume = 1;
    }
    
    /// <summary>
    /// Stops the car and schedules ShowMenu by name after two seconds. The finish text, now shown,
    /// also stops TimeUp, so the recorded time is the crossing time.
    /// </summary>
    public void OnFinsh()
    {
        playerRigid.velocity = Vector3.zero;
        Invoke("ShowMenu", 2);
    }

    public void ShowMenu()
    {
        // If the car is already kinematic, for example frozen by the failure path, nothing is
        // completed.
        if (!playerRigid.isKinematic)
        {
            SoundController.Static.PlayLevlComptSound();
            playerRigid.isKinematic = true;
            levelcomptobj.SetActive(true);
            finishtext.SetActive(false);
            LevelManager.StaticInstance.MinimapObj.SetActive(false);
            // Stars are computed and the next level unlocked before the best time is written.
            ShowStars();
            // Adds this level's distance to the running total kept across sessions.
            PlayerPrefs.SetFloat("TDistance", (PlayerPrefs.GetFloat("TDistance") + LevelManager.StaticInstance.LevelDist));
            LevelManager.StaticInstance.toHideControllMenu();
            LevelManager.StaticInstance.LevelCompleteMenu();
            if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Arrivial)
            {
                ArrivalFinished();
            }
            else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Checkpoint)
            {
                if (checkptmanager.isAllCheckPTchecked)
                {
                    CheckPointFinished();
                }
            }
            else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking)
            {
                ParkingFinished();
            }
        }
    }

    /// <summary>
    /// Keeps the fastest completion for each Arrival level under keys suffixed with the level ID. A
    /// first completion is stored as is. Otherwise, equal minutes with fewer seconds replace only
    /// the seconds, and fewer minutes replace both values. For example, with 1:40 stored, a 1:35
    /// run stores 35 seconds, a 0:50 run stores 0 and 50, and a 2:10 run stores nothing.
    /// </summary>
    public void ArrivalFinished()
    {
        if (PlayerPrefs.HasKey("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID").ToString()))
        {
            if (PlayerPrefs.GetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID").ToString()) == minutes)
            {
                if (PlayerPrefs.GetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID").ToString()) != seconds)
                {
                    if (PlayerPrefs.GetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID").ToString()) > seconds)
                    {
                        PlayerPrefs.SetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID").ToString(), seconds);
                    }
                }
            }
            if (PlayerPrefs.GetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID").ToString()) > minutes)
            {
                PlayerPrefs.SetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID").ToString(), minutes);
                PlayerPrefs.SetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID").ToString(), seconds);
            }

        }
        else
        {
            PlayerPrefs.SetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID").ToString(), minutes);
            PlayerPrefs.SetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID").ToString(), seconds);
        }
    }
    /// <summary>
    /// Applies the same best-time rule as ArrivalFinished to the Checkpoint keys for
    /// CkPointLevelID.
    /// </summary>
    public void CheckPointFinished()
    {
        if (PlayerPrefs.HasKey("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID").ToString()))
        {
            if (PlayerPrefs.GetFloat("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID").ToString()) == minutes)
            {
                if (PlayerPrefs.GetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID").ToString()) != seconds)
                {
                    if (PlayerPrefs.GetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID").ToString()) > seconds)
                    {
                        PlayerPrefs.SetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID").ToString(), seconds);
                    }
                }
            }
            if (PlayerPrefs.GetFloat("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID").ToString()) > minutes)
            {
                PlayerPrefs.SetFloat("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID").ToString(), minutes);
                PlayerPrefs.SetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID").ToString(), seconds);
            }

        }
        else
        {
            PlayerPrefs.SetFloat("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID").ToString(), minutes);
            PlayerPrefs.SetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID").ToString(), seconds);
        }
    }
    /// <summary>
    /// Applies the same best-time rule to the Parking keys for ParkingLevelID.
    /// </summary>
    public void ParkingFinished()
    {
        if (PlayerPrefs.HasKey("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID").ToString()))
        {
            if (PlayerPrefs.GetFloat("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID").ToString()) == minutes)
            {
                if (PlayerPrefs.GetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID").ToString()) != seconds)
                {
                    if (PlayerPrefs.GetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID").ToString()) > seconds)
                    {
                        PlayerPrefs.SetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID").ToString(), seconds);
                    }
                }
            }
            if (PlayerPrefs.GetFloat("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID").ToString()) > minutes)
            {
                PlayerPrefs.SetFloat("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID").ToString(), minutes);
                PlayerPrefs.SetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID").ToString(), seconds);
            }

        }
        else
        {
            PlayerPrefs.SetFloat("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID").ToString(), minutes);
            PlayerPrefs.SetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID").ToString(), seconds);
        }
    }

   /// <summary>
   /// Builds a best-time label from the saved Arrival record of the current Arrival level, whatever
   /// the mode. Values under 10 get a leading zero and seconds are floored, so 1 minute 7.8 seconds
   /// reads 01:07.
   /// </summary>
   string ReadBestTime()
    {
        float m = PlayerPrefs.GetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID").ToString());
        float s = PlayerPrefs.GetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID").ToString());
        string mintext=m.ToString();
        string sectxt = Mathf.Floor(s).ToString();
        if(m<10){
            mintext = "0"+m.ToString();
        }
        if(s<10){
            sectxt = "0"+Mathf.Floor(s).ToString();
        }
        return "Best Time       : " + mintext + ":" + sectxt;
    }

    /// <summary>
    /// Formats the running time the same way, so 12 minutes 5.4 seconds reads 12:05.
    /// </summary>
    string ReadCurrentTime()
    {
        string mintext;
        string sectxt;
        if(minutes<10){
            mintext = "0"+minutes.ToString();
        }else{
            mintext = minutes.ToString();
        }
        if (seconds < 10)
        {
            sectxt = "0" + Mathf.FloorToInt(seconds).ToString();
        }
        else
        {
            sectxt = Mathf.FloorToInt(seconds).ToString();
        }
        return "CurrentTime : " + mintext + ":" + sectxt;
    }

    public void TimeUp()
    {
        // The clock runs only while the level is ready, neither the finish text nor the completion
        // panel is shown, and no ad is open, so it stops at the finish line.
        if (LevelManager.StaticInstance.isReadytoGo && !finishtext.activeSelf && !levelcomptobj.activeSelf && !LevelManager.StaticInstance.isAdsOpened)
        {
            // Seconds carry into minutes once they reach 60, keeping the overflow and this frame's
            // time.
            if (seconds >= 60)
            {
                seconds += Time.deltaTime - 60;
                minutes++;
                _text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
                    _text2.text = string.Format(":{0:00}", Mathf.Abs(miliseconds));
            }
            else
            {
                seconds += Time.deltaTime;
                // Seconds are floored, so 59.7 seconds shows as 59.
                _text.text = string.Format("{0:00}:{1:00}", minutes, Mathf.Floor(seconds));
                    _text2.text = string.Format(":{0:00}", Mathf.Abs(miliseconds));
            }
            // The fraction counter wraps back to 60 when it reaches 0 or below. At 60 frames per
            // second it drops about 8.3 per frame, so it can end a frame slightly negative, and
            // Mathf.Abs keeps the shown digits positive.
            if (miliseconds <= 0)
            {
                miliseconds = 60;
            }
            miliseconds -= Time.deltaTime * 500;
            _text2.text = string.Format(":{0:00}", Mathf.Abs(miliseconds));
        }
    }
    /// <summary>
    /// Countdown counterpart to TimeUp, under the same conditions. When seconds reach 0 it borrows
    /// a minute and sets seconds to 59, so 2:00 becomes 1:59, and at 0:00 it holds at zero.
    /// </summary>
    public void TimeDown(){
        if (LevelManager.StaticInstance.isReadytoGo && !finishtext.activeSelf && !levelcomptobj.activeSelf && !LevelManager.StaticInstance.isAdsOpened)
        {
            if (seconds<= 0)
            {
                if (minutes > 0)
                {
                    seconds = 59;
                    minutes--;
                }
                else
                {
                    seconds = 0;
                    minutes = 0;
                }
                _text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
                    _text2.text = string.Format(":{0:00}", Mathf.Abs(miliseconds));
            }
            else
            {
                seconds -= Time.deltaTime;
                _text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
                    _text2.text = string.Format(":{0:00}", Mathf.Abs(miliseconds));
            }
            if (miliseconds <= 0)
            {
                miliseconds = 60;
            }
            miliseconds -= Time.deltaTime * 500;
            _text2.text = string.Format(":{0:00}", Mathf.Abs(miliseconds));
        }
    }
  
    /// <summary>
    /// Rates the run by the margin between the limit and the elapsed time. A margin of 10 s or more
    /// gives 3 stars, 5 to under 10 gives 2, 0 to under 5 gives 1, and a negative margin gives 0.
    /// For example, a 90 s limit finished in 78 s leaves 12 s and earns 3 stars.
    /// </summary>
    public void ShowStars()
    {
        if(((bestMin * 60 + bestSec) - (minutes * 60 + seconds)) >= 10f){
            StarCounter = 3;
            // Three-star runs add 300 to the level bonus, except in Parking mode.
            if(LevelManager.StaticInstance.playmode!=LevelManager.PlayMode.Parking){
                LevelManager.StaticInstance.Bonusvalue+=300;
            }
        }else if(((bestMin * 60 + bestSec) - (minutes * 60 + seconds)) >= 5f && ((bestMin * 60 + bestSec) - (minutes * 60 + seconds)) < 10f)
        {
            StarCounter = 2;
        }else if(((bestMin * 60 + bestSec) - (minutes * 60 + seconds)) < 5f && ((bestMin * 60 + bestSec) - (minutes * 60 + seconds)) >= 0f)
        {
            StarCounter = 1;
        }else if(((bestMin * 60 + bestSec) - (minutes * 60 + seconds)) < 0f)
        {
            StarCounter = 0;
        }
        if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Arrivial)
        {
            // The new rating replaces the stored one for this level, whatever it was.
            PlayerPrefs.SetInt("LevelStarAR" + PlayerPrefs.GetInt("ArrivalLevelID").ToString(), StarCounter);
            // The next level is unlocked only when this is the highest unlocked level. With
            // ArrivalLevelNum at 3, finishing level ID 2 raises it to 4, while replaying level 0
            // changes nothing.
            if (PlayerPrefs.GetInt("ArrivalLevelID")+1 == PlayerPrefs.GetInt("ArrivalLevelNum"))
            {
                PlayerPrefs.SetInt("ArrivalLevelNum", PlayerPrefs.GetInt("ArrivalLevelNum") + 1);
            }
        }
        else if(LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Checkpoint)
        {
            PlayerPrefs.SetInt("LevelStarCK" + PlayerPrefs.GetInt("CkPointLevelID").ToString(), StarCounter);
            if (PlayerPrefs.GetInt("CkPointLevelID")+1 == PlayerPrefs.GetInt("CkPointLevelNum"))
            {
                PlayerPrefs.SetInt("CkPointLevelNum", PlayerPrefs.GetInt("CkPointLevelNum") + 1);
            }
        }else if(LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking)
        {
            PlayerPrefs.SetInt("LevelStarPK" + PlayerPrefs.GetInt("ParkingLevelID").ToString(), StarCounter);
            if (PlayerPrefs.GetInt("ParkingLevelID")+1 == PlayerPrefs.GetInt("ParkingLevelNum"))
            {
                PlayerPrefs.SetInt("ParkingLevelNum", PlayerPrefs.GetInt("ParkingLevelNum") + 1);
            }
        }
    }
}
