/*
 * Plays the village from saved prefs, then checks where colliders are printed, what gets saved and
 * what a later run restores. WithMine makes a player past the guide, with a mine zone at grid cell
 * (12, 10) and an elixir start time. Drag turns one drag into touch began, moved and ended, with
 * frames in between. Shack reads the hunter shack's screen position out of a show block. In a
 * saved building string, the sixth and seventh fields are the grid cell, which the move tests
 * compare after each drag.
 */
using System;
using Xunit;
using static Screens;

/// <summary>Buildings on the grid, upgrades, elixir, the camera and the guide.</summary>
public class VillageTests
{
	const string Menu = "frames 200\n";

	/// <summary>A player past the guide with a saved mine zone at cell (12, 10), whose elixir round
	/// started at the given time.</summary>
	static App WithMine(DateTime started, int level = 1) => new App().Player(200000,
		("education", 1), ("edu", 1), ("educode", "1111"), ("Ulevel", level),
		("minezone", 1), ("M1", "Mine Zone;M1;1;3;3;12;10;4;41;"), ("M1X", -9.28f), ("M1Z", 6f),
		("IXM1", started.Year + ";" + started.Month + ";" + started.Day + ";" + started.Hour + ";" + started.Minute + ";" + started.Second + ";"));

	/// <summary>
	/// The moved event carries both the new point and the delta; three frames after the release
	/// give it time to be handled before the next command.
	/// </summary>
	static string Drag(int x, int y, int dx, int dy) =>
		$"touch began {x} {y} 0 0\nframes 1\ntouch moved {x + dx} {y + dy} {dx} {dy}\nframes 1\ntouch ended {x + dx} {y + dy} 0 0\nframes 3\n";

	[Fact]
	public void SavedBuildingComesBackAndMovesEachWayOntoFreeCellsOnly()
	{
		// A drag past the building's edge toward each screen diagonal steps it that way; the next
		// column is the shack's, so the mine zone goes back there.
		var cases = new (int dx, int dy, string moved, string saved, string after)[]
		{
			(40, -40, "740 243", "13;10", "740 248"),
			(-40, 40, "728 289", "11;10", "728 294"),
			(-40, -40, "707 271", "12;10", "734 271"),
			(40, 40, "761 261", "12;9", "761 266"),
		};
		// Each case uses a fresh App so a saved position does not carry over. moved is where the
		// building is drawn after the drag, saved is its stored cell, and after is where the next
		// run draws it.
		foreach (var (dx, dy, moved, saved, after) in cases)
		{
			App app = WithMine(DateTime.Now);
			string o = app.Run(Menu + "show\nclick 734 271\nframes 5\n" + Drag(734, 266, dx, dy) + "show\nclick " + moved + "\nframes 5\nprefs\n");
			var shows = Shows(o);
			int[] m = Array.ConvertAll(moved.Split(' '), int.Parse);
			// The dot product of the offset and the drag must be positive. For the first case,
			// (740 - 734, 243 - 266) = (6, -23) against (40, -40) gives 240 + 920 = 1160.
			Assert.True((m[0] - 734) * dx + (m[1] - 266) * dy > 0, "the building steps toward the drag");
			Assert.Contains("collider creator/M1/_collider tag Untagged at 734 271", shows[0]);
			Assert.Contains("collider creator/M1/_collider tag Untagged at " + moved + "\n", shows[1]);
			Assert.Contains("M1 = \"Mine Zone;M1;1;3;3;" + saved + ";4;41;", o);
			Assert.Contains("collider creator/M1/_collider tag Untagged at " + after + "\n", Shows(app.Run(Menu + "show\n"))[0]);
		}
	}

	[Fact]
	public void FingerHeldPastTheEdgeCarriesTheBuildingUnderIt()
	{
		// Holding still past the building's edge for five frames keeps carrying it. On release it
		// rests at cell (15, 10), three columns from where it started.
		string hold = string.Concat(System.Linq.Enumerable.Repeat("touch stationary 759 174 0 0\nframes 1\n", 5));
		string o = WithMine(DateTime.Now).Run(Menu + "click 734 271\nframes 5\ntouch began 734 266 0 0\nframes 1\ntouch moved 759 174 25 -92\nframes 1\n" +
			hold + "touch ended 759 174 0 0\nframes 3\nshow\nclick 759 174\nframes 5\nprefs\n");
		Assert.Contains("collider creator/M1/_collider tag Untagged at 753 197\n", Shows(o)[0]);
		Assert.Contains("M1 = \"Mine Zone;M1;1;3;3;15;10;4;41;", o);
	}

