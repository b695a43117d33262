/*
 * Drives the level scene through the Play helpers and checks what LevelManager and FinishLine set
 * up and show. It covers which car, level, roadblock and help panel come on from saved
 * PlayerPrefs, the speed and distance readouts, the AI car zones, and the race clock with its
 * time-out, resume and pause rules. Each test opens the menu, saves a mode and level id, continues
 * into the level, then advances frames with Seconds, so every clock value is a count of 0.1-second
 * frames. Mode 1 loads arrival levels and mode 2 checkpoint levels.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void LevelSetupActivatesTheChosenCarLevelRoadblockAndHelpAndPlacesTheCar()
    {
        // Car 1 is chosen before loading, so the level must switch on the second entry of AllCars
        // and leave the first off.
        PlayerPrefs.SetInt("CarID", 1);
        // With a signed-in local user, the achievement id must appear in the console output that
        // Log captures; the next test checks the default signed-out case.
        Social.localUser.authenticated = true;
        LevelManager level = null;
        // Arrival level 3 must place the car at its own start point and show the arrival help, and
        // the level is not ready while the help is up.
        string log = Log(() => level = Level(1, "ArrivalLevelID", 3));

        Assert.True(level.AllCars[1].activeSelf);
        Assert.False(level.AllCars[0].activeSelf);
        Assert.True(level.ArrivalLevels[3].activeSelf);
        Assert.False(level.ArrivalLevels[0].activeSelf);
        Assert.True(level.roadblocks[0].activeSelf);
        Assert.True(level.ArrivalHelp.activeSelf);
        Assert.False(level.isReadytoGo);
        Assert.Equal(level.PlayerPosArrival[3].position, level.playerCar.position);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_1", log);
    }

    [Fact]
    public void LevelSetupSkipsDismissedHelpAndAppliesSavedSound()
    {
        // A saved 1 under CheckPTHelp means the help was dismissed before, so the level starts
        // ready; GMusic and VSound of 1 read as sound off, giving the OFF icons, zero listener
        // volume and muted car sources.
        PlayerPrefs.SetInt("CheckPTHelp", 1);
        PlayerPrefs.SetInt("GMusic", 1);
        PlayerPrefs.SetInt("VSound", 1);
        LevelManager level = null;
        string log = Log(() => level = Level(2, "CkPointLevelID", 2));

        Assert.True(level.checkPTManagerObj.activeSelf);
        Assert.False(level.checkPTManagerObjParking.activeSelf);
        Assert.True(level.CheckPTLevels[2].activeSelf);
        Assert.False(level.CheckPTHelp.activeSelf);
        Assert.True(level.isReadytoGo);
        Assert.True(level.MusicOFF.activeSelf);
        Assert.True(level.vehicleOFF.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(level.PlayerSrObj.engineSound.mute);
        Assert.True(level.PlayerSrObj.musicSound.mute);
        Assert.DoesNotContain("YOUR_ACHIEVEMENT", log);
    }

    [Fact]
    public void HudFollowsTheCarAndFarAICarsAreHidden()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        level.ReadytoStartMenu();
        // The car moves at 20 m/s, and Seconds(1.1f) runs 11 frames, so the readout must show 20 ×
        // 3.6 = 72 km/h.
        level.playerCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        Seconds(1.1f);

        Assert.Equal("72 km/h", level.speedtxt.text);
        Assert.Equal("2", level.destanccetxt.text);
        // Early on only the first AI car of zone 1 is on; ten seconds later the second is shown
        // too, and HideAICars and ShowAICars switch the whole zone by hand.
        Assert.True(level.carAIZone1[0].activeSelf);
        Assert.False(level.carAIZone1[1].activeSelf);

        Seconds(10);
        Assert.True(level.carAIZone1[1].activeSelf);
        level.HideAICars(level.carAIZone1);
        Assert.False(level.carAIZone1[0].activeSelf);
        level.ShowAICars(level.carAIZone1);
        Assert.True(level.carAIZone1[2].activeSelf);
    }

    [Fact]
    public void ClockCountsTheTimeOutFailsOnceAndResumingAddsFifteenSeconds()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        level.ReadytoStartMenu();
        FinishLine finish = level.finishlineObj;
        // A best of 0:03 brings the time-out soon: at 2 s (20 frames) the clock reads 00:02 and
        // the level still runs.
        finish.bestMin = 0;
        finish.bestSec = 3;
        Seconds(2);
        Assert.Equal("00:02", finish._text.text);
        Assert.False(level.levFailedObj.activeSelf);

        // At 3.5 s the limit has passed, so the failed panel shows, the car is frozen as
        // kinematic, the minimap hides and a resume button is offered.
        Seconds(1.5f);
        Assert.True(level.levFailedObj.activeSelf);
        Assert.True(level.playerCar.GetComponent<Rigidbody>().isKinematic);
        Assert.False(level.MinimapObj.activeSelf);
        Assert.True(level.crashResumeBtn.activeSelf);
        // Volume is raised by hand to check that the failed state does not keep lowering it on
        // later frames.
        AudioListener.volume = 1;
        Seconds(1);
        Assert.Equal(1, AudioListener.volume);

        // Resuming adds 15 s to the limit (3 + 15 = 18), so ten more seconds stay under it and
        // five more exceed it; the second failure offers no resume button.
        level.ResumeCrashedMenu();
        Assert.Equal(18, finish.bestSec);
        Assert.False(level.levFailedObj.activeSelf);
        Assert.False(level.playerCar.GetComponent<Rigidbody>().isKinematic);
        Seconds(10);
        Assert.False(level.levFailedObj.activeSelf);
        Seconds(5);
        Assert.True(level.levFailedObj.activeSelf);
        Assert.False(level.crashResumeBtn.activeSelf);

        // TimeDown borrows from the minutes: 1:00 becomes 0:59.
        finish.minutes = 1;
        finish.seconds = 0;
        finish.TimeDown();
        Assert.Equal(0, finish.minutes);
        Assert.Equal(59, finish.seconds);
    }

    [Fact]
    public void ClockCountsSixtySecondsToTheMinute()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        level.ReadytoStartMenu();
        FinishLine finish = level.finishlineObj;
        finish.bestMin = 5;
        // 597 frames make 59.7 s, shown as 00:59; 303 more frames give 90 s, held as 1 minute and
        // 30 seconds.
        Seconds(59.7f);
        Assert.Equal("00:59", finish._text.text);
        Seconds(30.3f);
        Assert.Equal(1, finish.minutes);
        Assert.Equal(30, finish.seconds, 1);
        // Finishing at 1:59.7 and then waiting 2.5 s must still show 01:59, so the panel keeps the
        // time at contact with the fraction dropped.
        finish.seconds = 59.7f;
        Contact(finish, level);
        Seconds(2.5f);
        Assert.Equal("01:59", level.finishTXT[0].text);
    }

    [Fact]
    public void ClockStandsStillUntilTheHelpIsClosedAndWhilePaused()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        FinishLine finish = level.finishlineObj;
        // Before ReadytoStartMenu, the pause menu does not open and the clock stays at 0.
        level.PauseMenu1();
        Assert.False(level.pauseMenuObj.activeSelf);
        Seconds(2);
        Assert.Equal(0, finish.seconds);

        level.ReadytoStartMenu();
        Seconds(1);
        // Once the level has started and run a second, pausing must freeze the clock for two more
        // seconds.
        level.PauseMenu1();
        float paused = finish.seconds;
        Seconds(2);
        Assert.Equal(paused, finish.seconds);
    }
}
