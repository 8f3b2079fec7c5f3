/*
 * Builds each scene from two kinds of object: Make places a named, tagged object at (x, y, 0) in
 * the running scene, and Prefab builds one at the origin and removes it from Engine.objects. Each
 * method then adds components and fills their fields with transforms and prefabs made earlier in
 * it. Host registers Menu and Game as scenes 0 and 1.
 */
using UnityEngine;

/// <summary>
/// Builds the two scenes in code, with the wiring that the Inspector would hold. Prefabs are kept out
/// of the running scene; Instantiate copies them in.
/// </summary>
public static class Scenes
{
	public static void Menu()
	{
		// Start sits at x = -3 and Quit at x = 3; the tests tap them at (424, 360) and (856, 360).
		Make("Camera", 0, 0).AddComponent<Camera>();
		var start = Make("Start", -3, 0);
		start.AddComponent<Collider>().size = new Vector2(4, 1.5f);
		start.AddComponent<meniStart>();
		start.AddComponent<ButtonRegister>();
		var quit = Make("Quit", 3, 0);
		quit.AddComponent<Collider>().size = new Vector2(4, 1.5f);
		quit.AddComponent<quitStart>();
	}

	public static void Game()
	{
		var camera = Make("Camera", 0, 0);
		camera.transform.position.z = -10;
		// Orthographic size 8 makes the view 16 units tall; the tests' taps assume 45 pixels per
		// unit about (640, 360), so world (0, 3) is tapped at (640, 495).
		camera.AddComponent<Camera>().orthographicSize = 8;

		var background = Make("Background", 0, 0, "Background");
		background.transform.position.z = 1;
		background.AddComponent<Collider>().size = new Vector2(40, 20);
		background.AddComponent<BackgroundLocator>();

		// At 45 pixels per unit this is screen (1247.5, 697.5), hence the tests' pause tap at
		// (1248, 698).
		var pause = Make("Pause", 13.5f, 7.5f, "Pause");
		pause.AddComponent<Collider>();
		pause.AddComponent<AudioSource>();
		pause.AddComponent<InGamePause>().buttonClick = new AudioClip();

		var planet = Make("Planet", 0, 0, "Planet");
		planet.AddComponent<Collider2D>().radius = 2;

		var moon = Make("Moon", 5, 0, "Moon");
		moon.AddComponent<Collider2D>().radius = 0.6f;
		var orbit = moon.AddComponent<RotateAroundScript>();
		orbit.earthObject = planet.transform;
		orbit.speedOfRotation = 20;

		var blast = Prefab("Blast", "Plasma");
		blast.AddComponent<Collider2D>().radius = 0.3f;
		blast.AddComponent<ForwardBlast>();
		var satellite = Make("FalseSatellite", 0, 6);
		// The decoy satellite starts inactive, 6 units above the planet; the False Satellite
		// upgrade reaches it through falseSatObject.
		satellite.active = false;
		var ship = satellite.AddComponent<RotateShip>();
		ship.earthObject = planet.transform;
		ship.speedOfRotation = 30;
		ship.shipObj = blast;

		var manager = Make("Manager", 0, 0, "manager");
		manager.AddComponent<AudioSource>();
		manager.AddComponent<GameManagerSystem>();
		var upgrades = manager.AddComponent<UpgradeSystem>();
		upgrades.falseSatObject = satellite;
		upgrades.UpgradeClickSound = new AudioClip();
		upgrades.ClickSound = new AudioClip();

		var spawner = Make("MeteorSpawner", 0, 12);
		// At (0, 12) the spawner is 12 units from the planet, the radius the meteor test checks.
		spawner.transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
		var spawn = spawner.AddComponent<MeteorSpawn>();
		spawn.earthObject = planet.transform;
		spawn.meteorObject = new GameObject[5];
		for (int i = 0; i < 5; i++)
			spawn.meteorObject[i] = Meteor("Meteor" + (i + 1));

		// Spot, rig, gun and laser prefabs refer to each other: the spot's GunSystem holds what it
		// can become, and each of those keeps the spot as buyObject to turn back into.
		var spot = Prefab("BuildSpot");
		spot.AddComponent<Collider>();
		var buy = spot.AddComponent<GunSystem>();
		var rig = Prefab("OilRig");
		rig.AddComponent<Collider>();
		rig.AddComponent<OilrigScript>().buyObject = spot;
		buy.oilrigObject = rig;
		buy.cannonObject = Prefab("Gun");
		buy.cannonObject.AddComponent<Collider>();
		var gun = buy.cannonObject.AddComponent<CannonBehave>();
		gun.projectile = Shot("CannonShot", "cannonProjectile").AddComponent<cannonProjectile>().gameObject;
		gun.transProjectile = gun.transform;
		gun.buyObject = spot;
		buy.laserObject = Prefab("Laser");
		buy.laserObject.AddComponent<Collider>();
		var laser = buy.laserObject.AddComponent<LaserBehave>();
		laser.projectile = Shot("PlasmaShot", "Plasma").AddComponent<laserProjectile>().gameObject;
		laser.transProjectile = laser.transform;
		laser.buyObject = spot;
		// Four live spots 3 units from the planet, tapped at (640, 495), (775, 360), (640, 225)
		// and (505, 360).
		foreach (var (x, y) in new[] { (0, 3), (3, 0), (0, -3), (-3, 0) })
			Object.Instantiate(spot, new Vector3(x, y, 0), Quaternion.identity);
	}

	static GameObject Meteor(string name)
	{
		var meteor = Prefab(name);
		meteor.AddComponent<Collider2D>();
		var script = meteor.AddComponent<MeteorScript>();
		script.tenXP = Text("+10");
		script.fiveXP = Text("+5");
		script.minusfiveHP = Text("-5");
		script.meteorParticle = Prefab("MeteorParticle");
		return meteor;
	}

	static GameObject Text(string text)
	{
		var o = Prefab(text);
		o.AddComponent<FontFloat>();
		return o;
	}

	static GameObject Shot(string name, string tag)
	{
		var o = Prefab(name, tag);
		o.AddComponent<Collider2D>().radius = 0.2f;
		return o;
	}

	static GameObject Make(string name, float x, float y, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static GameObject Prefab(string name, string tag = "Untagged")
	{
		var o = Make(name, 0, 0, tag);
		Engine.objects.Remove(o);
		return o;
	}
}
