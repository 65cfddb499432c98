using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Reads the host's printout: each "show" starts a block with a "-- SCENE, ..." line.</summary>
static class Screens
{
	public static List<string> Shows(string output) =>
		output.Split("\n-- ").Skip(1).Select(b => b.Split("\n-- ")[0]).ToList();

	public static int Count(string output, string line) => Regex.Matches(output, Regex.Escape(line)).Count;
}