	[Fact]
	public void WindmillDraggedOntoTheMineZoneGoesBack()
	{
		// Buys a windmill, then drags it down-left onto the mine zone's cells. It is drawn at
		// (746, 220), is put back at (753, 202) and keeps cell (15, 10) in its saved string.
		string o = WithMine(DateTime.Now).Run(Menu + "click 80 715\nframes 12\nclick 430 400\nframes 12\nclick 320 228\nframes 12\nclick 740 472\nframes 12\n" +
			Drag(753, 192, -40, 40) + "show\nclick 746 220\nframes 5\nshow\nprefs\n");
		var shows = Shows(o);
		Assert.Contains("collider creator/W1/_collider tag Untagged at 746 220", shows[0]);
		Assert.Contains("collider creator/W1/_collider tag Untagged at 753 202", shows[1]);
		Assert.Contains("W1 = \"Wind Mell;W1;1;3;3;15;10;4;31;\"", o);
	}

	[Fact]
	public void InformationBarNamesTheBuildingAndUpgradeChargesGold()
	{
		// At level 4 the shack upgrade costs 20000, giving 180000 and H1 level 2. The mine zone
		// upgrade then costs 10000 more, leaving 170000. The click at (912, 594) closes the
		// information page between the two.
		string o = WithMine(DateTime.Now, 4).Run(Menu +
			"click 660 264\nframes 5\nshow\nclick 680 740\nframes 12\nshow\nclick 912 594\nframes 2\nclick 660 264\nframes 5\nclick 600 740\nframes 12\nshow\nclick 800 633\nframes 12\nprefs\n" +
			"click 734 271\nframes 5\nclick 600 740\nframes 12\nclick 800 633\nframes 12\nprefs\n");
		var shows = Shows(o);
		Assert.Contains("\"Hunter Shack (Level 1)\"", shows[0]);
		Assert.Contains("\"Menu_Images/informations/Hunter Shack\"", shows[1]);
		Assert.Contains("\"upgrade/shack\"", shows[2]);
		Assert.Contains("Golds = 180000", o);
		Assert.Contains("H1 = \"Hunter Shack;H1;2;", o);
		Assert.Contains("hsl = 2", o);
		Assert.Contains("Golds = 170000", o);
		Assert.Contains("M1 = \"Mine Zone;M1;2;", o);
	}

	[Fact]
	public void UpgradeBelowTheNeededLevelSaysWhichLevel()
	{
		// At level 1, the shack asks for player level 4 and the mine zone asks for a shack at
		// level 2. Both refuse, and the gold stays at 200000.
		string o = WithMine(DateTime.Now).Run(Menu +
			"click 660 264\nframes 5\nclick 600 740\nframes 12\nshow\nclick 940 540\nframes 12\nclick 734 271\nframes 5\nclick 600 740\nframes 12\nshow\nprefs\n");
		var shows = Shows(o);
		Assert.Contains("\" Your level is must be min. 4.\"", shows[0]);
		Assert.Contains("\" Huntershack's level is must be min. 2.\"", shows[1]);
		Assert.Contains("Golds = 200000", o);
		Assert.DoesNotContain("upgrade/shack", o);
	}

	[Fact]
	public void ElixirIsReadyAfterItsTimeAndATapCollectsIt()
	{
		// A round that started a year ago is ready, so its bubble collider is printed. One tap
		// adds 1600 to the 10000 elixir and restarts the round at the current year.
		string o = WithMine(DateTime.Now.AddYears(-1)).Run(Menu + "show\nclick 734 246\nframes 3\nshow\nprefs\n");
		var shows = Shows(o);
		Assert.Contains("collider creator/M1/_iksir/bubble tag elixircollect", shows[0]);
		Assert.DoesNotContain("bubble", shows[1]);
		Assert.Contains("\"11 600\"", shows[1]);
		Assert.Contains("ixir = 11600", o);
		Assert.Contains("IXM1 = \"" + DateTime.Now.Year + ";", o);

		// Three hours in, no bubble is drawn and the tap leaves the elixir at 10000.
		o = WithMine(DateTime.Now.AddHours(-3)).Run(Menu + "show\nclick 734 246\nframes 3\nprefs\n");
		Assert.DoesNotContain("bubble", Shows(o)[0]);
		Assert.Contains("ixir = 10000", o);
	}

