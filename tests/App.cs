using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example host as a player would, each time in a fresh load context (so the
/// scripts' static fields start anew, as in a new run of the app), feeds it commands and returns
/// what it printed. Runs that share a prefs file share the saved state, as on a device.</summary>
public sealed class App
{
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");

	public string Run(string commands, params string[] options) => Run(new StringReader(commands), null, options);

	/// <summary>Plays as a person would, deciding each command from what was printed so far.</summary>
	public string Play(Func<Func<string>, System.Collections.Generic.IEnumerable<string>> script, params string[] options)
	{
		var output = new StringWriter();
		return Run(new Lines(script(() => output.ToString()).GetEnumerator()), output, options);
	}

	sealed class Lines : TextReader
	{
		readonly System.Collections.Generic.IEnumerator<string> lines;
		public Lines(System.Collections.Generic.IEnumerator<string> lines) { this.lines = lines; }
		public override string ReadLine() => lines.MoveNext() ? lines.Current : null;
	}

	string Run(TextReader commands, StringWriter output, string[] options)
	{
		var context = new Fresh(AppContext.BaseDirectory);
		output ??= new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try
		{
			Type host = context.LoadFromAssemblyName(new AssemblyName("Example")).GetType("Host");
			string[] args = new[] { "--prefs", prefs }.Concat(options).ToArray();
			host.GetMethod("Run").Invoke(null, new object[] { args, commands });
		}
		finally
		{
			Console.SetOut(old);
			context.Unload();
		}
		return output.ToString();
	}

	/// <summary>A saved state to start from, as a device that has run the game before: ints,
	/// floats and strings, in the stand-in's prefs file.</summary>
	public App Seed(params (string key, object value)[] values)
	{
		var ints = new System.Collections.Generic.Dictionary<string, int>();
		var floats = new System.Collections.Generic.Dictionary<string, float>();
		var strings = new System.Collections.Generic.Dictionary<string, string>();
		foreach (var (key, value) in values)
			if (value is int i) ints[key] = i; else if (value is float f) floats[key] = f; else strings[key] = (string)value;
		File.WriteAllText(prefs, System.Text.Json.JsonSerializer.Serialize(new { ints, floats, strings }));
		return this;
	}

	/// <summary>A returning player with the given gold, straight to the menu.</summary>
	public App Player(int golds, params (string key, object value)[] more) =>
		Seed(new[] { ("RichesSaved", (object)1), ("Golds", golds), ("ixir", 10000), ("icapacity", 1000), ("Diamonds", 500), ("Ulevel", 1), ("Hunter", "village") }.Concat(more).ToArray());

	/// <summary>First launch up to the menu: the intro, the loading bar, a village name and OK.</summary>
	public string StartVillage(string more = "") => Run("frames 200\ntype village\nclick 640 540\nframes 12\n" + more);

	sealed class Fresh : AssemblyLoadContext
	{
		readonly string dir;
		public Fresh(string dir) : base(isCollectible: true) { this.dir = dir; }

		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(dir, name.Name + ".dll");
			bool ours = name.Name == "Example" || name.Name == "Assembly-CSharp" || name.Name == "UnityEngine";
			return ours && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
		}
	}
}

