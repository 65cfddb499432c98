/*
 * Tests of the duel flow that drive the example host through App with command strings: a few
 * frames and clicks, then "show" dumps of the screen and "prefs" dumps of the saved values. Hunter
 * seeds a returning player who is ready to duel. Longer runs go through Play with generators such
 * as ShootWhenCentred and Hunt, which read the output printed so far through Last and Centred
 * before choosing their next command. The assertions pull labels out of the dumps with Text and
 * regular expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Screens;

/// <summary>The duel button's checks, the search and the match, the hunt and the results.</summary>
public class DuelTests
{
	/// <summary>
	/// Two hundred frames reach the menu, because Player's seed skips the first-launch steps.
	/// </summary>
	const string Menu = "frames 200\n";
	/// <summary>
	/// Clicks the spot the tests use for the duel button, then lets 12 frames pass so the next
	/// screen is up.
	/// </summary>
	const string Duel = "click 1184 693\nframes 12\n";

	/// <summary>
	/// The pairs in more come after Hunter's own, and Seed writes the pairs in order, so a later
	/// key replaces an earlier one. For example, Hunter(5, ("ixir", 499)) saves an elixir of 499
	/// instead of Player's 10000, and ("tutorial", 0) replaces the 9.
	/// </summary>
	static App Hunter(int bullets, params (string key, object value)[] more) => new App().Player(200000,
		new[] { ("education", (object)1), ("edu", 1), ("educode", "1111"), ("GunCode", 1), ("Bullet", bullets), ("tutorial", 9) }.Concat(more).ToArray());

	/// <summary>
	/// Takes the quoted text of the object named name under mc/Main Camera in one dump. When
	/// nothing matches, Groups[1].Value is "", which is the value some tests compare against.
	/// </summary>
	static string Text(string show, string name) => Regex.Match(show, "text mc/Main Camera/" + name + " \"([^\"]*)\"").Groups[1].Value;

	[Fact]
	public void DuelButtonSaysWhatIsMissing()
	{
		// The leading space in each expected message is part of the text the screen shows.
		var cases = new (App app, string message, string[] options)[]
		{
			(Hunter(5), " no internet connection.", new[] { "--offline" }),
			(Hunter(5, ("ixir", 499)), " You don't have enough elixir.", new string[0]),
			(Hunter(5, ("GunCode", 0)), " You don't have a gun. You should buy gun in the shop.", new string[0]),
			(Hunter(0), " You don't have enough bullet. You should buy bullets in the shop.", new string[0]),
		};
		foreach (var (app, message, options) in cases)
		{
			// The click at 940 540 comes after the first show, so the message is seen before that
			// click. The second show must hold the duel button texture again, and no DuelloScene
			// may appear in the run.
			string o = app.Run(Menu + Duel + "show\nclick 940 540\nframes 12\nshow\nprefs\n", options);
			var shows = Shows(o);
			Assert.StartsWith("MainScreen", shows[0]);
			Assert.Contains("\"" + message + "\"", shows[0]);
			Assert.Contains("\"menu/_duello\"", shows[1]);
			Assert.DoesNotContain("DuelloScene", o);
		}
	}

	[Fact]
	public void PoorPlayerGetsTenBulletsThenTheDuelSpendsElixir()
	{
		// No Bullet key is seeded, so it reads 0. The first press saves Bullet = 10 and stays on
		// the menu, and the elixir is untouched. The second press enters the duel and saves 9800,
		// which is 200 less.
		App app = new App().Player(500, ("education", 1), ("edu", 1), ("educode", "1111"), ("GunCode", 1), ("Diamonds", 10));
		string o = app.Run(Menu + Duel + "show\nprefs\n" + Duel + "show\nprefs\n");
		var shows = Shows(o);
		Assert.StartsWith("MainScreen", shows[0]);
		Assert.Contains("Bullet = 10", o);
		Assert.Contains("ixir = 10000", o);
		Assert.StartsWith("DuelloScene", shows[1]);
		Assert.Contains("ixir = 9800", o);
	}

	[Fact]
	public void OpponentIsFoundAndNamedAndTheCreaturesComeOut()
	{
		// The first show comes 40 frames into the search, when the compass is shown and no
		// collider exists yet. The second show, 4 seconds later, has a match label, the seeded
		// name "village" and a body for each of the three kinds.
		string o = Hunter(5).Run(Menu + Duel + "frames 40\nshow\nwait 4\nshow\n");
		var shows = Shows(o);
		Assert.Contains("\"Searching opponent...\"", shows[0]);
		Assert.Contains("\"DuelloSceneTextures/compass/", shows[0]);
		Assert.DoesNotContain("collider", shows[0]);
		Assert.NotEqual("", Text(shows[1], "match"));
		Assert.Equal("village", Text(shows[1], "itext"));
		foreach (string kind in new[] { "reptile", "rhinoceros", "fbird" })
			Assert.Contains("/body tag " + kind + " at", shows[1]);

		// A click at 1220 740, five frames into the search, leads to LoginScene.
		o = Hunter(5).Run(Menu + Duel + "frames 5\nclick 1220 740\nframes 12\nshow\n");
		Assert.StartsWith("LoginScene", Shows(o)[0]);
	}

	[Fact]
	public void ShotsScoreSpendBulletsAndLeaveGraves()
	{
		// Two bullets and the tutorial reset to 0. The first centre shot scores 1000 and leaves a
		// grave near a new reptile at x 640. Of the next two clicks, the second gets no score and
		// the last one finds no bullet left. After 30 more seconds the mscore label is filled and
		// the tutorial is saved as 9.
		string o = Hunter(2, ("tutorial", 0)).Run(Menu + Duel + "wait 3\nshow\nclick 640 400\nframes 10\nshow\nwait 2\nshow\nclick 640 400\nframes 10\nclick 640 400\nframes 5\nshow\nwait 30\nshow\nprefs\n");
		var shows = Shows(o);
		Assert.Contains("\"DuelloSceneTextures/tutorial\"", shows[0]);
		Assert.Equal("0", Text(shows[0], "iscore"));
		Assert.Equal("1000", Text(shows[1], "iscore"));
		Assert.Contains("tag grave", shows[2]);
		Assert.Contains("/body tag reptile at 640", shows[2]);
		// The second shot takes the grave in front of the new reptile.
		Assert.Equal("1000", Text(shows[3], "iscore"));
		Assert.Contains("\"NO BULLET\"", shows[3]);
		Assert.True(int.Parse(Text(shows[3], "time")) < 60);
		Assert.NotEqual("", Text(shows[4], "mscore"));
		Assert.Contains("tutorial = 9", o);
	}

	[Fact]
	public void BirdHitScoresThreeThousand()
	{
		// It is set by the enough callback each time a shot lands. If the 1500 tries run out
		// first, it holds the last gain or 0, and the assertion fails.
		int scored = 0;
		Hunter(100).Play(output => Lines(Menu + Duel + "wait 3").Concat(ShootWhenCentred(output, "fbird", 60, gain => (scored = gain) == 3000)));
		Assert.Equal(3000, scored);
	}

	/// <summary>Waits frame by frame for a creature of the kind in the sight, shoots, and goes on
	/// until the shot's gain in score is enough.</summary>
	static IEnumerable<string> ShootWhenCentred(Func<string> output, string kind, int within, Func<int, bool> enough)
	{
		// Each try steps one frame and then dumps the screen. The code after a yield runs only
		// when the host reads its next command, so Last sees the show that was just yielded. The
		// gain is the iscore after the shot minus the iscore before it.
		for (int tries = 0; tries < 1500; tries++)
		{
			yield return "frames 1";
			yield return "show";
			string now = Last(output);
			if (!Centred(now, kind, within)) continue;
			int before = int.Parse(Text(now, "iscore"));
			foreach (string line in Lines("click 640 400\nframes 1\nshow")) yield return line;
			if (enough(int.Parse(Text(Last(output), "iscore")) - before)) yield break;
		}
	}

	/// <summary>The last "show" printed so far.</summary>
	static string Last(Func<string> output) { string o = output(); return o.Substring(o.LastIndexOf("\n-- ")); }

	/// <summary>
	/// kinds is a regex alternation such as "reptile|rhinoceros|fbird". A creature counts as
	/// centred when its x is within that many pixels of 640. For example, x 655 with within 20
	/// gives 15 &lt; 20, which is true.
	/// </summary>
	static bool Centred(string show, string kinds, int within) =>
		Regex.Matches(show, "tag (" + kinds + @") at (-?\d+) ").Any(m => Math.Abs(int.Parse(m.Groups[2].Value) - 640) < within);

	/// <summary>
	/// RemoveEmptyEntries drops the empty piece after a trailing newline, so no blank command is
	/// sent.
	/// </summary>
	static IEnumerable<string> Lines(string commands) => commands.Split('\n', StringSplitOptions.RemoveEmptyEntries);

	/// <summary>Plays frame by frame until the results come up: shoots a creature in the sight, and
	/// while a grave stands in it, tilts the view a few degrees, sweeping up to 46 either side.</summary>
	static IEnumerable<string> Hunt(Func<string> output)
	{
		// turns counts the tilt steps from the start, and way is the direction of the next step. A
		// step that would take turns past ±12 flips way first. For example, at turns 12 with way
		// 1, |13| > 12, so way becomes -1 and turns drops to 11. Graves are checked before
		// creatures, so a grave near the centre is never shot.
		for (int frame = 0, turns = 0, way = 1; frame < 3000; frame++)
		{
			yield return "frames 1";
			yield return "show";
			string now = Last(output);
			if (now.Contains("\"You ")) yield break;
			if (Centred(now, "grave", 20))
			{
				if (Math.Abs(turns + way) > 12) way = -way;
				turns += way;
				foreach (string line in Lines((way > 0 ? "tilt 0.1" : "tilt -0.1") + " 0 0\nframes 3\ntilt 0 0 0")) yield return line;
			}
			else if (Centred(now, "reptile|rhinoceros|fbird", 25)) foreach (string line in Lines("click 640 400\nframes 1")) yield return line;
		}
	}

	[Fact]
	public void TiltTurnsTheViewAndTheShotFollowsIt()
	{
		// These locals are filled by the local iterator Aim while Play runs, and are read after it
		// returns.
		string turned = null, back = null;
		int scored = 0;
		IEnumerable<string> Aim(Func<string> output)
		{
			foreach (string line in Lines(Menu + Duel + "wait 3\ntilt 0.1 0 0\nframes 15\ntilt 0 0 0\nshow")) yield return line;
			turned = Last(output);
			foreach (string line in ShootWhenCentred(output, "rhinoceros", 25, gain => (scored = gain) != 0)) yield return line;
			foreach (string line in Lines("tilt -0.1 0 0\nframes 15\ntilt 0 0 0\nshow")) yield return line;
			back = Last(output);
		}
		Hunter(5).Play(Aim);
		// Tilting 0.1 for 15 frames leaves no reptile within 100 pixels of the centre. The same
		// tilt back for 15 frames brings one back within 5 pixels, and a rhinoceros hit scores
		// 1000.
		Assert.False(Centred(turned, "reptile", 100));
		Assert.Equal(1000, scored);
		Assert.True(Centred(back, "reptile", 5));
	}

	[Fact]
	public void LongWonDuelBanksItsGoldOnce()
	{
		string o = Hunter(100, ("Cups", 5)).Play(output => Lines(Menu + Duel + "frames 100").Concat(Hunt(output))
			.Concat(Lines("wait 10\nshow\nframes 100\nprefs\nclick 640 578\nframes 12\nshow\nprefs")));
		Assert.DoesNotContain("Exception", o);
		var shows = Shows(o);
		// The last dump is the menu after OK, so the one before it is the results screen.
		string results = shows[^2];
		// Each of the opponent's kills scores on a live creature.
		Assert.Equal(Regex.Match(o, @"SendStatsOf info = \d+;(\d+);").Groups[1].Value, Count(o, "Score = ").ToString());
		Assert.Contains("\"You won.\"", results);
		int Label(string name) => int.Parse(Regex.Match(results, "\"" + name + @" : (\d+)""").Groups[1].Value);
		Assert.True(Label("killed alien") + Label("op. killed alien") >= 17);
		// The shown count stops at the amount, which is banked once.
		int shown = int.Parse(Regex.Match(results, @"""(\d+)""\ntexture \([^)]*\) ""DuelloSceneTextures/gold""").Groups[1].Value);
		var golds = Regex.Matches(o, @"Golds = (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToList();
		Assert.StartsWith("MainScreen", shows[^1]);
		Assert.Equal(2, golds.Count);
		Assert.Equal(golds[0], golds[1]);
		Assert.Equal(shown, golds[0] - 200000);
		// The bullets saved are the 100 seeded minus the spent count shown on the results. The
		// Cups saved go from the seeded 5 to 6–8, and Ulevel goes from 1 to 2–4.
		foreach (string saved in new[] { "victory = 1", "kill = " + Label("killed alien"), "spent = " + Label("spent bullets"), "Bullet = " + (100 - Label("spent bullets")) })
			Assert.Contains(saved + "\n", o);
		Assert.InRange(int.Parse(Regex.Match(o, @"Cups = (\d+)").Groups[1].Value), 6, 8);
		Assert.Matches(@"Ulevel = [2-4]\n", o);
	}

	[Fact]
	public void LostDuelCostsEvenWhenOkIsPressedAtOnce()
	{
		IEnumerable<string> Lose(Func<string> output)
		{
			// Two bullets are fired, at frame 100 and 75 frames later, and then the run waits one
			// frame at a time for the loss. OK is clicked on the first frame that shows "You
			// lost.".
			foreach (string line in Lines(Menu + Duel + "frames 100\nclick 640 400\nframes 75\nclick 640 400")) yield return line;
			do { yield return "frames 1"; yield return "show"; } while (!Last(output).Contains("\"You lost.\""));
			foreach (string line in Lines("click 640 578\nframes 12\nshow\nprefs\nframes 100\nprefs")) yield return line;
		}
		string o = Hunter(2).Play(Lose);
		Assert.StartsWith("MainScreen", Shows(o).Last());
		// 199940 is 60 below the seed. It must be in both prefs dumps, before and 100 frames
		// after, so the loss is charged exactly once.
		Assert.Equal(2, Count(o, "Golds = 199940\n"));
		Assert.Contains("defeat = 1", o);
	}

	[Fact]
	public void SuspendedDuelStillEndsCountsASmallLossAndSavesTheBullet()
	{
		// One missed shot, then the app sleeps past the end before the opponent has scored.
		string o = Hunter(5).Run(Menu + Duel + "wait 3\ntilt 0.3 0 0\nframes 10\ntilt 0 0 0\nclick 640 400\nframes 5\nsleep 70\nframes 60\nshow\nprefs\n");
		string results = Shows(o)[0];
		Assert.Contains("SendStatsOf info = 0;0;0;", o);
		Assert.Contains("\"You lost.\"", results);
		Assert.Contains("\"spent bullets : 1\"", results);
		Assert.Contains("\"-5\"", results);
		Assert.Contains("Golds = 199995\n", o);
		Assert.Contains("Bullet = 4\n", o);
	}
}
