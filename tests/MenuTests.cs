/*
 * Drives the main menu as Play.Menu boots it from wiped prefs: shop purchases, skin choice, wild
 * mode, data resets and the achievement list. Commands click buttons, flip toggles or run
 * context-menu entries, and the checks read saved prefs and which objects exist. Host.Boot reboots
 * the menu and keeps the prefs, which shows what survives a restart. A "wait 1" frame lets the
 * menu catch up with prefs that were changed by hand.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu's jobs, played through the menu as the example builds it, then their rules.
/// </summary>
public class MenuTests
{
    [Fact]
    public void TheShopShowsTheSavedCoinsAndBeRichSetsThemTo9999()
    {
        Play.Menu();
        PlayerPrefs.SetInt("coinAmount", 30);
        // The frame after setting the pref is needed before the shop text shows it.
        Play.Run("wait 1");
        Assert.Equal("30", Play.Text("Shop/Coins"));
        Play.Run("context Debug: Be Rich", "wait 1");
        Assert.Equal("9999", Play.Text("Shop/Coins"));
    }

    [Fact]
    public void BuyingASkinTakesItsPriceOnceAndShowsItAsPurchased()
    {
        Play.Menu();
        PlayerPrefs.SetInt("coinAmount", 120);
        // Two clicks on item 1 charge its 50 coins only once: 120 - 50 = 70, not 20.
        Play.Run("click Shop Item 1/Purchase Button", "click Shop Item 1/Purchase Button");
        Assert.Equal(70, PlayerPrefs.GetInt("coinAmount"));
        Assert.Equal(1, PlayerPrefs.GetInt("_itemIsPurchased1"));
        Assert.False(Play.Shown("Shop Item 1/Purchase Button/Price Text"));
        Assert.True(Play.Shown("Shop Item 1/Purchase Button/Purchased Text"));

        // Rebooting keeps the prefs, so item 1 stays purchased while item 0 still shows its price.
        Host.Boot();
        Play.Run("wait 1");
        Assert.True(Play.Shown("Shop Item 1/Purchase Button/Purchased Text"));
        Assert.True(Play.Shown("Shop Item 0/Purchase Button/Price Text"));
    }

    [Fact]
    public void APurchaseWithTooFewCoinsChangesNothing()
    {
        Play.Menu();
        PlayerPrefs.SetInt("coinAmount", 99);
        // 99 coins is too few for item 2, so the coins, the pref and the price text stay as they
        // were.
        Play.Run("click Shop Item 2/Purchase Button");
        Assert.Equal(99, PlayerPrefs.GetInt("coinAmount"));
        Assert.Equal(0, PlayerPrefs.GetInt("_itemIsPurchased2"));
        Assert.True(Play.Shown("Shop Item 2/Purchase Button/Price Text"));
    }

    [Fact]
    public void AChosenSkinDressesTheBirdWithItsColliderAndClips()
    {
        Play.Menu();
        // Marking skin 2 bought makes its entry appear next to the default one; unbought skin 0
        // stays hidden.
        PlayerPrefs.SetInt("_itemIsPurchased2", 1);
        Play.Run("click Choose Skin");
        Assert.True(Play.Shown("Default Skin"));
        Assert.True(Play.Shown("Skin 2"));
        Assert.False(Play.Shown("Skin 0"));

        // Skin 2 brings sprite skin2, its own collider radius and offset, and the clips jump3 and
        // dead3.
        string printed = Play.Run("click Skin 2/Button", "click Play", "space", "wait 100");
        Assert.Equal("skin2", Play.Get<SpriteRenderer>("Bird").sprite.name);
        CircleCollider2D collider = Play.Get<CircleCollider2D>("Bird");
        Assert.Equal(1.71f, collider.radius);
        Assert.Equal(-0.58f, collider.offset.y);
        Assert.Contains("sound: jump3", printed);
        Assert.Contains("sound: dead3", printed);
    }

    [Fact]
    public void TheSkinIdComesFromTheEntryName()
    {
        Play.Menu();
        PlayerPrefs.SetInt("_itemIsPurchased4", 1);
        SettingsScript settings = Play.Get<SettingsScript>("SETTING");
        // The id follows the entry's name, here Skin 4 giving 5, while Default Skin gives 0.
        Play.Run("click Choose Skin", "click Skin 4/Button");
        Assert.Equal(5, settings.skinID);
        Play.Run("click Default Skin/Button");
        Assert.Equal(0, settings.skinID);
    }

    [Fact]
    public void WildModeIsSavedFromTheToggleSpinsTheBirdAndEarnsItsAchievement()
    {
        Play.Menu();
        PlayerPrefs.SetInt("isGoneWild", 1);
        // Rebooting after setting isGoneWild shows that the toggle takes its state from the pref;
        // each toggle then writes 0 or 1 back.
        Host.Boot();
        Play.Run("wait 1");
        Assert.True(Play.Get<Toggle>("WILD MODE").isOn);
        Play.Run("toggle WILD MODE");
        Assert.Equal(0, PlayerPrefs.GetInt("isGoneWild"));
        Play.Run("toggle WILD MODE");
        Assert.Equal(1, PlayerPrefs.GetInt("isGoneWild"));

        // In wild mode the bird's tilt after 10 frames lies between 200 and 240 degrees, and a
        // death in that mode earns achievement 20.
        Play.Run("click Play", "space", "wait 10");
        Assert.InRange(Play.Get<Transform>("Bird").eulerAngles.z, 200f, 240f);
        Play.Run("wait 100");
        Assert.Equal(1, PlayerPrefs.GetInt("achievement20Done"));
    }

    [Fact]
    public void ResetClearsAllDataByHandInPlaceAndByButtonWithAFreshSetting()
    {
        // The keys mix both achievement prefixes, _achievementIsDone and achievementNDone, so each
        // reset must clear both kinds.
        string[] keys = { "isGoneWild", "HighestScore", "coinAmount", "_itemIsPurchased4", "_achievementIsDone20", "totalEarnedCoinAmount", "achievement17Done", "achievement20Done" };
        Play.Menu();
        GameObject setting = Play.Roots("SETTING").Single();
        foreach (string key in keys)
            PlayerPrefs.SetInt(key, 1);
        // The context entry clears in place and keeps the same SETTING object.
        Play.Run("context Reset Settings Manually");
        Assert.All(keys, key => Assert.Equal(0, PlayerPrefs.GetInt(key)));
        Assert.Same(setting, Play.Roots("SETTING").Single());

        foreach (string key in keys)
            PlayerPrefs.SetInt(key, 1);
        // The button also clears every key, but it leaves gravityChangeActivateScore at 9999 and a
        // new SETTING object.
        Play.Run("click Reset All Data");
        Assert.All(keys, key => Assert.Equal(0, PlayerPrefs.GetInt(key)));
        Assert.Equal(9999, PlayerPrefs.GetInt("gravityChangeActivateScore"));
        Assert.NotSame(setting, Play.Roots("SETTING").Single());
    }

    [Fact]
    public void AchievementsShowLockedHalfTransparentAndTurnOpaqueWhenEarned()
    {
        Play.Menu();
        Play.Run("wait 1");
        Assert.Equal("Starter", Play.Text("Item (0)/Heading"));
        Assert.Equal("Earn 5 Coins", Play.Text("Item (0)/Content"));
        // Locked entries show at half alpha, and Item (15) is not shown at all yet.
        Assert.Equal(0.5f, Play.Get<Image>("Item (0)/Frames").color.a);
        Assert.False(Play.Shown("Item (15)"));

        // Five total coins turn entry 0 opaque on the next frame, both its frame and its picture.
        PlayerPrefs.SetInt("totalEarnedCoinAmount", 5);
        Play.Run("wait 1");
        Assert.Equal(1f, Play.Get<Image>("Item (0)/Frames").color.a);
        Assert.Equal(1f, Play.Get<Image>("Item (0)/Image").color.a);
    }

    [Fact]
    public void EachAchievementIsEarnedAtItsThreshold()
    {
        Play.Menu();
        // One below each top threshold: 1999 coins and a best of 299 earn exactly these ids, and
        // entries 15 and 16 show once 2000 and 300 are reached.
        PlayerPrefs.SetInt("totalEarnedCoinAmount", 1999);
        PlayerPrefs.SetInt("HighestScore", 299);
        PlayerPrefs.SetInt("_itemIsPurchased4", 1);
        Play.Run("wait 1");
        int[] earned = { 0, 1, 2, 3, 4, 9, 10, 11, 12, 13, 14 };
        Assert.Equal(earned, Enumerable.Range(0, 21).Where(i => PlayerPrefs.GetInt("_achievementIsDone" + i) == 1));

        PlayerPrefs.SetInt("totalEarnedCoinAmount", 2000);
        PlayerPrefs.SetInt("HighestScore", 300);
        Play.Run("wait 1");
        Assert.Equal("Earn 2000 Coins", Play.Text("Item (15)/Content"));
        Assert.Equal("Achieved Highest Score 300", Play.Text("Item (16)/Content"));
    }

    [Fact]
    public void ADeathWithoutPassingAPipeShowsItsOwnAchievement()
    {
        // Dying at score 0 earns entry 19, which the menu then shows opaque, while the unearned 17
        // and 18 stay hidden.
        Play.Game();
        Play.Run("space", "wait 100", "click Menu", "wait 1");
        Assert.Equal("Die without passing through any pipes", Play.Text("Item (19)/Content"));
        Assert.Equal(1f, Play.Get<Image>("Item (19)/Frames").color.a);
        Assert.False(Play.Shown("Item (17)"));
        Assert.False(Play.Shown("Item (18)"));
    }
}
