/*
 * Loads the menu scene through Play.Menu and checks LevelSelect. It covers the level lists with
 * their lock state, stars and best times read from PlayerPrefs, and the mode tabs with their
 * sprites and tweens. It also covers LoadLevel, which either starts the level scene (build index
 * 1) on the next frame or stays in the menu. The On helper reads whether a given child of a level
 * button is active, and that is how lock and star marks are checked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    static bool On(GameObject button, int child)
    {
        return button.transform.GetChild(child).gameObject.activeSelf;
    }

    [Fact]
    public void LevelListShowsUnlockedLevelsStarsAndBestTimesWithLevelOneUnlockedOnAFirstRun()
    {
        // Two stars and a best of 1:07.8 are saved for arrival level 0 and three stars for parking
        // level 0; checkpoint levels have nothing saved.
        PlayerPrefs.SetInt("LevelStarAR0", 2);
        PlayerPrefs.SetFloat("ArrivalMinutes0", 1);
        PlayerPrefs.SetFloat("ArrivalSeconds0", 7.8f);
        PlayerPrefs.SetInt("LevelStarPK0", 3);
        LevelSelect menu = Menu();

        // With no unlock count saved, each mode has its first level unlocked and its second
        // locked, shown by children 1 and 2 of each button.
        foreach (GameObject[] levels in new[] { menu.ArrivalLevels, menu.CkPointLevels, menu.ParkingLevels })
        {
            Assert.True(On(levels[0], 1));
            Assert.False(On(levels[0], 2));
            Assert.False(On(levels[1], 1));
            Assert.True(On(levels[1], 2));
        }
        // Two stars switch on child 4 but not child 5, and three stars switch on child 5. A best
        // of 1 min 7.8 s shows as 01:07, and a time never saved shows as 00:00.
        Assert.True(On(menu.ArrivalLevels[0], 4));
        Assert.False(On(menu.ArrivalLevels[0], 5));
        Assert.True(On(menu.ParkingLevels[0], 5));
        Assert.Equal("01:07", menu.ArrivalbestTime[0].text);
        Assert.Equal("00:00", menu.CkPointTime[0].text);
    }

    [Fact]
    public void ModeTabsSwitchPanelSpritesAndTweensAndAreRestored()
    {
        LevelSelect menu = Menu();
        // Choosing CheckPoint saves mode 2, shows its panel, swaps the active and inactive tab
        // sprites, and plays tween 1 forward while tween 0 runs backwards.
        menu.ModeSelection("CheckPoint");

        Assert.Equal(2, PlayerPrefs.GetInt("Mode"));
        Assert.True(menu.CheckPointLevel.activeSelf);
        Assert.False(menu.ArrivalLevel.activeSelf);
        Assert.Same(menu.activeSP, menu.checkpointImg.sprite);
        Assert.Same(menu.deactiveSP, menu.arrivalImg.sprite);
        Assert.False(menu.LevelAnim[1].isBackwards);
        Assert.True(menu.LevelAnim[0].isBackwards);

        // PlayerPrefs survive the reload, so AutoModeSelection on a fresh menu restores the
        // checkpoint tab from the saved mode.
        menu = Menu();
        menu.AutoModeSelection();
        Assert.Equal(MainMenu.MenuMode.Checkpoint, menu.mainmenuSR.HomeMode);
        Assert.True(menu.CheckPointLevel.activeSelf);
        Assert.False(menu.ArrivalLevel.activeSelf);
        Assert.Same(menu.activeSP, menu.checkpointImg.sprite);
    }

    [Fact]
    public void ParkingAndFreeModeTabsStartARandomLevelAtOnce()
    {
        // Parking and FreeMode skip the level list: one frame later the level scene runs in that
        // mode, on the saved ParkingLevelID or with the free-mode timer shown.
        Menu().ModeSelection("Parking");
        SceneManager.RunFrame(0.02f);

        LevelManager level = Object.FindObjectOfType<LevelManager>();
        Assert.Equal(LevelManager.PlayMode.Parking, level.playmode);
        Assert.True(level.ParkingLevels[PlayerPrefs.GetInt("ParkingLevelID")].activeSelf);

        Menu().ModeSelection("FreeMode");
        SceneManager.RunFrame(0.02f);
        level = Object.FindObjectOfType<LevelManager>();
        Assert.Equal(LevelManager.PlayMode.FreeMode, level.playmode);
        Assert.True(level.FreemodeTimer.activeSelf);
    }

    [Fact]
    public void LoadLevelStartsAnUnlockedLevel()
    {
        LevelSelect menu = Menu();
        menu.ModeSelection("CheckPoint");
        // Checkpoint level 0 is unlocked on a first run, so the loading panel shows and the next
        // frame is scene 1 with that level active.
        menu.LoadLevel(0);
        Assert.True(menu.LoadingMenuObj.activeSelf);
        SceneManager.RunFrame(0.02f);

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        LevelManager level = Object.FindObjectOfType<LevelManager>();
        Assert.Equal(LevelManager.PlayMode.Checkpoint, level.playmode);
        Assert.True(level.CheckPTLevels[0].activeSelf);
    }

    [Fact]
    public void LoadLevelIgnoresALockedLevelAndShowsThePromptFromIndexSixWithCarZero()
    {
        LevelSelect menu = Menu();
        // Level 1 is locked on a first run, so no level id is saved and the menu stays.
        menu.LoadLevel(1);
        SceneManager.RunFrame(0.02f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(PlayerPrefs.HasKey("ArrivalLevelID"));

        // An unlock count of 8 opens index 6, but with car 0 that index shows the prompt instead
        // of loading, even though the id is already saved; with car 1 the same call loads the
        // level with that car.
        PlayerPrefs.SetInt("ArrivalLevelNum", 8);
        menu = Menu();
        menu.LoadLevel(6);
        SceneManager.RunFrame(0.02f);
        Assert.True(menu.promptObj.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("ArrivalLevelID"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        PlayerPrefs.SetInt("CarID", 1);
        menu.LoadLevel(6);
        SceneManager.RunFrame(0.02f);
        Assert.True(Object.FindObjectOfType<LevelManager>().AllCars[1].activeSelf);
    }
}
