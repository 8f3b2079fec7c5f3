using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes through its commands and reads the running scene.</summary>
static class Play
{
	public const string TopSpot = "tap 640 495", AboveTopSpot = "tap 640 675";

	public static Host Game(params string[] commands) => new Host(1).Do(commands);

	public static Host Do(this Host host, params string[] commands)
	{
		foreach (var command in commands)
			host.Run(command);
		return host;
	}

	public static List<T> All<T>() where T : Component => Engine.Live().Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
	public static T One<T>() where T : Component => All<T>().Single();
	public static string[] Drawn() => Engine.drawn.Select(d => d.text).ToArray();
	public static Vector3 Place<T>() where T : Component => One<T>().transform.position;

	/// <summary>Unity sets no order between scripts: the named object's scripts run after all the others'.</summary>
	public static void RunLast(string name)
	{
		var o = Engine.objects.Single(o => o.name == name);
		Engine.objects.Remove(o);
		Engine.objects.Add(o);
	}

	public static float Radius(Vector3 p) => MathF.Sqrt(p.x * p.x + p.y * p.y);
}