	static (int x, int y) Shack(string show)
	{
		// Only the first match in the block is read, so a show block must contain the shack's
		// collider line.
		var m = System.Text.RegularExpressions.Regex.Match(show, @"Hunter Shack/_collider tag Untagged at (-?\d+) (-?\d+)");
		return (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
	}

	[Fact]
	public void OneFingerPansAndTwoFingersZoomWithinLimits()
	{
		// A one-finger move pans the view. The pinches are made with two fingers on row 400: the
		// first one zooms, and the next two, 90 and -300, leave the shack where the first pinch
		// put it.
		string o = WithMine(DateTime.Now).Run(Menu + "show\ntouch moved 600 400 30 0\nframes 10\nshow\n" +
			"touch began 500 400 0 0\nframes 1\npinch 500 400 700 400 30 0\nframes 1\nshow\npinch 500 400 700 400 90 0\nframes 1\nshow\npinch 500 400 700 400 -300 0\nframes 1\nshow\n");
		var shows = Shows(o);
		var (x0, y0) = Shack(shows[0]);
		var (x1, y1) = Shack(shows[1]);
		Assert.True(x1 - x0 > 30 && y1 == y0, "a one-finger move to the right pans the village right");
		var (x2, y2) = Shack(shows[2]);
		// Zooming about row 400 doubles the shack's distance from that row, give or take 2 pixels
		// of rounding.
		Assert.InRange(400 - y2, 2 * (400 - y1) - 2, 2 * (400 - y1) + 2);
		Assert.Equal(Shack(shows[2]), Shack(shows[3]));
		Assert.Equal(Shack(shows[2]), Shack(shows[4]));

		// A long pan stops once the view's corner leaves the ground: with the ground's centre on
		// the screen's middle row, its top corner on that side meets the ground's edge at about x
		// 958 panning right and 322 panning left.
		string Pan(int dx) => string.Concat(System.Linq.Enumerable.Repeat($"touch moved 600 400 {dx} 0\nframes 3\n", 80)) + "frames 30\nshow\n";
		// Eighty moves of 60 pixels go far beyond the limit; the ground's x on row 400 shows where
		// the pan stopped.
		int Ground(int dx) => int.Parse(System.Text.RegularExpressions.Regex.Match(WithMine(DateTime.Now).Run(Menu + Pan(dx)), @"terrain/ground tag ground at (-?\d+) 400").Groups[1].Value);
		Assert.InRange(Ground(60), 955, 1000);
		Assert.InRange(Ground(-60), 280, 325);
	}

	[Fact]
	public void GuideLeadsThroughItsStepsAndSavesEach()
	{
		var app = new App();
		// A guide step's balloon goes away once the step is done, and the step is saved as a digit
		// of educode. Building the mine zone gives 1000, and buying bullets brings 1110. The duel
		// button at (1200, 700) sets education to 1 and educode to 1111.
		string o = app.StartVillage("show\nclick 80 715\nframes 12\nclick 320 228\nframes 12\nclick 740 472\nframes 12\nshow\nprefs\nclick 734 266\nframes 12\nshow\n" +
			"click 1200 568\nframes 12\nclick 320 300\nframes 12\nclick 740 472\nframes 12\n");
		var shows = Shows(o);
		Assert.Contains("text Main Camera/balloon(Clone)/talking/text \"Build a building in the shop.\"", shows[0]);
		Assert.DoesNotContain("balloon", shows[1]);
		Assert.Contains("educode = \"1000\"", o);
		Assert.Contains("\"Buy a gun.\"", shows[2]);
		o = app.Run(Menu + "show\nclick 1098 207\nframes 12\nclick 300 300\nframes 12\nclick 740 472\nframes 12\nshow\nprefs\nclick 1200 700\nframes 12\nprefs\n");
		shows = Shows(o);
		Assert.Contains("\"Buy bullets.\"", shows[0]);
		Assert.Contains("\"Start a duel.\"", shows[1]);
		Assert.Contains("educode = \"1110\"", o);
		Assert.Contains("education = 1", o);
		Assert.Contains("educode = \"1111\"", o);
	}
}
