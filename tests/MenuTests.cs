/*
 * Runs the menu, shop and end-of-race scenes through a scripted Host and checks which scene is
 * loaded, what PlayerPrefs hold and what GUI texts show after taps, touches and frames. Play sets
 * up each scenario and looks objects up by name. Every MenuTests case starts from a new Host,
 * either directly or through Play.Scene. Parallel test runs are switched off for the whole
 * assembly because these cases read and write process-wide state: PlayerPrefs, Time.timeScale and
 * static fields of the game scripts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a job from a fresh start of the game: a new host, saved values, a scene.</summary>
static class Play
{
	/// <summary>
	/// prefs is read as alternating key and value pairs, e.g. Scene("Lobby", "Coins", 30000) saves
	/// Coins = 30000 before Lobby starts; an odd count, a non-string key or a non-int value throws
	/// during indexing or casting.
	/// </summary>
	public static Host Scene(string level, params object[] prefs)
	{
		var host = new Host();
		// The values are written after the Host is built and before the level loads, so the
		// scene's start-up code already sees them; a later pair with the same key overwrites an
		// earlier one.
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		host.Load(level);
		return host;
	}

	/// <summary>
	/// Objects are found by their scene name, so spawned prefabs are addressed with their "(Clone)"
	/// suffix, as in Car1(Clone).
	/// </summary>
	public static T Get<T>(string name) where T : Component { return (T)Host.Find(name).GetComponent(typeof(T)); }
	public static string Text(string name) { return Get<GUIText>(name).text; }
	/// <summary>
	/// Names the last loaded level, which the tests compare after a tap to see which scene a button
	/// opened.
	/// </summary>
	public static string Level { get { return Application.loadedLevelName; } }
}

public class MenuTests
{
	[Fact]
	public void APlayerGoesFromTheMenuThroughTheShopAndARaceBackToTheLobby()
	{
		var host = new Host();
		// Only the output of the last Run is kept; each asserted report starts with "scene: " and
		// the loaded level name.
		string report = "";
		// These steps go from the main menu to the lobby, into the upgrade shop, on to track
		// select and into Level1, then let 60 frames pass so the start freeze is over.
		foreach (var line in new[] { "tap START", "tap selectButton", "tap nextButton", "tap selectButton", "frames 60" })
			report = host.Run(line);
		Assert.StartsWith("scene: Level1", report);
		Assert.Contains("lapCheckpoint: Position: 1 Lap: 0/2", report);
		// i % 4 gives checkpoints 0,1,2,3,0,1,2,3,0: two full laps and then the first checkpoint
		// again, which ends the race and loads TrackEnd.
		for (int i = 0; i < 9; i++) report = host.Run("enter Checkpoint" + i % 4 + " PlayerColl");
		Assert.StartsWith("scene: TrackEnd", report);
		Assert.Contains("TOTAL COINS: 10000", report);
		report = host.Run("tap continu");
		Assert.StartsWith("scene: Lobby", report);
		Assert.Contains("currCoinsGUI: YOUR COINS : 10000", report);
	}

	[Fact]
	public void MainMenuSavesTheSlidersAndClicksOnEachSfxChange()
	{
		var host = new Host();
		// A new Host starts with both volume sliders saved at 0.8.
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("sfxV"));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("musicV"));
		Assert.True(GameObject.Find("buttonSound(Clone)") is null);
		// A touch at x 632 on the row at y 122 moves the sfx slider to about 0.5, compared to two
		// decimal places, and also spawns the click sound clone.
		host.Touch(new Vector2(632, 122));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("sfxV"), 2);
		Assert.False(GameObject.Find("buttonSound(Clone)") is null);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndTheLogosTheirPages()
	{
		var host = new Host();
		host.Tap("logoD9");
		host.Tap("logoEvbenia");
		// Each logo tap opens one page, so two taps record two URLs.
		Assert.Equal(2, Engine.OpenedUrls.Count);
		host.Tap("quitGame");
		Assert.Equal("Quit", Play.Level);
		// quitGame only switches to the Quit scene, so MainMenu is reloaded before START is
		// checked.
		host.Load("MainMenu");
		host.Tap("START");
		Assert.Equal("Lobby", Play.Level);
	}

	[Fact]
	public void QuitScreenQuitsOnYesAndReturnsOnNo()
	{
		var host = Play.Scene("Quit");
		// yes only sets the quit request; the host keeps running, so the same scene still takes
		// the tap on no.
		host.Tap("yes");
		Assert.True(Engine.QuitRequested);
		host.Tap("no");
		Assert.Equal("MainMenu", Play.Level);
	}

	[Fact]
	public void LeaveScreenReturnsToTheMenuOnLeaveAndOnBackAndRestartsTheTrack()
	{
		var host = Play.Scene("Leave");
		host.Tap("leave");
		Assert.Equal("MainMenu", Play.Level);
		host.Load("Leave");
		host.Tap("back");
		Assert.Equal("MainMenu", Play.Level);
		// restart reads SelectedTrack, so saving 2 before reloading makes it open Level2.
		PlayerPrefs.SetInt("SelectedTrack", 2);
		host.Load("Leave");
		host.Tap("restart");
		Assert.Equal("Level2", Play.Level);
	}

	[Fact]
	public void CarSelectBuysALockedCarWithEnoughCoins()
	{
		// rightButton moves to car 2, which is locked, so its price shows and selectButton is
		// disabled.
		var host = Play.Scene("Lobby", "Coins", 30000);
		host.Tap("rightButton");
		Assert.Equal("PRICE: 25000", Play.Text("priceGUI"));
		Assert.Equal("NITRO SLOTS = 3\nROCKET SLOTS = 3", Play.Text("dataGUI"));
		Assert.False(Play.Get<GUITexture>("selectButton").enabled);
		// buyButton saves the chosen car and its price for the BuyCar scene and opens it.
		host.Tap("buyButton");
		Assert.Equal("BuyCar", Play.Level);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedCar"));
		Assert.Equal(25000, PlayerPrefs.GetInt("CarValue"));
	}

	[Fact]
	public void CarSelectShowsTheNoCoinsTextForTwoSecondsWhenTooPoor()
	{
		// 44999 is one coin below the 45000 price reached after three right taps, so the refusal
		// is tested at the smallest shortfall.
		var host = Play.Scene("Lobby", "Coins", 44999);
		host.Tap("rightButton");
		host.Tap("rightButton");
		host.Tap("rightButton");
		Assert.Equal("PRICE: 45000", Play.Text("priceGUI"));
		host.Tap("buyButton");
		Assert.Equal("Lobby", Play.Level);
		Assert.True(Play.Get<GUIText>("noCoinsGUI").enabled);
		// 100 frames stand for two seconds, i.e. 50 frames per second, the rate the fps counter
		// test also expects.
		host.Frames(100);
		Assert.False(Play.Get<GUIText>("noCoinsGUI").enabled);
	}

	[Fact]
	public void CarSelectOpensTheShopForAnOwnedCarAndGoesBack()
	{
		// Car 3 at acceleration level 2 shows "2/5"; two left taps reach car 1, so selectButton
		// opens CarUpgrade and saves Car = 1.
		var host = Play.Scene("Lobby", "Car", 3, "Car3unl", 1, "Car3torL", 2);
		Assert.Equal("ACCELERATION\n2/5", Play.Text("accGUI"));
		host.Tap("leftButton");
		host.Tap("leftButton");
		host.Tap("selectButton");
		Assert.Equal("CarUpgrade", Play.Level);
		Assert.Equal(1, PlayerPrefs.GetInt("Car"));
		host.Load("Lobby");
		// A touch at (400, 240) hits no button, so the scene stays Lobby.
		host.Touch(new Vector2(400, 240));
		Assert.Equal("Lobby", Play.Level);
		host.Tap("backButton");
		Assert.Equal("MainMenu", Play.Level);
	}

	[Fact]
	public void BuyCarTakesThePriceAndUnlocksTheCar()
	{
		// With 30000 coins and CarValue 25000, YES leaves 30000 - 25000 = 5000 and unlocks car 2;
		// the reload then checks that NO spends nothing.
		var host = Play.Scene("BuyCar", "Coins", 30000, "SelectedCar", 2, "CarValue", 25000);
		Assert.False(GameObject.Find("Car2Model(Clone)") is null);
		Assert.Equal("DO YOU WANT TO BUY THE \nOLD PICKUP  FOR: 25000\nYOUR COINS: 30000", Play.Text("title"));
		host.Tap("YES");
		Assert.Equal("Lobby", Play.Level);
		Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car2unl"));
		host.Load("BuyCar");
		host.Tap("NO");
		Assert.Equal("Lobby", Play.Level);
		Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void UpgradeShopBuysUpgradesAtTheirCostsAndSavesThem()
	{
		// Three upgrades cost 5000, 5500 and 6000, leaving 20000 - 16500 = 3500 coins.
		var host = Play.Scene("CarUpgrade", "Car", 2, "Coins", 20000);
		Assert.False(GameObject.Find("Car2Model(Clone)") is null);
		Assert.Equal("UPGRADE YOUR OLD PICKUP", Play.Text("upgradeTitle"));
		host.Tap("buyACCButton");
		host.Tap("buyTOPButton");
		host.Tap("buyNitroLvlButton");
		Assert.Equal(20000 - 5000 - 5500 - 6000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car2torL"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car2topSL"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car2nitroL"));
		// The next acceleration level costs 10000, more than the 3500 left, so the tap is refused
		// and Car2torL stays 1.
		host.Tap("buyACCButton");
		Assert.Equal(1, PlayerPrefs.GetInt("Car2torL"));
		Assert.Equal("ACCELERATION  1/4\n10000 coins", Play.Text("buyTorqButtonTXT"));
		host.Tap("nextButton");
		Assert.Equal("TrackSelect", Play.Level);
	}

	[Fact]
	public void UpgradeShopSellsRaceItemsUpToTheSlotsAndRefundsThemOnBack()
	{
		// Top speed level 3 is this car's maximum, so its button shows MAXED.
		var host = Play.Scene("CarUpgrade", "Car", 1, "Coins", 10000, "Car1topSL", 3);
		Assert.Equal("TOP SPEED \nMAXED!", Play.Text("buySpeedButtonTXT"));
		// Three nitro taps store only 2 because the slots are full; the two nitros and one rocket
		// cost 3000 together.
		for (int i = 0; i < 3; i++) host.Tap("buyNitroButton");
		host.Tap("buyRocketButton");
		Assert.Equal(2, PlayerPrefs.GetInt("Nitro"));
		Assert.Equal(1, PlayerPrefs.GetInt("Rocket"));
		Assert.Equal(7000, PlayerPrefs.GetInt("Coins"));
		// backButton refunds the race items bought here, bringing coins back to 10000.
		host.Tap("backButton");
		Assert.Equal("Lobby", Play.Level);
		Assert.Equal(10000, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void TrackSelectStartsAnOwnedTrackAndGoesBack()
	{
		// Two right taps reach track 3, which Track3unl marks as owned.
		var host = Play.Scene("TrackSelect", "Track3unl", 1);
		Assert.Equal("REWARD:  10000 coins", Play.Text("trackPrize"));
		host.Tap("rightButton");
		host.Tap("rightButton");
		Assert.Equal("OWNED", Play.Text("priceGUI"));
		host.Tap("selectButton");
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedTrack"));
		Assert.Equal("Level3", Play.Level);
		host.Load("TrackSelect");
		// Back from TrackSelect leads to the upgrade shop, not the lobby.
		host.Tap("backButton");
		Assert.Equal("CarUpgrade", Play.Level);
	}

	[Fact]
	public void TrackSelectBuysWithEnoughCoinsOrShowsTheNoCoinsText()
	{
		// Track 3 costs 20000, more than 15000, so buyButton only shows the no-coins text; track 2
		// is affordable and opens BuyTrack with SelectedTrack = 2.
		var host = Play.Scene("TrackSelect", "Coins", 15000);
		host.Tap("rightButton");
		host.Tap("rightButton");
		Assert.Equal("PRICE: 20000", Play.Text("priceGUI"));
		host.Tap("buyButton");
		Assert.True(Play.Get<GUIText>("noCoinsGUI").enabled);
		host.Tap("leftButton");
		host.Tap("buyButton");
		Assert.Equal("BuyTrack", Play.Level);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedTrack"));
	}

	[Fact]
	public void BuyTrackTakesThePriceAndUnlocksTheTrack()
	{
		// YES leaves 26000 - 25000 = 1000 coins and unlocks track 4, which TrackSelect then shows
		// as OWNED.
		var host = Play.Scene("BuyTrack", "Coins", 26000, "SelectedTrack", 4);
		Assert.Equal("DO YOU WANT TO BUY THE \nSUNSET CITY  FOR: 25000\nYOUR COINS: 26000", Play.Text("title"));
		host.Tap("YES");
		Assert.Equal("TrackSelect", Play.Level);
		Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Track4unl"));
		Assert.Equal("OWNED", Play.Text("priceGUI"));
		host.Load("BuyTrack");
		host.Tap("NO");
		Assert.Equal("TrackSelect", Play.Level);
		Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
	}

	/// <summary>
	/// With SelectedTrack 0 the loading scene opens no level and stays loaded.
	/// </summary>
	[Theory]
	[InlineData(1, "Level1")]
	[InlineData(4, "Level4")]
	[InlineData(0, "loading")]
	public void LoadingOpensTheSelectedTrack(int track, string level)
	{
		Play.Scene("loading", "SelectedTrack", track);
		Assert.Equal(level, Play.Level);
	}

	[Fact]
	public void BuyCoinsShowsTheCoinsAndGoesBack()
	{
		var host = Play.Scene("BuyCoins", "Coins", 1234);
		Assert.Equal("YOUR COINS: 1234", Play.Text("title"));
		host.Tap("BACK");
		Assert.Equal("Lobby", Play.Level);
	}

	[Fact]
	public void NotEnoughMoneyGoesBackOnNo()
	{
		var host = Play.Scene("NotEnoughMoney");
		// BUY COINS leaves the scene unchanged; only NO navigates.
		host.Tap("BUY COINS");
		Assert.Equal("NotEnoughMoney", Play.Level);
		host.Tap("NO");
		Assert.Equal("Lobby", Play.Level);
	}

	[Fact]
	public void CreditsScrollDownFadeAndRestart()
	{
		var host = Play.Scene("Credits");
		var credits = Play.Get<Credits>("Credits");
		// The title's y is read from the recorded GUI calls; 50 frames later it must be 100
		// higher, 2 per frame, compared at zero decimal places.
		float first = GUI.Drawn.First(c => c.text == "CREDITS").rect.y;
		host.Frames(50);
		Assert.Equal(first + 100, GUI.Drawn.First(c => c.text == "CREDITS").rect.y, 0);
		host.Frames(240);
		// After 240 more frames the offset is back below 100, so the scroll has started over.
		Assert.True(credits.off < 100);
	}

	/// <summary>
	/// Expected totals: 1000 + 1000 + 500 + 6250 = 8750 for position 2 on track 2, and 1000 + 1000
	/// + 500 + 17500 = 20000 for position 1 on track 4; the last term divides by 4 for second place
	/// and by 2 for first.
	/// </summary>
	[Theory]
	[InlineData(2, 2, "Level2", 1000 + 1000 + 500 + 25000 / 4)]
	[InlineData(4, 1, "Level4", 1000 + 1000 + 500 + 35000 / 2)]
	public void TrackEndPaysOutAndRestartsTheSameTrack(int track, int position, string level, int coins)
	{
		var host = Play.Scene("TrackEnd", "Coins", 1000, "Rocket", 2, "Nitro", 1, "Position", position, "SelectedTrack", track);
		// restart saves the shown total, clears the rockets and reloads the same level.
		Assert.EndsWith("TOTAL COINS: " + coins, Play.Text("title"));
		host.Tap("restart");
		Assert.Equal(level, Play.Level);
		Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Rocket"));
	}

	[Fact]
	public void TrackEndColoursTheTrophyAndContinuesToTheLobby()
	{
		var host = Play.Scene("TrackEnd", "Coins", 100, "Nitro", 1, "Position", 2, "SelectedTrack", 1);
		// Second place tints the trophy with a red channel of 0.5.
		Assert.Equal(0.5f, Play.Get<Renderer>("trophy").material.color.r);
		host.Tap("CONTINUE");
		Assert.Equal("Lobby", Play.Level);
		// CONTINUE saves 100 + 500 + 5000 = 5600 coins and resets Nitro and Position to 0.
		Assert.Equal(100 + 500 + 20000 / 4, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Nitro"));
		Assert.Equal(0, PlayerPrefs.GetInt("Position"));
	}
}
