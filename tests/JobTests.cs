/*
 * Each test starts a scene through Host, drives it with the commands a user types, and checks
 * drawn texts or fields of live components through Play's helpers. Timings count frames at 30 a
 * second: wait S runs round(S * 30) frames, a tap or a click that finds its button runs two, and
 * the Host constructor runs one. Engine's lists, Time.timeScale and PlayerPrefs are static state
 * shared by all tests, so the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test for each job in JOBS.md, played as a user would.</summary>
public class JobTests
{
	[Fact]
	public void MenuStartLoadsTheGame()
	{
		var host = new Host(0);
		Assert.Equal(new[] { "Camera", "Start", "Quit" }, Engine.Live().Select(o => o.name));
		host.Do("tap 424 360");
		Assert.Contains("Oil: 300", Drawn());
	}

	[Fact]
	public void MenuQuitEndsTheProgram()
	{
		Assert.False(new Host(0).Run("tap 856 360"));
	}

	[Fact]
	public void TappingTheStartButtonLogsTheClick()
	{
		var host = new Host(0);
		// Console.Out is restored before the assertion, so a failing check still sends later
		// output to the real console.
		var output = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		host.Do("tap 424 360");
		Console.SetOut(output);
		Assert.Contains("Button is clicked!", log.ToString());
	}

	[Fact]
	public void HudShowsTheStateAndOilRisesEachSecond()
	{
		PlayerPrefs.SetInt("HighScore", 40);
		var host = Game();
		Assert.Equal(new[] { "Planet sustainability: 100", "Score: 0", "High score: 40", "Oil: 300", "Number of lasers: 0/3" }, Drawn().Take(5));
		// Counting the constructor's frame, 76 frames are about 2.53 seconds, two whole ticks of
		// one oil a second: 300 becomes 302.
		host.Do("wait 2.5");
		Assert.Contains("Oil: 302", Drawn());
	}

	[Fact]
	public void BuyMenuOpensAtTheTapClosesAndBuys()
	{
		var host = Game(TopSpot);
		// The box is at the tap in GUI coordinates, whose y counts from the top: 720 - 495 = 225.
		Assert.Contains(Engine.drawn, d => d.kind == "Box" && d.rect.x == 640 && d.rect.y == 225);
		Assert.Equal(new[] { "X", "OilRig(200)", "Gun(100)", "Laser(2000)" }, Drawn().Skip(7));
		host.Do("click X");
		Assert.DoesNotContain("Gun(100)", Drawn());
		// Buying costs the price, 300 - 100 = 200, and the gun replaces the tapped spot, leaving
		// three.
		host.Do(TopSpot, "click Gun(100)");
		Assert.Equal(200, One<GameManagerSystem>().oilResources);
		Assert.Equal(new Vector3(0, 3, 0), Place<CannonBehave>());
		Assert.Equal(3, All<GunSystem>().Count);
	}

	[Fact]
	public void OilRigAddsThreeOilASecondAndTurnsBackIntoABuildSpot()
	{
		var host = Game(TopSpot, "click OilRig(200)");
		var manager = One<GameManagerSystem>();
		Assert.Equal(100, manager.oilResources);
		host.Do("wait 3.5");
		// Over three whole seconds the base gives 1 oil each and the rig 3 each: 100 + 3 + 9.
		Assert.Equal(100 + 3 + 3 * 3, manager.oilResources);
		host.Do(TopSpot);
		Assert.Empty(All<OilrigScript>());
		Assert.Equal(4, All<GunSystem>().Count);
	}

	[Fact]
	public void GunTurnsToTheTapAndFiresAShotThatLastsItsDistance()
	{
		var host = Game(TopSpot, "click Gun(100)");
		RunLast("Background");
		// (640, 675) is world (0, 7), straight above the gun at (0, 3), so both gun and shot face
		// 90 degrees.
		host.Do(AboveTopSpot);
		Assert.Equal(90, Host.Facing(One<CannonBehave>().transform), 1);
		var shot = One<cannonProjectile>();
		Assert.Equal(90, Host.Facing(shot.transform), 1);
		host.Do("wait 0.5");
		Assert.Equal(20, shot.projSpeed);
		// The shot has moved for 16 frames at 20 units a second from y = 3: 3 + 20 * 16 / 30 ≈
		// 13.7.
		Assert.Equal(3 + 20 * 16 / 30f, shot.transform.position.y, 1);
		host.Do("wait 0.5");
		Assert.Empty(All<cannonProjectile>());
		host.Do(TopSpot);
		Assert.Empty(All<CannonBehave>());
		Assert.Equal(4, All<GunSystem>().Count);
	}

	[Fact]
	public void LaserFiresPlasmaThatLastsFourSecondsAndCountsTowardTheCap()
	{
		var host = Game(TopSpot);
		One<GameManagerSystem>().oilResources = 2500;
		host.Do("click Laser(2000)", AboveTopSpot);
		Assert.Contains("Number of lasers: 1/3", Drawn());
		Assert.Equal(90, Host.Facing(One<LaserBehave>().transform), 1);
		var shot = One<laserProjectile>();
		host.Do("wait 3.5");
		Assert.Equal(60, shot.projSpeed);
		Assert.Single(All<laserProjectile>());
		host.Do("wait 0.5");
		Assert.Empty(All<laserProjectile>());
		host.Do(TopSpot);
		Assert.Empty(All<LaserBehave>());
		Assert.Contains("Number of lasers: 0/3", Drawn());
	}

	[Fact]
	public void MeteorsFallFromTheCirclingSpawnerAndHitThePlanetOrTheMoon()
	{
		var host = Game();
		// Waits up to five seconds, a tenth at a time, for the first meteor, then one step more.
		for (int i = 0; i < 50 && All<MeteorScript>().Count == 0; i++)
			host.Do("wait 0.1");
		host.Do("wait 0.1");
		var meteor = One<MeteorScript>();
		Assert.InRange(meteor.meteorHealth, 5, 15);
		Assert.Equal((4, 8), (meteor.minSpeed, meteor.maxSpeed));
		Assert.Equal(12, Radius(Place<MeteorSpawn>()), 2);
		var manager = One<GameManagerSystem>();
		for (int i = 0; i < 50 && manager.planetHealth == 100 && manager.score == 0; i++)
			host.Do("wait 0.1");
		// Exactly one outcome must have happened: a planet hit costs 5 health, a moon hit scores
		// 5.
		Assert.True(manager.planetHealth == 95 ^ manager.score == 5);
		var text = Engine.Live().Single(o => o.name == (manager.score == 5 ? "+5(Clone)" : "-5(Clone)")).transform;
		var y = text.position.y;
		host.Do("wait 0.5");
		// The floating text rises 3.5 units in half a second and is gone about a second after it
		// appears.
		Assert.Equal(y + 3.5f, text.position.y, 1);
		host.Do("wait 0.6");
		Assert.Empty(All<FontFloat>());
	}

	[Fact]
	public void MoonCirclesThePlanetSpinningAsItGoes()
	{
		Game("wait 2");
		var moon = Place<RotateAroundScript>();
		Assert.Equal(5, Radius(moon), 2);
		// Two seconds plus the constructor's frame make 61 frames: the orbit angle is -20 * 61 /
		// 30 ≈ -40.7 degrees and the spin 15 * 61 / 30 = 30.5.
		Assert.Equal(-20 * 61 / 30f, Mathf.Atan2(moon.y, moon.x) * Mathf.Rad2Deg, 0);
		Assert.Equal(15 * 61 / 30f, Host.Facing(One<RotateAroundScript>().transform), 0);
	}

	[Fact]
	public void UpgradesRaiseTheGunAndSwitchOnTheDecoySatellite()
	{
		var host = Game("click Show upgrades");
		Assert.Equal(new[] { "Hide upgrades", "Upgrades", "Projectile level: 1", "Projectile distance: 1", "False Satellite" }, Drawn().Skip(5).Take(5));
		host.Do("click Hide upgrades");
		Assert.DoesNotContain("Projectile level: 1", Drawn());
		var upgrades = One<UpgradeSystem>();
		upgrades.manageScript.oilResources = 20000;
		// The menu is reopened before each upgrade click; after both, level 2 gives cannonSpeed 30
		// and cannonDistance 2.
		host.Do("click Show upgrades", "click Projectile level: 1", "click Show upgrades", "click Projectile distance: 1");
		Assert.Equal((2, 2, 30, 2f), (upgrades.projectileLevel, upgrades.projectileDistanceLevel, upgrades.cannonSpeed, upgrades.cannonDistance));
		host.Do("click Show upgrades", "click False Satellite", "wait 0.1");
		Assert.Equal(5000, upgrades.manageScript.oilResources);
		var blast = One<ForwardBlast>().transform;
		Assert.Equal(6, Radius(Place<RotateShip>()), 2);
		var start = blast.position;
		host.Do("wait 0.5");
		Assert.Equal(25, Radius(blast.position - start), 0);
		host.Do("wait 2.5");
		Assert.Empty(All<ForwardBlast>());
	}

	[Fact]
	public void PauseStopsGameTimeUntilResumedAndItsQuitEndsTheProgram()
	{
		var host = Game("tap 1248 698");
		Assert.True(One<InGamePause>().isPaused);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "Resume", "Quit" }, Engine.drawn.Where(d => d.kind == "Button").Select(d => d.text).Take(2));
		// Two paused seconds add no oil; the one resumed second adds one, giving 301.
		host.Do("wait 2", "click Resume", "wait 1");
		Assert.Equal(301, One<GameManagerSystem>().oilResources);
		Assert.Equal(1, Time.timeScale);
		host.Do("tap 1248 698");
		Assert.False(host.Run("click Quit"));
	}

	[Fact]
	public void GameOverSavesABetterHighScoreAndRestartStartsAfresh()
	{
		PlayerPrefs.SetInt("HighScore", 0);
		var host = Game();
		RunLast("Pause");
		var manager = One<GameManagerSystem>();
		manager.score = 70;
		manager.planetHealth = 0;
		host.Do("wait 0.1");
		Assert.Contains("Game Over", Drawn());
		// Game over slows time to 0.000001 rather than stopping it, and 70 beats the stored 0.
		Assert.Equal(0.000001f, Time.timeScale);
		Assert.Equal(70, PlayerPrefs.GetInt("HighScore"));
		host.Do("click Restart", "wait 0.1");
		Assert.Equal(new[] { "Planet sustainability: 100", "Score: 0", "High score: 70" }, Drawn().Take(3));
		Assert.DoesNotContain("Game Over", Drawn());
	}
}
