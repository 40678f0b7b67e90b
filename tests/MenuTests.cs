/*
 * Runs xUnit facts against scenes built by MenuStart.LoadScene. Each fact presses MenuController's
 * methods directly and checks panels, texts, button flags and the values saved in PlayerPrefs.
 * PlayerPrefs and the video result are static, so they are reset before every fact, and a fact
 * that needs saved values sets them before loading its scene. OpenBusSelection brings a fresh
 * scene to a given bus. ConsoleOf captures what a press writes, which is how scene loads and
 * opened pages are checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Presses the menu's buttons on the scene that the start builds. One class, so the tests run one at
/// a time: PlayerPrefs and the menu's statics are shared.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so this reset runs before every one.
    /// </summary>
    public MenuTests()
    {
        PlayerPrefs.DeleteAll();
        Advertisement.result = ShowResult.Finished;
    }

    /// <summary>
    /// Returns only what the press writes; for example, LevelHandler gives "Loading scene 1".
    /// </summary>
    static string ConsoleOf(Action press)
    {
        TextWriter console = Console.Out;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        press();
        Console.SetOut(console);
        return written.ToString();
    }

    /// <summary>
    /// Play(1) leaves the main menu for bus selection, which starts on bus 1. Each Next moves one
    /// bus on, so bus 3 takes two Next calls.
    /// </summary>
    static MenuController OpenBusSelection(int bus)
    {
        MenuController menu = MenuStart.LoadScene();
        menu.Play(1);
        for (int i = 1; i < bus; i++)
        {
            menu.Next();
        }
        return menu;
    }

    [Fact]
    public void OpeningShowsSavedCashAndUnlocksTheFirstBus()
    {
        // Cash is saved before the scene loads so that Start shows it as "300 $". Loading alone is
        // expected to set the first bus's flag.
        PlayerPrefs.SetInt("TotalCash", 300);
        MenuController menu = MenuStart.LoadScene();
        Assert.Equal("300 $", menu.totalCash.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Bus1Unlocked"));
    }

    [Fact]
    public void BrowsingShowsOneBusWithItsPriceAndButtons()
    {
        MenuController menu = OpenBusSelection(1);
        Assert.False(menu.menu.activeSelf);
        Assert.True(menu.playerSelection.activeSelf);
        // From bus 1, Next shows only bus 2, which is locked and priced 500, so the buy, lock and
        // video controls replace play.
        menu.Next();
        Assert.Equal(new[] { false, true, false }, menu.Buses.Select(b => b.activeSelf));
        Assert.Equal("500 $", menu.price.text);
        Assert.True(menu.buy.activeSelf && menu.busLock.activeSelf && menu.videoButton.activeSelf);
        Assert.False(menu.playButton.activeSelf);
        menu.Back();
        Assert.Equal(new[] { true, false, false }, menu.Buses.Select(b => b.activeSelf));
        Assert.True(menu.playButton.activeSelf);
        // Going back to the free first bus hides all three purchase controls again.
        Assert.False(menu.buy.activeSelf || menu.busLock.activeSelf || menu.videoButton.activeSelf);
    }

    [Fact]
    public void BrowsingStopsAtTheFirstAndLastBus()
    {
        MenuController menu = OpenBusSelection(1);
        // Back on the first bus, and a third Next on the last bus, are both expected to stay put,
        // leaving bus 3 at its price of 1000.
        menu.Back();
        Assert.True(menu.Buses[0].activeSelf);
        for (int i = 0; i < 3; i++)
        {
            menu.Next();
        }
        Assert.True(menu.Buses[2].activeSelf);
        Assert.Equal("1000 $", menu.price.text);
    }

    [Fact]
    public void BuyingTakesThePriceAndUnlocksTheBus()
    {
        // Exactly bus 2's price: 500 - 500 leaves 0, which is checked both in PlayerPrefs and in
        // the cash text.
        PlayerPrefs.SetInt("TotalCash", 500);
        MenuController menu = OpenBusSelection(2);
        menu.Buy();
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bus2Unlocked"));
        Assert.Equal("0 $", menu.totalCash.text);
        Assert.True(menu.videoPanel.activeSelf);
        Assert.Equal("Congrats !", menu.videoPanelHeader.text);
    }

    [Fact]
    public void BuyingWithTooLittleCashChangesNothing()
    {
        // One short of 500, so the purchase is refused and both saved values stay as they were.
        PlayerPrefs.SetInt("TotalCash", 499);
        MenuController menu = OpenBusSelection(2);
        menu.Buy();
        Assert.Equal("Sorry", menu.videoPanelHeader.text);
        Assert.Equal(499, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bus2Unlocked"));
    }

    [Fact]
    public void WatchingAVideoUnlocksTheBus()
    {
        MenuController menu = OpenBusSelection(2);
        // WatchVideo(1) picks the bus path and "ok" confirms it. The result defaults to Finished,
        // so bus 2 unlocks and play shows.
        menu.WatchVideo(1);
        menu.WatchVideoHandler("ok");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus2Unlocked"));
        Assert.True(menu.playButton.activeSelf);
    }

    [Fact]
    public void ASkippedVideoUnlocksNothingAndNoClosesThePanel()
    {
        // Set before loading so that any rewarded video reports Skipped. Answering "no" afterwards
        // is expected to close the panel.
        Advertisement.result = ShowResult.Skipped;
        MenuController menu = OpenBusSelection(2);
        menu.WatchVideo(1);
        menu.WatchVideoHandler("ok");
        Assert.Equal("Failed", menu.videoPanelHeader.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Bus2Unlocked"));
        menu.WatchVideoHandler("no");
        Assert.False(menu.videoPanel.activeSelf);
    }

    [Fact]
    public void WatchingAVideoUnlocksTheLevel()
    {
        MenuController menu = OpenBusSelection(1);
        // Play(2) opens level selection, and LockName(3) picks level 3. Its button and lock sit at
        // index 2 because the arrays count from 0.
        menu.Play(2);
        menu.LockName(3);
        menu.WatchVideo(2);
        menu.WatchVideoHandler("ok");
        Assert.Equal(1, PlayerPrefs.GetInt("Level3Unlocked"));
        Assert.True(menu.Levels[2].GetComponent<Button>().enabled);
        Assert.False(menu.Locks[2].activeSelf);
    }

    [Fact]
    public void LevelSelectionEnablesTheFirstLevelAndDisablesLevelsWhoseFlagIsNotOne()
    {
        // A flag of 2 counts as locked, since only 1 unlocks. Level 1 is enabled with no flag at
        // all.
        PlayerPrefs.SetInt("Level2Unlocked", 2);
        MenuController menu = OpenBusSelection(1);
        menu.Play(2);
        Assert.Equal(new[] { true, false, false, false, false }, menu.Levels.Select(l => l.GetComponent<Button>().enabled));
        Assert.Equal(new[] { false, true, true, true, true }, menu.Locks.Select(l => l.activeSelf));
    }

    [Fact]
    public void ChoosingABusAndALevelLoadsTheGame()
    {
        MenuController menu = OpenBusSelection(3);
        // Bus 3 was reached with two Next calls, and Play(2) stores it in SelectedPlayer.
        menu.Play(2);
        Assert.Equal(3, MenuController.SelectedPlayer);
        Assert.True(menu.levelSelection.activeSelf);
        Assert.False(menu.playerSelection.activeSelf);
        // LevelHandler(4) is expected to store the level, show the loading panel and load scene 1,
        // as the captured console shows.
        string written = ConsoleOf(() => menu.LevelHandler(4));
        Assert.Equal(4, MenuController.SelectedLevel);
        Assert.True(menu.loading.activeSelf);
        Assert.Contains("Loading scene 1", written);
    }

    [Fact]
    public void GoingBackShowsThePreviousPanel()
    {
        MenuController menu = OpenBusSelection(1);
        menu.Play(2);
        // Menu takes the panel to return to: 2 for bus selection, 1 for the main menu.
        menu.Menu(2);
        Assert.True(menu.playerSelection.activeSelf);
        Assert.False(menu.levelSelection.activeSelf);
        menu.Menu(1);
        Assert.True(menu.menu.activeSelf);
        Assert.False(menu.playerSelection.activeSelf);
    }

    [Fact]
    public void AwardedCashAddsToTheSavedTotal()
    {
        // SetTotalCash is static and adds to the saved total rather than replacing it, so 500 then
        // 200 gives 700, with no scene loaded.
        MenuController.SetTotalCash(500);
        MenuController.SetTotalCash(200);
        Assert.Equal(700, PlayerPrefs.GetInt("TotalCash"));
    }

    [Fact]
    public void RateAndMoreOpenTheStorePages()
    {
        MenuController menu = MenuStart.LoadScene();
        // OpenURL only writes the address, so the store pages are checked through the captured
        // console.
        string written = ConsoleOf(() =>
        {
            menu.ratePressed();
            menu.morePressed();
        });
        Assert.Contains("Opening https://play.google.com/store/apps/details?id=com.example.busgame", written);
        Assert.Contains("Opening https://play.google.com/store/apps/developer?id=ExampleGameStudio", written);
    }
}
