// Plays the game as the start does: the example's scenes, frames run on held inputs.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static void Frames(int n, params string[] held)
	{
		var input = held.ToDictionary(h => h.Split('=')[0], h => h.Contains('=') ? float.Parse(h.Split('=')[1], CultureInfo.InvariantCulture) : 1f);
		for (var i = 0; i < n; i++) Engine.RunFrame(input);
	}

	public static void Press(string input) { Frames(1, input); Frames(1); }

	// Menus ignore a repeat within 0.2 s of the last.
	public static void Step(string axis) { Frames(1, axis); Frames(10); }

	public static string Shown => Engine.ScreenText;
	public static GameObject Obj(string name) => GameObject.Find(name);
	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static Vector3 Pos(string name) => Obj(name).transform.position;
	public static void Put(string name, float x, float z, float y = 1) => Obj(name).transform.position = new Vector3(x, y, z);
	public static bool Stunned(string robot) => Obj(robot).GetComponent<Stun>().stunMesh.animation.playing == "Blink";

	public static void Menu()
	{
		Scenes.Start();
		Frames(11);
	}

	// Player 1 steps right past Mars right1 times and player 2 past Mercury right2 times.
	public static void Arena(int level = 1, int right1 = 0, int right2 = 0)
	{
		Menu();
		Press("Fire_Kbd1");
		for (var i = 0; i < right1; i++) Step("Horizontal_Kbd1");
		for (var i = 0; i < right2; i++) Step("Horizontal_Kbd2");
		Press("Fire_Kbd1");
		Press("Fire_Kbd2");
		if (level == 2) Step("Horizontal_Kbd1");
		Press("Fire_Kbd1");
	}

	// Player 1 drives right onto the battery beside its spawn.
	public static GameObject GrabBattery()
	{
		Frames(12, "Horizontal_Kbd1");
		return Obj("Player1").GetComponent<Carrier>().carriedObject;
	}
}
