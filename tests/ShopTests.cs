/*
 * Buys from the shop's stores with scripted clicks, then checks the drawn textures, confirmation
 * texts and saved prefs. Most tests start from Player with a gold amount and extra pref keys. They
 * run Menu to reach the main screen, open a store, pick an item and confirm at (740, 472). The
 * prefs printout then shows the new balances and the building string saved under its key. Some
 * tests run one App twice to see what a second start reads back.
 */
using Xunit;
using static Screens;

/// <summary>The shop and its stores, the gun, bullet, items, accessories and diamond stores, and
/// the top score screen.</summary>
public class ShopTests
{
	/// <summary>
	/// In a fresh run, two hundred frames pass the login scene, so clicks that follow land on the
	/// main screen.
	/// </summary>
	const string Menu = "frames 200\n";

	[Fact]
	public void ShopBuysAMineZoneAfterAreYouSureAndPlacesIt()
	{
		// The mine zone costs 20000, so 200000 becomes 180000. Its saved string puts it at grid
		// cell (12, 10), and its collider is printed once placed.
		string o = new App().StartVillage("click 80 715\nframes 12\nshow\nclick 660 228\nframes 12\nshow\nclick 740 472\nframes 12\nshow\nprefs\n");
		var shows = Shows(o);
		Assert.Contains("\"shop/sources/20\"", shows[0]);
		Assert.Contains("\"ARE YOU SURE?\"", shows[1]);
		Assert.Contains("collider creator/M1/_collider", shows[2]);
		Assert.Contains("Golds = 180000", o);
		Assert.Contains("minezone = 1", o);
		Assert.Contains("M1 = \"Mine Zone;M1;1;3;3;12;10;4;41;\"", o);
	}

	[Fact]
	public void PlantationIsCountedOnceAndComesBackAlone()
	{
		// This player is at level 4 and has a saved hunter shack. Buying the plantation sets plant
		// to 1 and saves PS1, and a later run restores PS1 alone with no PS2.
		var app = new App().Player(200000, ("Ulevel", 4), ("H1", "Hunter Shack;H1;3;5;5;13;13;1;"));
		string o = app.Run(Menu + "click 80 715\nframes 12\nclick 430 400\nframes 12\nclick 320 556\nframes 12\nclick 740 472\nframes 12\nprefs\n");
		Assert.Contains("plant = 1\n", o);
		Assert.Contains("PS1 = \"Plant;PS1;1;2;2;0;0;2;61;\"", o);
		Assert.DoesNotContain("creator/PS2", app.Run(Menu + "show\n"));
	}

	[Fact]
	public void TooLittleGoldBuysNothing()
	{
		// 15000 is below the 20000 price, so the store shows the not-enough text, skips
		// confirmation and leaves the gold and prefs unchanged.
		string o = new App().Player(15000).Run(Menu + "click 80 715\nframes 12\nclick 660 228\nframes 12\nshow\nprefs\n");
		Assert.Contains("\"NOT ENOUGH GOLDS.\"", Shows(o)[0]);
		Assert.DoesNotContain("ARE YOU SURE", o);
		Assert.Contains("Golds = 15000", o);
		Assert.DoesNotContain("minezone", o);
	}

	[Fact]
	public void BuildingsStoreLocksByLevelAndShowsInformation()
	{
		var app = new App().Player(200000);
		// A locked slot is not drawn as a button at its rect. The click at (912, 594) closes the
		// information page before the mine zone is bought, and the next run shows the shop's other
		// locked slot missing too.
		string o = app.Run(Menu + "click 80 715\nframes 12\nshow\nclick 710 158\nframes 12\nshow\nclick 912 594\nframes 2\nclick 320 228\nframes 12\nclick 740 472\nframes 12\n");
		var shows = Shows(o);
		Assert.Contains("\"shop/sources/41\"", shows[0]);
		Assert.DoesNotContain("button (160, 412, 320, 320)", shows[0]);
		Assert.Contains("\"Menu_Images/informations/Mine Zone\"", shows[1]);
		o = app.Run(Menu + "click 80 715\nframes 12\nshow\n");
		Assert.Contains("\"shop/sources/11\"", Shows(o)[0]);
		Assert.DoesNotContain("button (160, 68, 320, 320)", Shows(o)[0]);
	}

