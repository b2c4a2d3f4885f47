/*
 * Plays the game through the Play helpers and checks the main menu, the credits and quit, the
 * controls screen from the menu and from pause, character select and arena select. Each test
 * restarts from Scenes.Start, then runs frames on held inputs. It checks the screen text, the
 * loaded level, positions, tags and components.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void GameStartsAtTheMainMenu()
	{
		Scenes.Start();
		// A button already held when the game starts is not a press.
		Frames(11, "Fire_Kbd1");
		// Eleven frames of held Fire leave level 0 loaded and the cursor still on Start Game.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("> Start Game\nControls\nCredits\nQuit", Shown);
	}

	[Fact]
	public void MenuMovesShowsCreditsAndQuits()
	{
		Menu();
		Step("Vertical_Kbd1=-1");
		// Player 2's keyboard also moves the main menu: Start Game, Controls, Credits.
		Step("Vertical_Kbd2=-1");
		Assert.Contains("> Credits", Shown);
		// Enter held counts once: it opens the credits and does not close them again.
		Frames(2, "Enter");
		Assert.Contains("Alex Marsh", Shown);
		Press("Fire_Kbd2");
		Assert.Contains("> Credits", Shown);
		// The cursor stops at Quit. Down, down, up, down from Credits gives Quit, Quit, Credits,
		// Quit.
		Step("Vertical_Kbd1=-1");
		Step("Vertical_Kbd1=-1");
		Step("Vertical_Kbd1=1");
		Step("Vertical_Kbd1=-1");
		Assert.Contains("> Quit", Shown);
		Assert.False(Engine.QuitRequested);
		Press("Fire_Kbd1");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ControlsScreenSwitchesDevicesAndTheGameReadsTheNewOne()
	{
		Menu();
		Step("Vertical_Kbd1=-1");
		Press("Fire_Kbd1");
		Frames(5);
		Assert.Contains("Player 1\nkeyboard1\nPlayer 2\nkeyboard2\nDone", Shown);
		// One step right moves player 1 from keyboard1 to gamepad.
		Step("Horizontal_Kbd1");
		Assert.Contains("Player 1\ngamepad\nPlayer 2\nkeyboard2", Shown);
		Press("Fire_Kbd2");
		Assert.Contains("> Controls", Shown);

		// Player 1's menus and robot now follow the gamepad.
		Step("Vertical_Joy1=1");
		// After the joystick moves the cursor up to Start Game, the gamepad starts the game, locks
		// player 1 and picks the arena. Keyboard2 locks player 2.
		Press("Fire_Joy1");
		Press("Fire_Joy1");
		Press("Fire_Kbd2");
		Press("Fire_Joy1");
		Assert.Equal(1, Application.loadedLevel);
		var start = Pos("Player1");
		Frames(10, "Horizontal_Kbd1");
		Assert.Equal(start, Pos("Player1"));
		Frames(10, "Horizontal_Joy1");
		// The gamepad axis moves Player1 more than two units along x, and keyboard1's axis does
		// not.
		Assert.True(Pos("Player1").x > start.x + 2);
		Assert.Equal("gamepad hint(Clone)", Obj("Player1").GetComponentInChildren(typeof(MovementHint)).transform.GetComponentsInChildren(typeof(Renderer))[0].name);
	}

	[Fact]
	public void ControlsScreenFromPauseStaysUntilANewPress()
	{
		Arena();
		Press("Pause");
		Step("Vertical_Kbd1=-1");
		Step("Vertical_Kbd1=-1");
		Press("Fire_Kbd1");
		Frames(5);
		Assert.Contains("Player 1", Shown);
		Step("Horizontal_Kbd2");
		Assert.Contains("Player 2\ngamepad", Shown);
		Press("Fire_Kbd1");
		Assert.Contains("Game Paused", Shown);
		// Player 2's new gamepad choice is kept in the Context after returning to the pause
		// screen.
		Assert.Equal("Controller2", Obj("Context").GetComponent<Context>().input2["name"]);
	}

	[Fact]
	public void CharacterSelectSkipsTheOtherRobotLocksAndBacksOut()
	{
		Menu();
		Press("Fire_Kbd1");
		var camera1 = Get<CameraMovement>("Camera1");
		Assert.Equal("Mars", camera1.target.name);
		Step("Horizontal_Kbd1");
		Assert.Equal("Apollo", camera1.target.name);
		Step("Horizontal_Kbd1=-1");
		Assert.Equal("Mars", camera1.target.name);
		Press("Fire_Kbd1");
		// Once player 1 locks, only one arrow pair is shown, and steering no longer changes the
		// camera target.
		Assert.Equal("Select a Character\narrow left\narrow right", Shown);
		Step("Horizontal_Kbd1");
		Assert.Equal("Mars", camera1.target.name);
		// The first Pickup unlocks player 1, and the second backs out to the main menu.
		Press("Pickup_Kbd1");
		Assert.Equal("Select a Character\narrow left\narrow right\narrow left\narrow right", Shown);
		Press("Pickup_Kbd1");
		Assert.Contains("Start Game", Shown);
	}

	[Fact]
	public void BackFromLevelSelectChoosesAgainThenTheArenaLoads()
	{
		Menu();
		Press("Fire_Kbd1");
		Press("Fire_Kbd1");
		Press("Fire_Kbd2");
		Assert.Contains("Select an Arena\n> Olympus", Shown);
		// Pickup backs out of arena select with both players unlocked.
		Press("Pickup_Kbd2");
		Assert.Equal("Select a Character\narrow left\narrow right\narrow left\narrow right", Shown);
		Step("Horizontal_Kbd2");
		Press("Fire_Kbd2");
		Press("Fire_Kbd1");
		Step("Horizontal_Kbd1");
		// One step right from Olympus selects Hades, which loads level 2.
		Assert.Contains("> Hades", Shown);
		Press("Fire_Kbd1");

		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(Obj("Player1").GetComponent<FireMissile>());
		Assert.NotNull(Obj("Player2").GetComponent<Shield>());
		Assert.Equal("Team1", Obj("Player1").tag);
		Assert.Equal("Team1", Obj("Mars base(Clone)").GetComponentInChildren(typeof(Dropoff)).tag);
		Assert.Equal("Team2", Obj("Apollo turret(Clone)").tag);
		Assert.False(Obj("Context").GetComponent<Context>().robots[0].active);
	}
}
