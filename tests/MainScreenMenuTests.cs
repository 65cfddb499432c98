/*
 * Drives the main screen with scripted App runs and reads back the printed show blocks and saved
 * prefs. A script is a list of host commands: frames, click x y, key, type, sleep, wait, prefs and
 * show. Shows splits the output into one block per show, so the asserts index the blocks in script
 * order. The tests cover the first-launch name dialog, the offline message, the menu counters and
 * quit confirmation, suspend, the settings switches, messages and the interstitial.
 */
using Xunit;
using static Screens;

/// <summary>First launch, the menu, settings, messages, ads.</summary>
public class MainScreenMenuTests
{
	[Fact]
	public void FirstLaunchSavesFundsThenNameAndFlagOnlyWhenNameGiven()
	{
		var app = new App();
		// The typed name is lowercased: the field shows the 8 characters "myvillag", while the 11
		// characters "myvillage12" are saved.
		string o = app.Run("frames 200\nclick 640 540\nframes 12\nshow\n" +
			"type MyVillage12345\nframes 1\nclick 770 440\nframes 1\nclick 930 280\nframes 1\nclick 640 540\nframes 12\nshow\nprefs\n");
		var shows = Shows(o);
		Assert.Contains("\"VILLAGE NAME\"", shows[0]);
		Assert.DoesNotContain("VILLAGE NAME", shows[1]);
		Assert.Contains("\"myvillag\"", shows[1]);
		Assert.Contains("Hunter = \"myvillage12\"", o);
		Assert.Contains("cc = \"AFG\"", o);
		Assert.Contains("Golds = 200000", o);
		Assert.Contains("Diamonds = 500", o);
		Assert.Contains("Ulevel = 1", o);
		Assert.Contains("RichesSaved = 1", o);
	}

	[Fact]
	public void FirstLaunchOfflineSaysNoConnectionAndClosingQuits()
	{
		// With --offline, the first launch shows the no-connection text instead of the name
		// dialog, and the click at (940, 540) closes it and quits.
		string o = new App().Run("frames 200\nshow\nclick 940 540\nframes 12\n", "--offline");
		Assert.Contains("\" no internet connection.\"", Shows(o)[0]);
		Assert.DoesNotContain("VILLAGE NAME", o);
		Assert.Contains("Application.Quit", o);
	}

	[Fact]
	public void MenuShowsGroupedCountsAndEscapeAsksBeforeQuitting()
	{
		// Counts are grouped by thousands with a space, so 200000 shows as "200 000". Escape
		// replaces the menu with the confirmation. The click at (540, 472) dismisses it; after the
		// second Escape, (740, 472) quits, and quitting is the last line printed.
		string o = new App().StartVillage("show\nkey Escape\nframes 2\nshow\nclick 540 472\nframes 10\nshow\nkey Escape\nframes 2\nclick 740 472\nframes 10\n");
		var shows = Shows(o);
		Assert.Contains("\"200 000\"", shows[0]);
		Assert.Contains("\"10 000\"", shows[0]);
		Assert.Contains("\"500\"", shows[0]);
		Assert.Contains("\"ARE YOU SURE?\"", shows[1]);
		Assert.DoesNotContain("200 000", shows[1]);
		Assert.Contains("\"200 000\"", shows[2]);
		Assert.Equal(1, Count(o, "Application.Quit"));
		Assert.EndsWith("Application.Quit\n", o);
	}

	[Fact]
	public void SuspendOfOverThreeMinutesGoesBackToLogin()
	{
		// The limit lies between 179 and 181 seconds: the shorter sleep stays on MainScreen, and
		// the longer one loads LoginScene.
		string o = new App().StartVillage("sleep 179\nframes 1\nshow\nsleep 181\nframes 1\nshow\n");
		var shows = Shows(o);
		Assert.StartsWith("MainScreen", shows[0]);
		Assert.StartsWith("LoginScene", shows[1]);
	}

	[Fact]
	public void SettingsSwitchesAreSavedAndReadBack()
	{
		var app = new App();
		// The first run flips both switches at (878, 265) and (878, 345) and closes settings. A
		// second Run on the same App reads those saved values back: both switches are drawn
		// closed, and flipping the first one changes BGM between the two prefs printouts.
		app.StartVillage("click 80 600\nframes 3\nshow\nframes 7\nshow\nclick 878 265\nframes 10\nclick 878 345\nframes 10\nclick 1000 120\nframes 10\n");
		string o = app.Run("frames 200\nclick 80 600\nframes 10\nshow\nprefs\nclick 878 265\nframes 10\nprefs\n");
		string settings = Shows(o)[0];
		Assert.Equal(2, Count(settings, "\"MenuScenes/settings/closed\""));
		Assert.Contains("BGM = 1", o);
		Assert.Contains("EFS = 1", o);
		Assert.Contains("BGM = 0", o);
	}

	[Fact]
	public void SettingsOpenAfterThePressAnimationWithInfoPageAndLinks()
	{
		// Three frames after the press, no settings image is drawn yet. Later clicks open the info
		// page, reach the page with the face image and open the external link.
		string o = new App().StartVillage("click 80 600\nframes 3\nshow\nframes 7\nclick 860 400\nframes 10\nshow\nclick 300 620\nframes 10\nclick 600 600\nframes 10\nshow\n");
		var shows = Shows(o);
		Assert.DoesNotContain("settings", shows[0]);
		Assert.Contains("\"MenuScenes/settings/infotext\"", shows[1]);
		Assert.Contains("\"MenuScenes/settings/face\"", shows[2]);
		Assert.Contains("OpenURL http://www.facebook.com/", o);
	}

	[Fact]
	public void MessagesShowTheEmptyInboxAndEitherButtonCloses()
	{
		string o = new App().StartVillage("click 80 515\nframes 10\nshow\nclick 420 600\nframes 10\nshow\nclick 80 515\nframes 10\nshow\nclick 740 600\nframes 10\nshow\n");
		var shows = Shows(o);
		// Blocks 0 and 2 show the opened inbox. The block after each was taken after closing, with
		// (420, 600) the first time and (740, 600) the second, and must show the menu's message
		// button again.
		foreach (int open in new[] { 0, 2 })
		{
			Assert.Contains("\"You don't have any messages.\"", shows[open]);
			Assert.DoesNotContain("\"menu/_message\"", shows[open]);
			Assert.DoesNotContain("messages", shows[open + 1]);
			Assert.Contains("\"menu/_message\"", shows[open + 1]);
		}
	}

	[Fact]
	public void InterstitialIsShownOnceReadyAndFpsCountsFrames()
	{
		string o = new App().Run("frames 170\nshow\nwait 2\nshow\n");
		// The ad comes only after the main screen's block has started printing, and it is shown a
		// single time.
		Assert.True(o.IndexOf("-- MainScreen") < o.IndexOf("AdMob interstitial shown"));
		Assert.Equal(1, Count(o, "AdMob interstitial shown"));
		// A second at 30 frames a second: the counter shows the frames it counted.
		Assert.Contains("label (300, 30, 30, 30) \"30\"", Shows(o)[1]);
	}
}
