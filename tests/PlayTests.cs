/*
 * Plays through levels with the Play helpers and checks the gameplay flow. It covers checkpoints
 * taken in order, the finish line that waits for them, and the complete panel with its times,
 * stars, rewards and saved progress. It also covers pause, settings, scene changes, the
 * interstitial count and the help reminder. Contact sends OnTriggerEnter with the player's
 * collider, so a checkpoint or finish line reacts as if driven through. Each level load makes a
 * new LevelManager, so the tests fetch it again after every scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests : Play
{
    /// <summary>
    /// A level's checkpoints are the children of its group, in order.
    /// </summary>
    static Transform CheckPoint(GameObject group, int n)
    {
        return group.transform.GetChild(n);
    }

    [Fact]
    public void CheckPointsCountInOrderAndRevealTheNext()
    {
        // The help is already dismissed, so contacts count at once.
        PlayerPrefs.SetInt("CheckPTHelp", 1);
        LevelManager level = Level(2, "CkPointLevelID", 1);
        GameObject group = level.CheckPTLevels[1];
        CheckPointManger manager = level.checkPTManagerObj.GetComponent<CheckPointManger>();

        // Taking the first checkpoint marks it and hides its mesh and its child's mesh. It also
        // turns off child 5 of the checkpoint bar and reveals the second checkpoint with its
        // minimap marker.
        Contact(CheckPoint(group, 0), level);
        Assert.True(CheckPoint(group, 0).GetComponent<CheckPointSR>().ischecked);
        Assert.False(CheckPoint(group, 0).GetComponent<MeshRenderer>().enabled);
        Assert.False(CheckPoint(group, 0).GetChild(0).GetComponent<MeshRenderer>().enabled);
        Assert.False(manager.checkPointBG.transform.GetChild(5).gameObject.activeSelf);
        Assert.True(CheckPoint(group, 1).GetComponent<MeshRenderer>().enabled);
        Assert.True(CheckPoint(group, 1).GetComponent<bl_MiniMapItem>().enabled);

        // After the second contact not all are taken; the third completes the set and turns off
        // child 7 of the bar.
        Contact(CheckPoint(group, 1), level);
        Assert.False(manager.isAllCheckPTchecked);
        Contact(CheckPoint(group, 2), level);
        Assert.True(manager.isAllCheckPTchecked);
        Assert.False(manager.checkPointBG.transform.GetChild(7).gameObject.activeSelf);
    }

    [Fact]
    public void CheckPointOutOfOrderDoesNotCountAndTheFinishWaitsForAll()
    {
        PlayerPrefs.SetInt("CheckPTHelp", 1);
        LevelManager level = Level(2, "CkPointLevelID", 0);
        GameObject group = level.CheckPTLevels[0];
        // Touching the second checkpoint first does not count, and the finish shows nothing until
        // all three are taken in order.
        Contact(CheckPoint(group, 1), level);
        Assert.False(CheckPoint(group, 1).GetComponent<CheckPointSR>().ischecked);

        Contact(level.finishlineObj, level);
        Assert.False(level.finishlineObj.finishtext.activeSelf);
        for (int n = 0; n < 3; n++)
        {
            Contact(CheckPoint(group, n), level);
        }
        Contact(level.finishlineObj, level);
        Assert.True(level.finishlineObj.finishtext.activeSelf);
    }

    [Fact]
    public void ParkingLevelsAboveFourNeedTheirCheckPoints()
    {
        // Parking level 6 is above four, so the parking checkpoint manager is on and the finish
        // waits for three checkpoints; taking the last one hides its minimap marker.
        LevelManager level = Level(3, "ParkingLevelID", 6);
        GameObject group = level.ParkingLevels[6];
        Assert.True(level.checkPTManagerObjParking.activeSelf);
        Contact(level.finishlineObj, level);
        Assert.False(level.finishlineObj.finishtext.activeSelf);

        for (int n = 0; n < 3; n++)
        {
            Contact(CheckPoint(group, n), level);
        }
        Assert.False(CheckPoint(group, 2).GetComponent<bl_MiniMapItem>().enabled);
        Contact(level.finishlineObj, level);
        Assert.True(level.finishlineObj.finishtext.activeSelf);
    }

    [Fact]
    public void FinishShowsTheCompletePanelTwoSecondsLaterAndSavesProgress()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        level.ReadytoStartMenu();
        // Finishing at 20 s shows the finish text at once; the complete panel is still hidden 1.5
        // s later and shown by 2.5 s, with the finish text gone.
        Seconds(20);
        Contact(level.finishlineObj, level);
        Assert.True(level.finishlineObj.finishtext.activeSelf);
        Seconds(1.5f);
        Assert.False(level.levcomptObj.activeSelf);
        Seconds(1);

        Assert.True(level.levcomptObj.activeSelf);
        Assert.False(level.finishlineObj.finishtext.activeSelf);
        // The panel shows 00:20 against 01:00, three stars, and a 1700 reward plus a 300 bonus,
        // 1700 + 300 = 2000. The best time, the stars, an unlock count of 2, the 2000 coins and a
        // distance of 500 are saved.
        Assert.Equal("00:20", level.finishTXT[0].text);
        Assert.Equal("01:00", level.finishTXT[1].text);
        Assert.True(level.AllStars[2].activeSelf);
        Assert.Equal("$ 1700", level.finishTXT[2].text);
        Assert.Equal("$ 300", level.finishTXT[3].text);
        Assert.Equal("$ 2000", level.finishTXT[4].text);
        Assert.Equal(0, PlayerPrefs.GetFloat("ArrivalMinutes0"));
        Assert.Equal(20, PlayerPrefs.GetFloat("ArrivalSeconds0"), 2);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStarAR0"));
        Assert.Equal(2, PlayerPrefs.GetInt("ArrivalLevelNum"));
        Assert.Equal(2000, PlayerPrefs.GetInt("Tcoins"));
        Assert.Equal(500, PlayerPrefs.GetFloat("TDistance"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void PauseFreezesTimeAndSoundAndResumeGivesThemBack()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        level.ReadytoStartMenu();
        // Pausing hides the controller, sets the time scale to 0, and pauses and silences the
        // listener; resuming undoes each step and runs the pause tween backwards.
        level.PauseMenu1();
        Assert.True(level.pauseMenuObj.activeSelf);
        Assert.False(level.Controller[0].activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, AudioListener.volume);

        level.ResumeMenu();
        Assert.False(level.pauseMenuObj.activeSelf);
        Assert.True(level.Controller[0].activeSelf);
        Assert.True(level.pauseAnim[0].isBackwards);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void SettingsSwitchIconsSavedValuesAndTheCarsSounds()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        // Each OFF call flips its icons and saved value and mutes the music and engine sources;
        // gameSoundToON then unmutes only the music.
        level.gameSoundToOFF();
        level.vehicleSoundToOFF();
        level.VibrationToOFF();
        Assert.True(level.MusicOFF.activeSelf);
        Assert.False(level.vehicleON.activeSelf);
        Assert.True(level.VibrationOFF.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("vibration"));
        Assert.True(level.PlayerSrObj.musicSound.mute);
        Assert.True(level.PlayerSrObj.engineSound.mute);
        level.gameSoundToON();
        Assert.False(level.PlayerSrObj.musicSound.mute);
        Assert.True(level.MusicON.activeSelf);

        // ControllMenu toggles between arrow and wheel steering and saves 2 for arrows; OptionMenu
        // toggles the settings panel and closes it by running its tween backwards.
        level.ControllMenu();
        Assert.True(level.ArrowSteer.activeSelf);
        Assert.False(level.wheelSteer.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("controll"));
        level.ControllMenu();
        Assert.True(level.wheelSteer.activeSelf);

        level.OptionMenu();
        Assert.True(level.SettingMenuObj.activeSelf);
        level.OptionMenu();
        Assert.False(level.SettingMenuObj.activeSelf);
        Assert.True(level.SettingAnim[0].isBackwards);
    }

    [Fact]
    public void NextRetryAndHomeReloadTheRightScene()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        // NextLev shows the loading panel; one frame later a new LevelManager, set as the static
        // instance, runs arrival level 1.
        level.NextLev();
        Assert.True(level.loadingObj.activeSelf);
        SceneManager.RunFrame(0.02f);
        level = Object.FindObjectOfType<LevelManager>();
        Assert.Same(level, LevelManager.StaticInstance);
        Assert.True(level.ArrivalLevels[1].activeSelf);

        // Retry reloads the same level id and leaves a parking level id between 0 and 9.
        level.RetryLev();
        SceneManager.RunFrame(0.02f);
        level = Object.FindObjectOfType<LevelManager>();
        Assert.True(level.ArrivalLevels[1].activeSelf);
        Assert.InRange(PlayerPrefs.GetInt("ParkingLevelID"), 0, 9);

        // With the complete panel up, three seconds (30 frames) are saved as TimeSpend when going
        // home.
        level.ReadytoStartMenu();
        level.levcomptObj.SetActive(true);
        Seconds(3);
        level.BacktoHome();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(3, PlayerPrefs.GetFloat("TimeSpend"), 1);
    }

    [Fact]
    public void HomeFromThePauseMenuSavesNoTime()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        level.ReadytoStartMenu();
        Seconds(1);
        // Going home from pause restores the time scale and audio, and with no complete panel it
        // saves no time.
        level.PauseMenu1();
        level.BacktoHome();
        Assert.Equal(1, Time.timeScale);
        Assert.False(PlayerPrefs.HasKey("TimeSpend"));
        Assert.False(AudioListener.pause);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void RetryShowsAnInterstitialOnEveryThirdRetry()
    {
        string[] logs = new string[3];
        // Each loop loads a fresh level, but the static counter carries over: only the third retry
        // logs an interstitial, and the counter is back at 0 afterwards.
        for (int i = 0; i < 3; i++)
        {
            LevelManager level = Level(1, "ArrivalLevelID", 0);
            logs[i] = Log(level.RetryLev);
        }
        Assert.DoesNotContain("Interstitial", logs[0]);
        Assert.DoesNotContain("Interstitial", logs[1]);
        Assert.Contains("Interstitial", logs[2]);
        Assert.Equal(0, LevelManager.adscounter);
    }

    [Fact]
    public void HelpStartsTheClockReminderIsSavedAndTheCarTurns()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        // The first OFFReminder shows the arrow, the second hides it without saving, and the third
        // saves ArrivalHelp as 1.
        level.OFFReminder();
        Assert.True(level.ArrowObjARR.activeSelf);
        level.OFFReminder();
        Assert.False(level.ArrowObjARR.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ArrivalHelp"));
        level.OFFReminder();
        Assert.Equal(1, PlayerPrefs.GetInt("ArrivalHelp"));
        level.ReadytoStartMenu();
        Assert.False(level.ArrivalHelp.activeSelf);
        Assert.True(level.isReadytoGo);
        Seconds(1);
        Assert.True(level.finishlineObj.seconds > 0.9f);

        // RePositionPlayer leaves the car at a yaw of 2 degrees.
        level.RePositionPlayer();
        Assert.Equal(2, level.playerCar.eulerAngles.y);

        // With ArrivalHelp saved, a reloaded level skips the help and is ready at once.
        level = Level(1, "ArrivalLevelID", 0);
        Assert.False(level.ArrivalHelp.activeSelf);
        Assert.True(level.isReadytoGo);
    }
}
