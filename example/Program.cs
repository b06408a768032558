// Does the host's part of Unity for the games, with the engine and DOTween stand-ins under stubs/: builds the game's
// scene (Scenes), lets its Start run and passes on the commands typed, one a line, until the game ends or the input does.
using System;
using System.Globalization;
using System.Linq;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0 || !Scenes.Games.ContainsKey(args[0]))
		{
			Console.WriteLine((args.Length == 0 ? "Name a game" : args[0] + " is not a game") + ". The games: " + string.Join(", ", Scenes.Games.Keys));
			return 1;
		}
		Scenes.Games[args[0]]();
		Engine.Frame();
		for (string line; !Ended && (line = Console.ReadLine()) != null;)
		{
			Run(line);
		}
		return 0;
	}

	public static void Run(string command)
	{
		if (Ended) return;
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "show":
				Show();
				break;
			case "click" when words.Length == 2:
				Click(words[1]);
				break;
			case "mouse" when words.Length == 3:
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				break;
			case "wait" when words.Length == 2:
				Engine.Wait(Number(words[1]), () => Ended);
				break;
			default:
				Console.WriteLine("Commands: show, click NAME, mouse X Y, wait SECONDS");
				break;
		}
	}

	// The game has given its result, die having disabled it: as in Unity, the host leaves its scene and nothing of it runs after.
	private static bool Ended => Engine.Objects.Any(o => o.GetComponent<MainGameScript>() is { enabled: false });

	private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	// Every active picture not scaled to nothing, a sequence with the child it shows.
	private static void Show()
	{
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy && o.transform.parent?.GetComponent<ObjectSequence>() == null))
		{
			ObjectSequence sequence = o.GetComponent<ObjectSequence>();
			if ((sequence?.CurrentChild ?? o).transform.localScale == Vector3.zero) continue;
			if (sequence != null) Console.WriteLine($"{o.name} [{sequence.CurrentChild.name}] {o.transform.position}");
			else if (o.GetComponent<SpriteRenderer>() != null) Console.WriteLine($"{o.name} {o.transform.position}");
		}
	}

	// A click on a sequence with no collider of its own lands on the child it shows.
	private static void Click(string name)
	{
		GameObject target = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (target == null)
		{
			Console.WriteLine($"Nothing named {name} is shown");
			return;
		}
		if (target.GetComponent<Collider2D>() == null) target = target.GetComponent<ObjectSequence>()?.CurrentChild ?? target;
		Engine.Click(target);
	}
}
