/*
 * xUnit tests that build the scene from chosen saved values and drive it with fixed 0.05 s frames
 * through Engine.Frame. They check the boss popup, the boss names, the claim roulette's rewards,
 * the boss life and the FPS label. The constructor resets the engine and clears saved values
 * before every test, because both are static. Load must then set PlayerLevel and the BlackList_
 * marks before it builds the scene. RunRoulette opens the roulette, runs it to its end and counts
 * its laps, and several tests check that count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Each defeated level is saved as BlackList_ plus the level, set to 1; the claim slots get the
    /// same four values the example uses by default.
    /// </summary>
    static Scene Load(int level, params int[] defeated)
    {
        PlayerPrefs.SetInt("PlayerLevel", level);
        foreach (int boss in defeated)
            PlayerPrefs.SetInt("BlackList_" + boss, 1);
        return new Scene(new[] { "Gun", "100", "250", "500" });
    }

    /// <summary>
    /// Reads the name text, child 1, of each active panel in panel order.
    /// </summary>
    static string[] ShownBosses(Scene scene) =>
        scene.blackList.blackListBossPanel.Where(panel => panel.activeSelf)
            .Select(panel => panel.transform.GetChild(1).GetComponent<Text>().text).ToArray();

    // Presses claim and runs frames until the roulette hides itself; gives the number of times the
    // highlight came onto the last slot.
    static int RunRoulette(Scene scene)
    {
        scene.PressClaim();
        GameObject lastLoading = scene.reward.blackListClaimObject[3].transform.Find("Loading").gameObject;
        int laps = 0;
        // Like the script, each opening counts a highlight already on the last slot as a new lap.
        bool wasOnLast = false;
        // The 400-frame cap allows 20 seconds of level time; if the roulette is still open then,
        // the assert below fails.
        for (int frame = 0; frame < 400 && scene.reward.gameObject.activeSelf; frame++)
        {
            Engine.Frame(0.05f);
            // A lap counts only when the last slot's highlight turns on, not on each frame it
            // stays on.
            if (lastLoading.activeSelf && !wasOnLast)
                laps++;
            wasOnLast = lastLoading.activeSelf;
        }
        Assert.False(scene.reward.gameObject.activeSelf);
        return laps;
    }

    [Fact]
    public void BossPopupShowsTheGroupWithDefeatedMarks()
    {
        // Level 7 shows group 2 (levels 7 to 10), and since 7 and 8 are defeated, only the first
        // two panels carry the mark.
        Scene scene = Load(7, 7, 8);
        BlackListManager blackList = scene.blackList;
        blackList.bossPopup();

        Assert.Equal(new[] { "Boss 7", "Boss 8", "Boss 9", "Boss 10" }, ShownBosses(scene));
        // The third panel holds Boss 9; child 0 is its picture.
        Assert.Equal("Boss 9", blackList.blackListBossPanel[2].transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { true, true, false, false }, blackList.blackListBossPanel.Take(4).Select(panel => panel.transform.GetChild(2).gameObject.activeSelf));
        Assert.True(blackList.unClaimBtn.activeSelf);
        Assert.False(blackList.claimBtn.activeSelf);
        Assert.True(blackList.closeBtnObject.activeSelf);
        Assert.False(blackList.blackListPopup.activeSelf);
    }

    /// <summary>
    /// The group shown is the one that holds level + 1: level 3 shows 4 to 6, level 9 shows 7 to
    /// 10, and level 10 shows 11 to 15.
    /// </summary>
    [Theory]
    [InlineData(2, "Boss 1", 3)]
    [InlineData(3, "Boss 4", 3)]
    [InlineData(9, "Boss 7", 4)]
    [InlineData(10, "Boss 11", 5)]
    [InlineData(14, "Boss 11", 5)]
    [InlineData(15, "Boss 16", 5)]
    public void LevelPicksItsBossGroup(int level, string firstBoss, int bosses)
    {
        string[] shown = ShownBosses(Load(level));

        Assert.Equal(firstBoss, shown[0]);
        Assert.Equal(bosses, shown.Length);
    }

    [Fact]
    public void CompleteGroupOpensThePopupAtLoadWithoutClose()
    {
        // With 11 to 15 all defeated, group 3 is complete, so the popup is already open after
        // loading, with claim shown and close hidden.
        BlackListManager blackList = Load(12, 11, 12, 13, 14, 15).blackList;

        Assert.True(blackList.blackListPopup.activeSelf);
        Assert.False(blackList.closeBtnObject.activeSelf);
        Assert.True(blackList.claimBtn.activeSelf);
        Assert.False(blackList.unClaimBtn.activeSelf);
    }

    [Fact]
    public void BossNameIsTheNextLevelsBoss()
    {
        Assert.Equal("Boss 13", Load(12).blackList.bossName());
    }

    [Fact]
    public void RouletteGivesTheRewardOfItsSlotAndMovesToTheNextLevel()
    {
        Scene scene = Load(12, 11, 12, 13, 14, 15);
        int laps = RunRoulette(scene);

        BlackListReward reward = scene.reward;
        int slot = scene.HighlightedSlot();
        int[] bought = scene.BoughtGuns();
        // A "Gun" slot gives exactly one gun and no coins; any other slot gives its number in
        // coins and no gun.
        if (reward.claimValue[slot] == "Gun")
        {
            Assert.Equal("Gun " + Assert.Single(bought), reward.blackListGunRewardText.text);
            Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        }
        else
        {
            Assert.Empty(bought);
            Assert.Equal(int.Parse(reward.claimValue[slot]), PlayerPrefs.GetInt("Money"));
        }
        Assert.InRange(laps, 1, 3);
        // A claim moves PlayerLevel from 12 to 13.
        Assert.Equal(13, PlayerPrefs.GetInt("PlayerLevel"));
    }

    [Fact]
    public void RouletteShowsTheGunItGivesAfterAnEarlierGunIsBought()
    {
        Scene scene = Load(12, 11, 12, 13, 14, 15);
        // Gun 9 is the first gun the roulette offers, so marking it bought checks that the name
        // and picture shown match the gun actually given.
        scene.gunStore.GunList[9].Bought = true;
        scene.reward.claimValue = new[] { "Gun", "Gun", "Gun", "Gun" };
        RunRoulette(scene);

        int given = scene.BoughtGuns().Single(id => id != 9);
        Assert.Equal("Gun " + given, scene.reward.blackListGunRewardText.text);
        Assert.Equal("Gun " + given, scene.reward.blackListGunRewardImg.sprite.name);
    }

    [Fact]
    public void RouletteStopsEachTimeItIsOpenedAgain()
    {
        Scene scene = Load(12, 11, 12, 13, 14, 15);
        for (int opened = 0; opened < 4; opened++)
            Assert.InRange(RunRoulette(scene), 1, 3);

        // Each of the four runs adds one level: 12 + 4 = 16.
        Assert.Equal(16, PlayerPrefs.GetInt("PlayerLevel"));
    }

    [Fact]
    public void ClaimValueThatDoesNotParseGivesNoCoins()
    {
        Scene scene = Load(12, 11, 12, 13, 14, 15);
        PlayerPrefs.SetInt("Money", 40);
        scene.reward.claimValue = new[] { "coins", "coins", "coins", "coins" };
        RunRoulette(scene);

        // Claims that do not parse leave the 40 coins as they were, yet the level still advances.
        Assert.Equal(40, PlayerPrefs.GetInt("Money"));
        Assert.Equal(13, PlayerPrefs.GetInt("PlayerLevel"));
    }

    [Theory]
    [InlineData(3, 18)]
    [InlineData(4, 24)]
    [InlineData(10, 29)]
    [InlineData(11, 37)]
    [InlineData(15, 37)]
    [InlineData(16, 45)]
    public void BossLifeFollowsTheLevel(int level, int life)
    {
        Load(level);
        // One frame runs before the read, so whatever Start or Update sets is in place; levels 11
        // and 15 both expect 37.
        Engine.Frame(0.05f);

        Assert.Equal(life, BossLife.Instance.BossLifeVal);
    }

    [Fact]
    public void FpsIndicatorDrawsTheSmoothedFrameTime()
    {
        Load(0);
        Engine.Frame(0.05f);

        Assert.Equal(600, Application.targetFrameRate);
        // The label is drawn in the OnGUI step of the single frame run after Load.
        Assert.Equal("5.0 ms (200 fps)", GUI.LastLabel);
    }
}
