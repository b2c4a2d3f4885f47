// The start: does the engine's part and no more. It sets up the scenes (Scenes.cs), then runs frames
// on commands read line by line from standard input until the input ends or the game quits:
//   NAME[=VALUE] ... [xN]   hold those inputs (value 1 unless given) for N frames (1 unless given)
//   (empty line)            one frame with nothing held
//   click TEXT              one frame in which the button with that caption is clicked
//   look                    each active scene root object: name, tag, position
// After each command the screen's text is printed when it changed; '#' starts a comment.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static readonly string[] inputs = new[] { "Kbd1", "Kbd2", "Joy1", "Joy2" }
		.SelectMany(d => new[] { "Horizontal_", "Vertical_", "Fire_", "Pickup_" }.Select(n => n + d))
		.Concat(new[] { "Enter", "Pause" }).ToArray();

	static void Main()
	{
		Scenes.Start();
		var shown = "";
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			var hash = line.IndexOf('#');
			line = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
			if (line == "look")
			{
				foreach (var go in Engine.Roots())
					Console.WriteLine($"{go.name} [{go.tag}] {go.transform.position}");
				continue;
			}
			if (line.StartsWith("click "))
				Engine.RunFrame(null, line.Substring(6).Trim());
			else if (!Hold(line))
				continue;
			if (Engine.ScreenText != shown)
			{
				shown = Engine.ScreenText;
				Console.WriteLine("--- screen ---");
				foreach (var text in shown.Split('\n')) Console.WriteLine("| " + text);
			}
		}
	}

	static bool Hold(string line)
	{
		var held = new Dictionary<string, float>();
		var frames = 1;
		foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			if (word[0] == 'x' && int.TryParse(word.Substring(1), out var n)) { frames = n; continue; }
			var parts = word.Split('=');
			if (!inputs.Contains(parts[0]))
			{
				Console.WriteLine($"unknown input {parts[0]}; inputs: {string.Join(" ", inputs)}");
				return false;
			}
			held[parts[0]] = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
		}
		for (var i = 0; i < frames && !Engine.QuitRequested; i++) Engine.RunFrame(held);
		return true;
	}
}
