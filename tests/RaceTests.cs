/*
 * Plays races on the Level scenes through the test Host and checks player and AI car control,
 * checkpoint and lap counting, HUD texts, rockets, pickups, respawns and a few scene helpers. Race
 * loads a level with its SelectedTrack and extra preferences and then runs past the frozen start.
 * Pass turns checkpoint numbers into trigger-enter commands for one collider. Car fetches a player
 * car's CarControl by its clone name. Many assertions read static fields such as
 * CarControl.currentLap and Inventory.inventoryArray rather than components.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>A race on the track, past the frozen start.</summary>
	static Host Race(int track = 1, params object[] prefs)
	{
		// SelectedTrack is written first, so a SelectedTrack pair in prefs would overwrite it.
		var host = Play.Scene("Level" + track, new object[] { "SelectedTrack", track }.Concat(prefs).ToArray());
		// 60 frames clear the start freeze, which lasts past 45 frames and ends by 55.
		host.Frames(60);
		return host;
	}

	static void Pass(Host host, string who, params int[] checkpoints)
	{
		// Each number becomes a command such as "enter Checkpoint2 PlayerColl", sent in the given
		// order.
		foreach (int c in checkpoints) host.Run("enter Checkpoint" + c + " " + who);
	}

	/// <summary>
	/// n is the car number in the clone name, e.g. Car(2) finds "Car2(Clone)".
	/// </summary>
	static CarControl Car(int n = 1) { return Play.Get<CarControl>("Car" + n + "(Clone)"); }

	[Fact]
	public void RaceStartSpawnsTheChosenCarFrozenForASecondThenPausesOnTheSettingsButton()
	{
		var host = Play.Scene("Level2", "Car", 2);
		Assert.False(GameObject.Find("Car2(Clone)") is null);
		// The time scale stays near zero through 45 frames and is 1 by 55, about one second at 50
		// frames per second.
		Assert.True(Time.timeScale < 0.001f);
		host.Frames(45);
		Assert.True(Time.timeScale < 0.001f);
		host.Frames(10);
		Assert.Equal(1, Time.timeScale);
		host.Tap("GUIsettings");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Get<InGamePause>("GameManager").enabled);
	}

	[Fact]
	public void PauseMenuTogglesControlsSavesAndResumes()
	{
		var host = Race(1, "Car", 1);
		// P and Escape both open the pause menu; one frame is run before each check so the GUI
		// calls get drawn and recorded.
		host.Run("key P");
		host.Frames(1);
		Assert.Contains(GUI.Drawn, c => c.text == "TOUCH");
		// CONTROLS switches from touch to tilt, saving Tilt = 1 and a Sensitivity of 10 that also
		// reaches the static CarControl.sensitivity.
		host.Tap("CONTROLS");
		host.Frames(1);
		Assert.Contains(GUI.Drawn, c => c.text == "TILT");
		Assert.Equal(1, PlayerPrefs.GetInt("Tilt"));
		Assert.Equal(10, PlayerPrefs.GetInt("Sensitivity"));
		Assert.Equal(10, CarControl.sensitivity);
		host.Tap("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Get<InGamePause>("GameManager").enabled);
		Assert.False(Play.Get<GUITexture>("left").enabled);
	}

	[Fact]
	public void PauseMenuExitSavesTheCoinsAndRestartReloadsTheTrack()
	{
		var host = Race(2, "Coins", 700);
		host.Run("key Escape");
		host.Frames(1);
		host.Tap("Restart");
		Assert.Equal("Level2", Play.Level);
		// The reloaded level starts frozen again, so 60 more frames pass before pausing.
		host.Frames(60);
		host.Run("key Escape");
		host.Frames(1);
		host.Tap("Exit");
		Assert.Equal("Lobby", Play.Level);
		Assert.Equal(700, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void NitroLevelBoughtInTheShopSetsTheBoostLength()
	{
		var host = Play.Scene("CarUpgrade", "Car", 1, "Coins", 10000);
		// The purchases go through the shop and track select into Level1, so the race reads the
		// saved values.
		host.Tap("buyNitroLvlButton");
		host.Tap("buyNitroLvlButton");
		host.Tap("buyNitroButton");
		host.Tap("nextButton");
		host.Tap("selectButton");
		Assert.Equal("Level1", Play.Level);
		host.Frames(60);
		var car = Car();
		// Nitro level 2 gives 2.5 seconds, against 1.5 at level 0 below; "1/2" is one nitro of two
		// slots.
		Assert.Equal(2.5f, car.nitroTime);
		Assert.Equal("1/2", Play.Text("guiNitro"));
		host.Tap("nitroButton");
		Assert.True(car.nitro);
		Assert.Equal(0, Inventory.inventoryArray[0]);
		// The boost still runs after 120 frames (2.4 s) and has ended by 130 (2.6 s), and
		// nitroTime is back at 2.5 for the next use.
		host.Frames(120);
		Assert.True(car.nitro);
		host.Frames(10);
		Assert.False(car.nitro);
		Assert.Equal(2.5f, car.nitroTime);
	}

	[Fact]
	public void NitroNeedsOneInTheInventory()
	{
		var host = Race(1, "Car", 1);
		// With no nitro in stock X does nothing; setting the static count to 1 lets the next X
		// start the boost.
		host.Run("key X");
		Assert.False(Car().nitro);
		Inventory.inventoryArray[0] = 1;
		host.Run("key X");
		Assert.True(Car().nitro);
		Assert.Equal(0, Inventory.inventoryArray[0]);
		Assert.Equal(1.5f, Car().nitroTime);
		host.Frames(5);
		Assert.Equal((Car().defaultTopSpeed + Car().topSpeedLvl * 2) * 1.2f, Car().topSpeed);
	}

	[Fact]
	public void WrongWayShowsOnlyAfterMovingAwayFromTheNextCheckpointForAboutFourSecondsInEachLap()
	{
		var host = Race(1, "Car", 1);
		var sign = Play.Get<GUITexture>("wrongWay");
		// Driving forward, standing still and 180 frames (3.6 s) of backing away leave the sign
		// off; 40 more frames, 4.4 s in all, turn it on.
		host.Drive("Car1(Clone)", new Vector3(0, 0, 0.04f), 220);
		Assert.False(sign.enabled);
		host.Frames(220);
		Assert.False(sign.enabled);
		host.Drive("Car1(Clone)", new Vector3(0, 0, -0.04f), 180);
		Assert.False(sign.enabled);
		host.Drive("Car1(Clone)", new Vector3(0, 0, -0.04f), 40);
		Assert.True(sign.enabled);
		// After checkpoint 0 starts a new lap, the same frame counts hold with steps ten times
		// larger.
		Pass(host, "PlayerColl", 0);
		host.Drive("Car1(Clone)", new Vector3(0, 0, 0.4f), 250);
		Assert.False(sign.enabled);
		host.Drive("Car1(Clone)", new Vector3(0, 0, -0.4f), 180);
		Assert.False(sign.enabled);
		host.Drive("Car1(Clone)", new Vector3(0, 0, -0.4f), 40);
		Assert.True(sign.enabled);
	}

	[Fact]
	public void DrivingButtonsSteerBrakeReadTheSpeedAndResetToTheNearestRespawn()
	{
		var host = Race(1, "Car", 2, "Car2torL", 3);
		var car = Car(2);
		// At 500 rpm the speed text reads 72 and the gear factor is 0.55, so with torque level 3
		// the rear wheel gets 0.55 × (50 + 3) = 29.15.
		host.Run("rpm Car2(Clone) 500");
		Assert.Equal("72", Play.Text("guiSpeed"));
		Assert.Equal(0.55f * (50 + 3), car.wheelRR.motorTorque, 3);
		host.Hold("reverse");
		host.Frames(2);
		Assert.Equal(-1, car.axisV);
		Assert.Equal(150, car.wheelRL.brakeTorque);
		host.Release("reverse");
		Assert.Equal(1, car.axisV);
		host.Hold("right");
		host.Frames(5);
		Assert.True(car.turn > 0 && car.wheelFL.steerAngle > 0);
		host.Release("right");
		int camera = CarControl.cameraPos;
		// Two quick taps on next advance the camera once; after 50 frames another tap advances it
		// again, wrapping over three positions.
		host.Tap("next");
		host.Tap("next");
		Assert.Equal((camera + 1) % 3, CarControl.cameraPos);
		host.Frames(50);
		host.Tap("next");
		Assert.Equal((camera + 2) % 3, CarControl.cameraPos);
		// From (90, 0, 140) reset moves the car to the nearest respawn, at (100, 0, 150).
		host.Run("move Car2(Clone) 90 0 140");
		host.Tap("reset");
		Assert.Equal(new Vector3(100, 0, 150), car.transform.position);
	}

	[Fact]
	public void SecondControllerTakesTheKeysAndTheHorizontalAxis()
	{
		var host = new Host();
		// Choosing controller 2 before loading makes the race use CarControl1, whose nitro text
		// shows a bare count.
		host.Run("controller 2");
		PlayerPrefs.SetInt("Nitro", 1);
		host.Load("Level1");
		host.Frames(60);
		var car = Play.Get<CarControl1>("Car1(Clone)");
		Assert.Equal("1", Play.Text("guiNitro"));
		host.Run("key X");
		Assert.True(car.nitro);
		host.Frames(1);
		Assert.Equal("0", Play.Text("guiNitro"));
		// Frame runs one frame with the given key held: Z sets the static fire flag and the arrows
		// steer each way.
		host.Frame(null, KeyCode.Z);
		Assert.True(CarControl1.fireButtonPress);
		host.Frame(null, KeyCode.RightArrow);
		Assert.True(car.wheelFR.steerAngle > 0);
		host.Frame(null, KeyCode.LeftArrow);
		Assert.True(car.wheelFR.steerAngle < 0);
	}

	[Fact]
	public void CheckpointsCountOnlyTheNextOneAndALapOnLeavingTheFirst()
	{
		var host = Race();
		// Checkpoints 1 and 2 are ignored before 0, since only the next expected one counts.
		Pass(host, "PlayerColl", 1, 2);
		Assert.Equal(0, CarControl.currentCheckpoint);
		// Passing 0 counts lap 1 and makes checkpoint 1 next; the next one is drawn with alpha
		// 0.8, the passed one with 0.2.
		Pass(host, "PlayerColl", 0);
		Assert.Equal(1, CarControl.currentLap);
		Assert.Equal(1, CarControl.currentCheckpoint);
		Assert.Equal(0.8f, Play.Get<Renderer>("Checkpoint1").material.color.a);
		Assert.Equal(0.2f, Play.Get<Renderer>("Checkpoint0").material.color.a);
		Pass(host, "PlayerColl", 1, 2, 3);
		Assert.Equal(0, CarControl.currentCheckpoint);
		// Each AI car keeps its own static counters: Enemy1 reaches checkpoint 2, Enemy2 lap 1,
		// Enemy3 ignores an out-of-order 2, and the player's lap stays 1.
		Pass(host, "Enemy1", 0, 1);
		Pass(host, "Enemy2", 0);
		Pass(host, "Enemy3", 2);
		Assert.Equal(2, AIScript1.currentCheckpoint);
		Assert.Equal(1, AIScript2.currentLap);
		Assert.Equal(0, AIScript3.currentCheckpoint);
		Assert.Equal(1, CarControl.currentLap);
	}

	[Fact]
	public void HudOrdersThePositionsAndEndsTheRaceAfterTwoLaps()
	{
		var host = Race(2, "Car", 1, "Coins", 300, "Rocket", 1);
		Assert.Equal("Position: 1 Lap: 0/2", Play.Text("lapCheckpoint"));
		// Each AI car passing 0 and 1 while the player stands still ranks above the player one
		// frame later.
		Pass(host, "Enemy1", 0, 1);
		host.Frames(1);
		Assert.Equal("Position: 2 Lap: 0/2", Play.Text("lapCheckpoint"));
		Pass(host, "Enemy2", 0, 1);
		host.Frames(1);
		Assert.Equal("Position: 3 Lap: 0/2", Play.Text("lapCheckpoint"));
		// Eight checkpoints finish two laps but the race goes on; the next pass of 0 ends it and
		// saves position, rockets and coins.
		Pass(host, "PlayerColl", 0, 1, 2, 3, 0, 1, 2, 3);
		Assert.Equal("Coins: \n300", Play.Text("inventoryText"));
		Pass(host, "PlayerColl", 0);
		Assert.Equal("TrackEnd", Play.Level);
		Assert.Equal(1, PlayerPrefs.GetInt("Position"));
		Assert.Equal(1, PlayerPrefs.GetInt("Rocket"));
		Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void OlderHudListsNitrosRocketsAndPickupsAndSavesTheBalance()
	{
		// Level3 lists nitros, rockets and coins in one text; "1/3" is one rocket of car 2's three
		// slots.
		var host = Race(3, "Car", 2, "Nitro", 2, "Rocket", 1, "Coins", 40);
		Assert.Equal("Position: 1 Lap: 0/2", Play.Text("lapCheckpoint"));
		Assert.Equal("Nitro: 2\nRockets: 1\nCoins: 40", Play.Text("inventoryText"));
		Assert.Equal("1/3", Play.Text("guiRocket"));
		// A coin pickup adds 50: 40 becomes 90.
		host.Run("enter Coin(Clone) PlayerColl");
		Assert.Equal("Nitro: 2\nRockets: 1\nCoins: 90", Play.Text("inventoryText"));
		Pass(host, "PlayerColl", 0, 1, 2, 3, 0, 1, 2, 3, 0);
		Assert.Equal("TrackEnd", Play.Level);
		Assert.Equal(2, PlayerPrefs.GetInt("Nitro"));
		Assert.Equal(90, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void AiCarsSteerForTheirWaypointsAndBandTheirPower()
	{
		var host = Race();
		var ai = Play.Get<AIScript1>("Enemy1");
		Assert.True(ai.inputSteer > 0);
		Assert.Equal(65, ai.maxTorque);
		host.Run("rpm Enemy1 500");
		// At 500 rpm the gear factor is 0.55, giving 65 × 0.55 = 35.75 on the rear wheel.
		Assert.Equal(0.55f, ai.currentGear);
		Assert.Equal(65 * 0.55f, ai.wheelRL.motorTorque, 3);
		Pass(host, "Enemy1", 0, 1);
		// After two checkpoints and a move far ahead, torque and top speed drop to their minimum
		// values.
		host.Run("move Enemy1 0 0 300");
		Assert.Equal(ai.minTorque, ai.maxTorque);
		Assert.Equal(ai.minTopSpeed, ai.topSpeed);
		host.Run("enter Enemy1 NitroZone");
		Assert.True(ai.nitro);
		Assert.True(ai.GetComponent<Rigidbody>().velocity.magnitude > 0);
	}

	[Fact]
	public void AiBrakesInBrakeZonesAndTheThirdFillsItsInventoryEachLap()
	{
		var host = Race();
		var ai2 = Play.Get<AIScript2>("Enemy2");
		host.Run("rpm Enemy2 1100");
		// At 1100 rpm a BrakeZone puts 70 brake torque on Enemy2's rear wheel after one frame;
		// leaving it removes the brake.
		host.Run("enter Enemy2 BrakeZone");
		host.Frames(1);
		Assert.Equal(70, ai2.wheelRR.brakeTorque);
		host.Run("leave Enemy2 BrakeZone");
		Assert.Equal(0, ai2.wheelRR.brakeTorque);
		var ai3 = Play.Get<AIScript3>("Enemy3");
		host.Run("enter Enemy3 BrakeZone");
		host.Frames(1);
		Assert.Equal(ai3.minTopSpeed, ai3.topSpeed);
		// The first pass of 0 fills Enemy3's inventory with 2, 2, 1, 0, and the next pass of 0
		// doubles its length to 8.
		Pass(host, "Enemy3", 0);
		host.Frames(1);
		Assert.Equal(new[] { 2, 2, 1, 0 }, AIScript3.ai3InventoryArray);
		Pass(host, "Enemy3", 1, 2, 3, 0);
		host.Frames(1);
		Assert.Equal(8, AIScript3.ai3InventoryArray.Length);
	}

	[Fact]
	public void AiCarsRespawnWhenStuckOrInWater()
	{
		var host = Race();
		host.Run("move Enemy1 95 0 140");
		// Left at (95, 0, 140), Enemy1 is still there after 150 frames (3 s) and back at the
		// respawn (100, 0, 150) by 210 frames (4.2 s).
		host.Frames(150);
		Assert.Equal(new Vector3(95, 0, 140), Host.Find("Enemy1").transform.position);
		host.Frames(60);
		Assert.Equal(new Vector3(100, 0, 150), Host.Find("Enemy1").transform.position);
		host.Run("move Enemy2 5 0 140");
		// Water respawns at once, here to (0, 0, 150).
		host.Run("enter Enemy2 Water");
		Assert.Equal(new Vector3(0, 0, 150), Host.Find("Enemy2").transform.position);
	}

	[Fact]
	public void PlayerRespawnsOnROrInWater()
	{
		var host = Race();
		host.Run("move Car1(Clone) 98 0 -15");
		host.Run("key R");
		Assert.Equal(new Vector3(100, 0, -20), Host.Find("Car1(Clone)").transform.position);
		host.Run("move Car1(Clone) 5 0 140");
		host.Run("enter Car1(Clone) Water");
		Assert.Equal(new Vector3(0, 0, 150), Host.Find("Car1(Clone)").transform.position);
	}

	[Fact]
	public void AimLocksTheNearestEnemyInsideTheTrigger()
	{
		var host = Race();
		Assert.Equal("NO TARGET", Play.Text("GUIaimLock"));
		// Both enemies are inside the trigger; after each move the lock follows whichever is
		// nearest.
		host.Run("enter Aim Enemy2");
		host.Run("enter Aim Enemy1");
		host.Run("move Enemy2 0 0 -7");
		Assert.Equal(2, CarAim.target);
		Assert.Equal("TARGET\nACQUIRED", Play.Text("GUIaimLock"));
		host.Run("move Enemy1 0 0 -8");
		Assert.Equal(1, CarAim.target);
		host.Run("leave Aim Enemy1");
		host.Run("leave Aim Enemy2");
		host.Frames(1);
		Assert.Equal("NO TARGET", Play.Text("GUIaimLock"));
	}

	[Fact]
	public void FireUsesOneRocketAtMostOnceASecondAndTheRocketHomesAndPushes()
	{
		var host = Race(1, "Rocket", 2, "Car", 1);
		host.Run("move Enemy1 20 0 10");
		host.Run("enter Aim Enemy1");
		// Two taps within one second fire one rocket, leaving 1 of 2.
		host.Tap("fireButton");
		host.Tap("fireButton");
		Assert.Equal(1, Inventory.inventoryArray[1]);
		var rocket = Host.Find("Rocket(Clone)");
		host.Frames(10);
		Assert.True(rocket.transform.position.x > 1);
		// A hit on the player's own car leaves the rocket alive; a hit on Enemy1 destroys it,
		// plays boom once, pushes Enemy1 upward and leaves an explosion that is gone 110 frames
		// (2.2 s) later.
		host.Run("hit Rocket(Clone) Car1(Clone)");
		Assert.False(rocket == null);
		Host.Find("Enemy1").transform.position = rocket.transform.position;
		host.Run("hit Rocket(Clone) Enemy1");
		Assert.True(rocket == null);
		Assert.Equal("boom", Host.Find("One shot audio").audio.played.Single().name);
		Assert.True(Host.Find("Enemy1").rigidbody.velocity.y > 0);
		Assert.False(GameObject.Find("Explosion(Clone)") is null);
		host.Frames(110);
		Assert.True(GameObject.Find("Explosion(Clone)") is null);
		// By then the second has passed, so the last rocket fires.
		host.Tap("fireButton");
		Assert.Equal(0, Inventory.inventoryArray[1]);
	}

	[Fact]
	public void AiFiresWhenThePlayerIsAheadAndItsRocketHomesAndPushes()
	{
		var host = Race();
		// Moving the player ahead makes the AI fire at once, and 20 frames later there is still
		// one enemy rocket.
		host.Run("move Car1(Clone) -6 0 40");
		Assert.False(GameObject.Find("EnemyRocket(Clone)") is null);
		host.Frames(20);
		Assert.Single(Engine.Live(), g => g.name == "EnemyRocket(Clone)");
		var rocket = Host.Find("EnemyRocket(Clone)");
		// After the player moves to x 10 the rocket turns toward +x over 5 frames without yet
		// pointing straight at the car.
		host.Run("move Car1(Clone) 10 0 40");
		host.Frames(5);
		Assert.True(rocket.transform.forward.x > 0);
		Assert.True(Vector3.Dot(rocket.transform.forward, (Host.Find("Car1(Clone)").transform.position - rocket.transform.position).normalized) < 0.99f);
		Host.Find("Car1(Clone)").transform.position = rocket.transform.position;
		host.Run("hit EnemyRocket(Clone) Car1(Clone)");
		Assert.True(rocket == null);
		Assert.Equal("boom", Host.Find("One shot audio").audio.played.Single().name);
		Assert.True(Host.Find("Car1(Clone)").rigidbody.velocity.y > 0);
	}

	[Fact]
	public void PickupsFillTheInventoryAndRespawnFiveSecondsAfterTheyAreGone()
	{
		var host = Race(1, "Coins", 10);
		// inventoryArray holds nitro, rocket and coins in that order; the coin adds 50 to 10.
		host.Run("enter Coin(Clone) PlayerColl");
		host.Run("enter NitroPickup(Clone) PlayerColl");
		host.Run("enter RocketPickup(Clone) PlayerColl");
		Assert.Equal(new[] { 1, 1, 60 }, Inventory.inventoryArray);
		Assert.True(GameObject.Find("Coin(Clone)") is null);
		// Taken pickups are gone at 240 frames (4.8 s) and back by 260 (5.2 s).
		host.Frames(240);
		Assert.True(GameObject.Find("Coin(Clone)") is null);
		host.Frames(20);
		Assert.False(GameObject.Find("Coin(Clone)") is null);
		Assert.False(GameObject.Find("NitroPickup(Clone)") is null);
		// An AI car taking a coin removes it without changing the player's coins.
		host.Run("enter Coin(Clone) Enemy1");
		Assert.True(GameObject.Find("Coin(Clone)") is null);
		Assert.Equal(60, Inventory.inventoryArray[2]);
	}

	[Fact]
	public void CarHelpersWakeTheirBodiesAndPointTheWay()
	{
		var host = Race();
		var barrel = Host.Find("Barrel").rigidbody;
		Assert.True(barrel.isKinematic);
		Assert.True(Host.Find("Crate").rigidbody.sleeping);
		host.Run("enter Barrel PlayerColl");
		Assert.False(barrel.isKinematic);
		// From (0, 0, 98) WP10 aims at WP11, while WP30, the start waypoint, aims at itself from
		// the origin.
		Assert.Equal(Host.Find("WP11").transform.position, Play.Get<WayPoint>("WP10").CalculateTargetPosition(new Vector3(0, 0, 98)));
		Assert.Equal(Host.Find("WP30").transform.position, Play.Get<WayPoint>("WP30").CalculateTargetPosition(Vector3.zero));
		Assert.Equal(Play.Get<WayPoint>("WP30"), WayPoint.start);
		// A sphere collider activated just below the moved car must push it upward within one
		// frame, with no error in the log.
		host.Run("move Car1(Clone) 0 -0.5 -10");
		var ground = new GameObject("Ground");
		ground.AddComponent<SphereCollider>().radius = 1;
		ground.transform.position = new Vector3(-0.8f, -2f, -8.8f);
		Engine.Activate(ground);
		host.Frames(1);
		Assert.True(Host.Find("Car1(Clone)").rigidbody.velocity.y > 0);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("error"));
	}
}