	[Fact]
	public void ShopCategoriesLeadToTheStoresAndBack()
	{
		// The click at (1229, 749) goes back one level: from a category to the store page, and
		// from the store to the main menu.
		string o = new App().Player(200000, ("education", 1)).Run(Menu +
			"click 80 715\nframes 12\nshow\nclick 430 400\nframes 12\nshow\nclick 1229 749\nframes 12\nclick 870 400\nframes 12\nshow\nclick 1229 749\nframes 12\nshow\nclick 1229 749\nframes 12\nshow\n");
		var shows = Shows(o);
		Assert.Contains("\"shop/store/1\"", shows[0]);
		Assert.Contains("\"shop/sources/20\"", shows[1]);
		Assert.DoesNotContain("shop/store/1", shows[1]);
		Assert.Contains("\"shop/accessories/11\"", shows[2]);
		Assert.Contains("\"shop/store/2\"", shows[3]);
		Assert.Contains("\"menu/_shop\"", shows[4]);
	}

	[Fact]
	public void GunBoughtIsOwnedAfterARestart()
	{
		var app = new App().Player(200000);
		// The gun costs 10000, leaving 190000. On the next start, gun 01 is drawn with the
		// selected mark, read from GunCode.
		app.Run(Menu + "click 1200 568\nframes 12\nclick 320 300\nframes 12\nclick 740 472\nframes 12\n");
		string o = app.Run(Menu + "prefs\nclick 1200 568\nframes 12\nshow\n");
		Assert.Contains("GunCode = 1", o);
		Assert.Contains("Golds = 190000", o);
		Assert.Contains("\"shop/guns/01\"", Shows(o)[0]);
		Assert.Contains("\"shop/guns/selected\"", Shows(o)[0]);
	}

	[Fact]
	public void FiftyBulletsForAThousandGold()
	{
		// One pack gives 50 bullets for 1000 gold.
		string o = new App().Player(200000).Run(Menu + "click 1098 207\nframes 12\nclick 300 300\nframes 12\nclick 740 472\nframes 12\nshow\nprefs\n");
		Assert.Contains("Bullet = 50", o);
		Assert.Contains("Golds = 199000", o);
	}

	[Fact]
	public void ItemsStoreOpensAndCloses()
	{
		// The store shows the current gold grouped by thousands, and going back brings the menu's
		// magic button again.
		string o = new App().Player(200000, ("education", 1)).Run(Menu + "click 1200 472\nframes 12\nshow\nclick 1229 749\nframes 12\nshow\n");
		var shows = Shows(o);
		Assert.Contains("\"shop/cheats/10\"", shows[0]);
		Assert.Contains("\"200 000\"", shows[0]);
		Assert.Contains("\"menu/_magic\"", shows[1]);
	}

	[Fact]
	public void DiamondPacksBuyGoldOrElixir()
	{
		// Two diamond packs bought in a row take diamonds from 500 to 462. They add 10000 gold and
		// raise elixir from the starting 10000 to 11000.
		string o = new App().Player(200000).Run(Menu + "click 1048 59\nframes 12\nclick 320 228\nframes 12\nclick 740 472\nframes 12\nclick 320 572\nframes 12\nclick 740 472\nframes 12\nprefs\n");
		Assert.Contains("Diamonds = 462", o);
		Assert.Contains("Golds = 210000", o);
		Assert.Contains("ixir = 11000", o);
	}

	[Fact]
	public void TopScoreShowsTheSavedRecordAndCloses()
	{
		// Each saved record key is drawn as a "name : value" line; level reads 1 because this
		// player has no Ulevel key.
		string o = new App().Player(200000, ("Cups", 4), ("victory", 3), ("defeat", 2), ("kill", 7), ("spent", 20)).Run(Menu +
			"click 1200 368\nframes 12\nshow\nclick 973 600\nframes 12\nshow\n");
		var shows = Shows(o);
		foreach (string line in new[] { "village", "cups : 4", "level : 1", "victories : 3", "defeats : 2", "killed alien : 7", "spent bullets : 20" })
			Assert.Contains("\"" + line + "\"", shows[0]);
		Assert.DoesNotContain("victories", shows[1]);
		Assert.Contains("\"menu/_league\"", shows[1]);
	}
}
