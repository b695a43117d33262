/*
 * Calls FinishLine and LevelManager methods directly on a loaded level to check the scoring rules.
 * These are per-mode best times, star counts and the bonus, unlocking the next level, and the
 * complete-panel reward. Times are set by hand before each call, so no frames run.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Theory]
    [InlineData("Arrival")]
    [InlineData("CkPoint")]
    [InlineData("Parking")]
    public void BestTimeKeepsTheFastestPerMode(string mode)
    {
        FinishLine finish = Level(1, "ArrivalLevelID", 0).finishlineObj;
        // Picks the save method for the mode under test; all three run on an arrival level and are
        // checked through keys named after the mode.
        System.Action save = mode == "Arrival" ? finish.ArrivalFinished : mode == "CkPoint" ? finish.CheckPointFinished : finish.ParkingFinished;
        void Finish(float minutes, float seconds, float bestMinutes, float bestSeconds)
        {
            finish.minutes = minutes;
            finish.seconds = seconds;
            save();
            Assert.Equal(bestMinutes, PlayerPrefs.GetFloat(mode + "Minutes0"));
            Assert.Equal(bestSeconds, PlayerPrefs.GetFloat(mode + "Seconds0"));
        }

        // 2:10 is saved first and 2:05 then 1:50 replace it, while 1:55 and 3:00 keep 1:50; the
        // 3:00 case checks that minutes count before seconds, since its 0 seconds is below 50.
        Finish(2, 10, 2, 10);
        Finish(2, 5, 2, 5);
        Finish(1, 50, 1, 50);
        Finish(1, 55, 1, 50);
        Finish(3, 0, 1, 50);
    }

    [Fact]
    public void StarsFollowTheMarginAndThreeStarsPayABonusOutsideParking()
    {
        LevelManager level = Level(1, "ArrivalLevelID", 0);
        FinishLine finish = level.finishlineObj;
        int Stars(float minutes, float seconds)
        {
            finish.minutes = minutes;
            finish.seconds = seconds;
            finish.ShowStars();
            return finish.StarCounter;
        }

        // A time of 0:50 earns three stars and a 300 bonus, 0:50.5 two, 0:55.5 one and 1:00.5
        // none. The bonus keeps 300, and the saved star count reads 0 after the last call.
        Assert.Equal(3, Stars(0, 50));
        Assert.Equal(300, level.Bonusvalue);
        Assert.Equal(2, Stars(0, 50.5f));
        Assert.Equal(1, Stars(0, 55.5f));
        Assert.Equal(0, Stars(1, 0.5f));
        Assert.Equal(300, level.Bonusvalue);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelStarAR0"));

        // In parking, ShowStars at 0:00 gives three stars and no bonus.
        level = Level(3, "ParkingLevelID", 0);
        level.finishlineObj.ShowStars();
        Assert.Equal(3, level.finishlineObj.StarCounter);
        Assert.Equal(0, level.Bonusvalue);
    }

    [Fact]
    public void NextLevelUnlocksOnlyWhenTheLastUnlockedOneIsPlayed()
    {
        FinishLine finish = Level(2, "CkPointLevelID", 0).finishlineObj;
        // Finishing level 0 raises the checkpoint unlock count to 2 and repeating it leaves 2;
        // only finishing level 1, the last unlocked, raises it to 3.
        finish.ShowStars();
        Assert.Equal(2, PlayerPrefs.GetInt("CkPointLevelNum"));
        finish.ShowStars();
        Assert.Equal(2, PlayerPrefs.GetInt("CkPointLevelNum"));
        PlayerPrefs.SetInt("CkPointLevelID", 1);
        finish.ShowStars();
        Assert.Equal(3, PlayerPrefs.GetInt("CkPointLevelNum"));
    }

    [Theory]
    [InlineData(1, "ArrivalLevelNum", 2, 1400)]
    [InlineData(2, "CkPointLevelNum", 1, 900)]
    [InlineData(3, "ParkingLevelNum", 1, 1500)]
    public void RewardsDependOnStarsAndUnlockedLevelsOrAreFlatInParking(int mode, string levelNum, int stars, int reward)
    {
        // Stars and bonus are forced so only the reward rule varies. Arrival with two stars and 4
        // unlocked pays 1400, so the total is 1400 + 300 = 1700 and coins are 100 + 1700 = 1800.
        // Checkpoint with one star pays 900, and parking pays 1500.
        PlayerPrefs.SetInt("Tcoins", 100);
        LevelManager level = Level(mode, "ArrivalLevelID", 0);
        PlayerPrefs.SetInt(levelNum, 4);
        level.finishlineObj.StarCounter = stars;
        level.Bonusvalue = 300;
        level.LevelCompleteMenu();

        Assert.Equal("$ " + reward, level.finishTXT[2].text);
        Assert.Equal("$ " + (reward + 300), level.finishTXT[4].text);
        Assert.Equal(100 + reward + 300, PlayerPrefs.GetInt("Tcoins"));
    }
}
