using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: registers the scenes, loads one and plays frames from typed commands:
/// tap X Y, click TEXT, wait S, look.
/// </summary>
public class Host
{
	public const string Usage = "Commands: tap X Y (pixels from the bottom-left), click TEXT, wait SECONDS, look";

	public Host(int scene)
	{
		Engine.scenes = new Action[] { Scenes.Menu, Scenes.Game };
		Engine.quit = false;
		Engine.touches.Clear();
		Time.timeScale = 1;
		Engine.Load(scene);
		Engine.Frame();
	}

	/// <summary>Runs one command and prints what the last frame drew; false once the game has quit.</summary>
	public bool Run(string line)
	{
		var words = line.Trim().Split(' ', 2);
		switch (words[0])
		{
			case "tap":
				var point = words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
				Tap(point[0], point[1]);
				break;
			case "click":
				var button = Engine.drawn.FirstOrDefault(d => d.kind == "Button" && d.text == words[1]);
				if (button.text == null)
					Console.WriteLine("No button \"" + words[1] + "\" was drawn.");
				else
					Tap(button.rect.x + button.rect.width / 2, Screen.height - button.rect.y - button.rect.height / 2);
				break;
			case "wait":
				Frames((int)Math.Round(Number(words[1]) * 30));
				break;
			case "look":
				var camera = Camera.main;
				foreach (var o in Engine.Live())
				{
					var p = o.transform.position;
					var screen = camera.WorldToScreenPoint(p);
					Console.WriteLine(FormattableString.Invariant($"{o.name} [{o.tag}] at ({p.x:0.##}, {p.y:0.##}) facing {Facing(o.transform):0} deg, screen ({screen.x:0}, {screen.y:0})"));
				}
				break;
			default:
				Console.WriteLine(Usage);
				break;
		}
		foreach (var (kind, r, text) in Engine.drawn)
			Console.WriteLine(FormattableString.Invariant($"  {kind} ({r.x:0}, {r.y:0}, {r.width:0} x {r.height:0}) {text}"));
		if (Engine.quit)
			Console.WriteLine("The game quit.");
		Console.Out.Flush();
		return !Engine.quit;
	}

	/// <summary>The angle in degrees from screen right to where the object's right points.</summary>
	public static float Facing(Transform t)
	{
		var right = t.rotation * Vector3.right;
		return Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg;
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static void Tap(float x, float y)
	{
		Engine.Touch(x, y);
		Frames(2);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
	}
}
