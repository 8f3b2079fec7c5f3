/*
 * Each test pushes one rule to its boundary by writing a component field such as oil, score or
 * planet health directly, then stepping frames and reading the result. Build spots are reached by
 * the taps that the Scenes layout puts them at.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules that the jobs rest on, at their edges.</summary>
public class RuleTests
{
	[Fact]
	public void PurchasesAndUpgradesNeedMoreOilThanThePrice()
	{
		var host = Game(TopSpot);
		var manager = One<GameManagerSystem>();
		// Holding exactly the price buys nothing; one oil more buys the gun and leaves 1.
		manager.oilResources = 100;
		host.Do("click Gun(100)");
		Assert.Empty(All<CannonBehave>());
		manager.oilResources = 101;
		host.Do("click Gun(100)");
		Assert.Equal(1, manager.oilResources);
		Assert.Single(All<CannonBehave>());
		host.Do("click Show upgrades");
		// The first projectile level costs 5000, under the same more-than-the-price rule.
		manager.oilResources = 5000;
		host.Do("click Projectile level: 1");
		Assert.Equal(1, One<UpgradeSystem>().projectileLevel);
		manager.oilResources = 5001;
		host.Do("click Projectile level: 1");
		Assert.Equal((2, 1), (One<UpgradeSystem>().projectileLevel, manager.oilResources));
	}

	[Fact]
	public void TheFourthLaserIsRefused()
	{
		var host = Game();
		var manager = One<GameManagerSystem>();
		manager.oilResources = 10000;
		// The four taps reach the four build spots; three lasers at 2000 each leave 4000 of 10000.
		host.Do(TopSpot, "click Laser(2000)", "tap 775 360", "click Laser(2000)", "tap 640 225", "click Laser(2000)", "tap 505 360", "click Laser(2000)");
		Assert.Equal((3, 4000), (manager.numberOfLasers, manager.oilResources));
		Assert.Equal(3, All<LaserBehave>().Count);
	}

	[Fact]
	public void UpgradeLevelsStopAtThree()
	{
		var host = Game();
		One<GameManagerSystem>().oilResources = 30000;
		foreach (var level in new[] { 1, 2 })
			host.Do("click Show upgrades", "click Projectile level: " + level, "click Show upgrades", "click Projectile distance: " + level);
		host.Do("click Show upgrades");
		// After level 3 neither projectile upgrade is drawn any more, with cannonSpeed at 40 and
		// cannonDistance at 3.
		Assert.DoesNotContain(Drawn(), text => text.StartsWith("Projectile"));
		var upgrades = One<UpgradeSystem>();
		Assert.Equal((3, 3, 40, 3f), (upgrades.projectileLevel, upgrades.projectileDistanceLevel, upgrades.cannonSpeed, upgrades.cannonDistance));
	}

	[Fact]
	public void TheLevelFollowsTheScoreAtItsThresholdsAndNeverFalls()
	{
		var host = Game();
		var manager = One<GameManagerSystem>();
		// Each threshold must be passed, not reached: 1000 stays level 1 and 1001 gives 2;
		// dropping the score to 0 keeps level 10.
		foreach (var (score, level) in new[] { (1000, 1), (1001, 2), (3001, 3), (12001, 6), (30000, 9), (30001, 10), (0, 10) })
		{
			manager.score = score;
			host.Do("wait 0.1");
			Assert.Equal(level, manager.leveldiff);
		}
	}

	[Fact]
	public void APausedGameNeitherMovesNorFiresNorOpensTheBuyMenu()
	{
		var host = Game(TopSpot, "click Gun(100)", "tap 1248 698");
		var moon = Place<RotateAroundScript>();
		var oil = One<GameManagerSystem>().oilResources;
		// Two paused seconds, a tap above the gun and a tap on the bottom spot must change
		// nothing.
		host.Do("wait 2", AboveTopSpot, "tap 640 225");
		Assert.Equal(oil, One<GameManagerSystem>().oilResources);
		Assert.Equal(moon, Place<RotateAroundScript>());
		Assert.Empty(All<cannonProjectile>());
		Assert.DoesNotContain("Gun(100)", Drawn());
	}

	[Fact]
	public void ALowerScoreLeavesTheHighScore()
	{
		PlayerPrefs.SetInt("HighScore", 500);
		var host = Game();
		One<GameManagerSystem>().score = 100;
		One<GameManagerSystem>().planetHealth = 0;
		host.Do("wait 0.1");
		Assert.Equal(500, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void EveryMeteorOfTheArraySpawns()
	{
		var host = Game();
		// Planet health 1000 keeps the game from ending during up to 300 waited seconds.
		One<GameManagerSystem>().planetHealth = 1000;
		var seen = new HashSet<string>();
		for (int i = 0; i < 300 && seen.Count < 5; i++)
		{
			host.Do("wait 1");
			seen.UnionWith(All<MeteorScript>().Select(m => m.gameObject.name));
		}
		Assert.Equal(5, seen.Count);
	}

	[Fact]
	public void PlasmaTakesTenToFifteenAndAShotDownMeteorScoresTen()
	{
		var host = Game(TopSpot);
		var manager = One<GameManagerSystem>();
		manager.oilResources = 2500;
		host.Do("click Laser(2000)");
		int score = 0;
		for (int i = 0; i < 1000 && !Engine.Live().Any(o => o.name == "+10(Clone)"); i++)
		{
			score = manager.score;
			var meteor = All<MeteorScript>().FirstOrDefault(m => m.meteorHealth > 0);
			// With no meteor the screen point is default, so the tap goes to (0, 0).
			var screen = meteor == null ? default : Camera.main.WorldToScreenPoint(meteor.transform.position);
			foreach (var command in new[] { $"tap {screen.x} {screen.y}", "wait 0.1" })
			{
				var health = meteor?.meteorHealth;
				host.Do(command);
				var damage = health - meteor?.meteorHealth;
				// A step deals no damage, a plasma hit of 10 to 15, or has no meteor to measure.
				Assert.True(damage is null or 0 or (>= 10 and <= 15), "damage " + damage);
			}
		}
		// score holds the value from before the last round, so the final kill must add exactly 10.
		Assert.Equal(score + 10, manager.score);
	}
}
