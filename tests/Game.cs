using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

// Plays commands through example/ as a player would, in a process of its own (the game keeps static
// state), and reads what it printed.
static class Game
{
	// Past the splash, which the menu shows for 2 s when the game starts.
	public static string Play(IEnumerable<string> commands) { return Launch(new[] { "wait 2" }.Concat(commands)); }

	public static string Launch(IEnumerable<string> commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using (Process p = Process.Start(start))
		{
			p.StandardInput.Write(string.Join("\n", commands) + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	public static string Play(params string[] commands) { return Play((IEnumerable<string>)commands); }

	// What each show printed, with what was printed after it up to the next.
	public static string[] Shows(string output)
	{
		return output.Split("\nlevel ").Skip(1).ToArray();
	}

	// The position that where printed for NAME, the first, second or later time.
	public static float[] At(string output, string name, int time = 0)
	{
		return numbers(output, Regex.Escape(name) + @" at \(([^)]*)\)", time);
	}

	public static float[] Turned(string output, string name, int time = 0)
	{
		return numbers(output, Regex.Escape(name) + @" at .* turned \(([^)]*)\)", time);
	}

	public static float[] Moving(string output, string name, int time = 0)
	{
		return numbers(output, Regex.Escape(name) + @" at .* moving \(([^)]*)\)", time);
	}

	public static float[] Line(string show)
	{
		return numbers(show, @"line \(([^)]*)\) \(([^)]*)\)", 0);
	}

	static float[] numbers(string output, string pattern, int time)
	{
		Match m = Regex.Matches(output, pattern)[time];
		return m.Groups.Values.Skip(1).SelectMany(g => g.Value.Split(',')).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
	}

	// Practice from the menu to the first shot: the cue ball placed where it starts.
	public static List<string> Practice()
	{
		return new List<string> { "tap 400 543", "tap 1098 755", "wait 0.02", "tap 668 335", "wait 0.02" };
	}

	// Alice (England) against Bob (Belgium), up to Alice's first shot.
	public static List<string> TwoPlayers()
	{
		return new List<string>
		{
			"tap 897 543", "type Alice", "tap 1098 755", "tap 365 300",
			"type Bob", "tap 1098 755", "tap 115 500", "tap 1098 755", "wait 0.02",
			"tap 668 335", "wait 0.02",
		};
	}

	// A shot at power 2: what the cue ball touches first, then what goes down.
	public static string[] Shot(string first, params string[] pots)
	{
		List<string> c = new List<string> { "hold 1162 682 0.4", "wait 0.5", "hit danda manna(Clone)", "wait 0.1" };
		if (first != null) c.Add("hit manna(Clone) " + first);
		c.AddRange(pots.Select(p => "pot " + p));
		c.Add("stop");
		c.Add("wait 0.1");
		return c.ToArray();
	}

	public static string[] AllReds()
	{
		return Shot("red1", Enumerable.Range(1, 10).Select(i => "red" + i).ToArray());
	}

	// The two-player HUD's names and scores.
	public static string Score(int alice, int bob)
	{
		return "label Alice\nlabel Bob\nlabel " + alice + "\nlabel " + bob + "\n";
	}
}
