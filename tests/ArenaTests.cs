/*
 * Plays the arena level through the helpers imported from Play and checks game rules by what the
 * scene shows afterwards: terrain colours, driving and the follow camera, missiles and shields,
 * boosts and jetpacks, batteries, bases and turrets, stuns, falling off, winning, the pause menu,
 * hints and fixtures. Every test starts from Arena(), then feeds named inputs over a number of
 * frames and reads positions, parents, active flags and the text in Shown. Two tests pass
 * arguments to Arena that give a player another robot. The checks rest on exact frame counts and
 * coordinates, so changes to speeds or timers in the game code show up here.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ArenaTests
{
	[Fact]
	public void ArenaTakesTheChosenRobotsColoursAndGivesThemBackOnUnload()
	{
		Arena();
		var terrain = Get<Terrain>("Floor").terrainData;
		var map = terrain.GetAlphamaps(0, 0, 8, 8);
		// Team 1 (left half) shows Mars (layer 3), team 2 (right half) Mercury (layer 4).
		Assert.Equal(1, map[0, 0, 3]);
		Assert.Equal(0, map[0, 0, 1]);
		Assert.Equal(1, map[0, 7, 4]);
		Assert.Equal(0, map[0, 7, 2]);
		// The same terrainData object is read again after the reload, so these checks pass only if
		// unloading puts layers 1 and 2 back where the arena had set layers 3 and 4.
		Application.LoadLevel(0);
		Frames(1);
		map = terrain.GetAlphamaps(0, 0, 8, 8);
		Assert.Equal(1, map[0, 0, 1]);
		Assert.Equal(0, map[0, 0, 3]);
		Assert.Equal(1, map[0, 7, 2]);
	}

	[Fact]
	public void RobotDrivesTurnsFallsAndTheCameraFollows()
	{
		Arena();
		var robot = Obj("Player1");
		Assert.Equal(90, robot.transform.eulerAngles.y, 1);
		// Player 1 starts facing 90 degrees, and forward input turns it to 0 while it drives. From
		// its start at z = -15 it must pass z = -10 within 20 frames.
		Frames(20, "Vertical_Kbd1");
		Assert.True(robot.transform.position.z > -10);
		Assert.Equal(0, Mathf.DeltaAngle(robot.transform.eulerAngles.y, 0), 1);
		Assert.Equal(1, robot.transform.position.y, 2);
		Assert.Equal(robot.transform.position.z, Pos("Camera1").z, 2);
		Assert.Equal("Turn", robot.GetComponentInChildren(typeof(WheelSpin)).animation.playing);
		Frames(1);
		Assert.Null(robot.GetComponentInChildren(typeof(WheelSpin)).animation.playing);

		var hint = robot.GetComponentInChildren(typeof(MovementHint)).transform.GetComponentsInChildren(typeof(Animation))[0].animation;
		// While the robot moves, the hint's Fade animation runs backwards (speed -1); after 260
		// idle frames it runs forwards again.
		Assert.Equal(-1, hint["Fade"].speed);
		Frames(260);
		Assert.Equal(1, hint["Fade"].speed);

		// The third value lifts the robot; 60 frames later it must rest at height 1 again, so it
		// fell and landed.
		Put("Player1", -10, -10, 5);
		Frames(60);
		Assert.Equal(1, robot.transform.position.y, 2);
	}

	[Fact]
	public void MissileStunsTheRobotItHitsWhichDropsItsBattery()
	{
		Arena();
		// Driving player 2 left for 12 frames brings it onto a battery, which it then carries.
		Frames(12, "Horizontal_Kbd2=-1");
		var battery = Obj("Player2").GetComponent<Carrier>().carriedObject;
		Assert.NotNull(battery);
		Frames(1, "Fire_Kbd1");
		Assert.NotNull(Obj("missile(Clone)"));
		Frames(30);
		Assert.Null(Obj("missile(Clone)"));
		Assert.NotNull(Obj("explosion(Clone)"));
		Assert.True(Stunned("Player2"));
		// A stunned carrier drops its battery, leaving it with no parent.
		Assert.Null(battery.transform.parent);
		Assert.False(Stunned("Player1"));
		// Mars has nothing to charge, so its charge effect stays off.
		Assert.False(Obj("Player1").GetComponentInChildren(typeof(ParticleEmitter)).GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void ShieldSendsTheMissileBack()
	{
		Arena(right2: 1);
		Frames(250);
		// Player 2 raises the shield one frame before player 1 fires, so the missile comes back
		// and stuns its shooter.
		Frames(1, "Fire_Kbd2");
		Assert.True(Obj("shield").active);
		Frames(1, "Fire_Kbd1");
		Frames(60);
		Assert.False(Stunned("Player2"));
		Assert.True(Stunned("Player1"));
	}

	[Fact]
	public void SpeedBoostRamStunsTheRobotItHits()
	{
		Arena();
		Frames(150);
		// Player 2 is put 2 units from player 1 at (-10, -15), so 10 frames of boosting left are
		// enough to ram it.
		Put("Player2", -8, -15);
		Frames(1);
		Frames(10, "Fire_Kbd2", "Horizontal_Kbd2=-1");
		Assert.True(Stunned("Player1"));
		Assert.True(Obj("Player2").GetComponentInChildren(typeof(ParticleEmitter)).GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void JetpackLiftsTheRobot()
	{
		Arena(right1: 2);
		Assert.NotNull(Obj("Player1").GetComponent<Jetpack>());
		Frames(100, "Fire_Kbd1");
		Assert.True(Pos("Player1").y > 2);
	}

	[Fact]
	public void BatteryScoresAtItsOwnBaseOnlyAndChargesIt()
	{
		Arena();
		// A base's lit and unlit parts and its charge effect.
		(bool, bool, bool) Charge(GameObject b) => (b.GetComponent<TurnOn>().@object.active, b.GetComponent<TurnOff>().@object.active,
			((ParticleEmitter)b.GetComponentInChildren(typeof(ParticleEmitter))).emit);
		var home = Obj("Mars base(Clone)");
		Assert.Equal((false, true, false), Charge(home));
		var battery = GrabBattery();
		Assert.Equal(Obj("Player1").transform, battery.transform.parent);
		// At x = 13.8, the other team's base, pressing pickup keeps the battery and both scores
		// stay '-'. At x = -13.8, Mars's own base, the drop scores 'I'.
		Put("Player1", 13.8f, 0);
		Frames(2);
		Press("Pickup_Kbd1");
		Assert.Equal(Obj("Player1").transform, battery.transform.parent);
		Assert.Equal("-\n-", Shown.Split("\nhint")[0]);
		Put("Player1", -13.8f, 0);
		Frames(2);
		Press("Pickup_Kbd1");
		Assert.Equal("dropoff", battery.transform.parent.name);
		Assert.StartsWith("I\n-", Shown);
		Assert.Equal((true, false, true), Charge(home));
		Assert.Equal((false, true, false), Charge(Obj("Mercury base(Clone)")));
	}

	[Fact]
	public void CarrierHoldsOneBatteryAndABaseKeepsWhatItGets()
	{
		Arena();
		var first = GrabBattery();
		var second = ((Pickup[])Object.FindObjectsOfType(typeof(Pickup))).First(b => !b.transform.parent).gameObject;
		// The second battery lies at (4.2, -15); driving over it while already carrying one must
		// not pick it up.
		Put("Player1", 4.2f, -15);
		Frames(2);
		Assert.Null(second.transform.parent);
		Put("Player1", -13.8f, 0);
		Frames(2);
		Press("Pickup_Kbd1");
		// The second press at the base must not take the delivered battery back.
		Press("Pickup_Kbd1");
		Assert.Equal("dropoff", first.transform.parent.name);
		Assert.Null(Obj("Player1").GetComponent<Carrier>().carriedObject);
		Put("Player1", 4.2f, -15);
		Frames(2);
		Assert.Equal(Obj("Player1").transform, second.transform.parent);
	}

	[Fact]
	public void ChargedTurretTracksLeadsAndFires()
	{
		Arena();
		var battery = GrabBattery();
		var turret = Obj("Mars turret(Clone)");
		Put("Player2", 0, 0);
		// Player 1 waits 2.2 units from the turret at (-10, 8) with the battery, and no missile
		// appears before the drop.
		Put("Player1", -10, 5.8f);
		Frames(40);
		Assert.Null(Obj("missile(Clone)"));
		Press("Pickup_Kbd1");
		Assert.True(turret.GetComponent<MissileTurret>().isOn);
		// Player 2 drives forward until the turret fires, for at most 60 frames.
		for (var i = 0; i < 60 && !Obj("missile(Clone)"); i++) Frames(1, "Vertical_Kbd2");
		Assert.NotNull(Obj("missile(Clone)"));
		// Aimed ahead of the robot driving away from it.
		var direct = Mathf.Atan2(Pos("Player2").x + 10, Pos("Player2").z - 8) * Mathf.Rad2Deg;
		// direct is the bearing from the turret to player 2. A turret yaw more than 10 degrees
		// past it means the shot was led.
		Assert.True(Mathf.DeltaAngle(direct, turret.transform.eulerAngles.y) < -10);

		Frames(60);
		Press("Pickup_Kbd1");
		Assert.Equal(Obj("Player1").transform, battery.transform.parent);
		Assert.False(turret.GetComponent<MissileTurret>().isOn);
	}

	[Fact]
	public void LaserTurretChargesFiresAndStunsTheCarrier()
	{
		Arena();
		var battery = GrabBattery();
		// Carrying a battery at (0, 6) brings the laser turret's charge within 60 frames and its
		// shot within 130.
		Put("Player1", 0, 6);
		Frames(60);
		Assert.NotNull(Obj("charge(Clone)"));
		Assert.Null(Obj("laser(Clone)"));
		Frames(70);
		Assert.NotNull(Obj("laser(Clone)"));
		Assert.True(Stunned("Player1"));
		Assert.Null(battery.transform.parent);

		// A missile that stuns the turret mid-charge puts its charge out.
		Frames(60);
		Assert.NotNull(Obj("charge(Clone)"));
		Frames(10, "Vertical_Kbd1");
		Frames(1, "Fire_Kbd1");
		Frames(20);
		Assert.Null(Obj("charge(Clone)"));
	}

	[Fact]
	public void StunnedRobotCannotMoveForASecond()
	{
		Arena();
		Obj("Player1").SendMessage("Stun");
		Assert.Equal("Blink", Obj("Player1").GetComponent<Stun>().stunMesh.animation.playing);
		var start = Pos("Player1");
		Frames(25, "Vertical_Kbd1");
		// A second stun during the first does not make it longer.
		Obj("Player1").SendMessage("Stun");
		Frames(20, "Vertical_Kbd1");
		// The robot is still 45 frames after the first stun and moves 10 frames later, so the
		// second stun, at frame 25, did not restart the timer.
		Assert.Equal(start.z, Pos("Player1").z, 2);
		Frames(10, "Vertical_Kbd1");
		Assert.True(Pos("Player1").z > start.z + 1);
	}

	[Fact]
	public void RobotFallingOffSplashesAndRespawnsAndBatteriesReturn()
	{
		Arena();
		Put("Player1", 18, 5);
		// Player 1 drives right from x = 18 off the edge. The battery is put out at x = 30 so that
		// it falls too.
		Put("Battery", 30, 0, 5);
		Frames(20, "Horizontal_Kbd1");
		Frames(40);
		Assert.True(Pos("Player1").y < -20);
		Assert.NotNull(Obj("splash(Clone)"));
		Assert.True(Stunned("Player1"));
		Frames(60);
		// Player 1 reappears at (10, 1, -15), and 60 frames later the battery is back at (-5,
		// 0.25, -15).
		Assert.Equal(new Vector3(10, 1, -15), Pos("Player1"));
		Frames(60);
		Assert.Equal(new Vector3(-5, 0.25f, -15), Pos("Battery"));
	}

	[Fact]
	public void FiveBatteriesWinAndTheArenaRestarts()
	{
		Arena();
		GrabBattery();
		for (var i = 1; i <= 5; i++)
		{
			if (i > 1)
			{
				// Over the next battery still on the floor.
				var next = ((Pickup[])Object.FindObjectsOfType(typeof(Pickup))).First(b => !b.transform.parent).transform.position;
				Put("Player1", next.x, next.z);
				// The two frames after each Put let the game react to the new position before the
				// next press.
				Frames(2);
			}
			Put("Player1", -13.8f, 0);
			Frames(2);
			Press("Pickup_Kbd1");
			Assert.StartsWith(new[] { "I", "II", "III", "IV", "V" }[i - 1] + "\n-", Shown);
		}
		Assert.Contains("Player 1 Wins!", Shown);
		// 400 frames after the win, level 1 has been loaded again, with scores reset and player 1
		// at its start.
		Frames(400);
		Assert.Equal(1, Application.loadedLevel);
		Assert.StartsWith("-\n-", Shown);
		Assert.Equal(new Vector3(-10, 1, -15), Pos("Player1"));
	}

	[Fact]
	public void PauseMenuResumesRestartsAndEndsTheGame()
	{
		Arena();
		Frames(10, "Horizontal_Kbd1");
		Press("Pause");
		Assert.Contains("Game Paused\n> Resume\nRestart\nControls\nEnd Game", Shown);
		var x = Pos("Player1").x;
		Frames(10, "Horizontal_Kbd1");
		// While paused the robot does not move, and Fire picks the highlighted Resume.
		Assert.Equal(x, Pos("Player1").x);
		Press("Fire_Kbd1");
		Assert.StartsWith("-\n-", Shown);
		Frames(10, "Horizontal_Kbd1");
		Assert.True(Pos("Player1").x > x);

		Press("Pause");
		// One step down highlights Restart, which puts player 1 back at its start.
		Step("Vertical_Kbd1=-1");
		Press("Fire_Kbd1");
		Frames(1);
		Assert.Equal(new Vector3(-10, 1, -15), Pos("Player1"));

		Press("Pause");
		// Three steps down from Resume reach End Game, which loads level 0 and its start menu.
		for (var i = 0; i < 3; i++) Step("Vertical_Kbd1=-1");
		Assert.Contains("> End Game", Shown);
		Press("Fire_Kbd1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("> Start Game", Shown);
	}

	[Fact]
	public void HintsShowTheWayForTheCarrier()
	{
		Arena();
		// A hint arrow shown right under the named object.
		bool Lit(GameObject go) => go.GetComponentsInChildren(typeof(Renderer))
			.Any(r => r.name == "hint arrow(Clone)" && r.transform.parent == go.transform && ((Renderer)r).enabled);
		var home = Obj("Mars base(Clone)");
		var button = home.GetComponentInChildren(typeof(ButtonHint)).gameObject;
		Assert.False(Lit(home));
		// Before any battery is carried, Shown holds two lines reading hint.
		Assert.Equal(2, Shown.Split('\n').Count(l => l == "hint"));
		GrabBattery();
		Assert.True(Lit(home));
		Assert.True(Lit(Obj("Mars turret(Clone)")));
		Assert.False(Lit(Obj("Mercury base(Clone)")));
		Assert.False(Lit(button));
		Put("Player1", -13.8f, 0);
		Frames(2);
		Assert.True(Lit(button));
		Press("Pickup_Kbd1");
		Assert.False(Lit(home));

		// Side by side, each robot is on the other's screen.
		Put("Player1", 9, -15);
		Frames(2);
		Assert.DoesNotContain("hint", Shown);
	}

	[Fact]
	public void FixturesVanishAndBumpersDeflect()
	{
		Arena();
		var platform = Obj("Vanish").transform.GetComponentsInChildren(typeof(Collider));
		// The Vanish fixture starts with no colliders and has exactly one after 100 frames.
		Assert.Empty(platform);
		Frames(100);
		Assert.Single(Obj("Vanish").transform.GetComponentsInChildren(typeof(Collider)));

		Put("Player1", 0, -10);
		Obj("Player1").transform.rotation = Quaternion.identity;
		// Facing +z from (0, -10), player 1 fires a missile that a bumper sends back, stunning
		// player 1 within 30 frames.
		Frames(1, "Fire_Kbd1");
		Frames(30);
		Assert.True(Stunned("Player1"));
	}
}
