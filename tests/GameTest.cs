using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and reads what the game prints: its log and the sounds it plays.
public abstract class GameTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Clear();
		Console.SetOut(output);
	}

	public void Dispose() => Console.SetOut(console);

	// What was printed since the last call.
	protected string Printed()
	{
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	// Commands as a player types them to the example.
	protected static void Play(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	protected static GameObject Shown(string name) => Engine.Objects.First(o => o.name == name && o.activeInHierarchy);

	// The lives the scene's LifeHUD still shows.
	protected static int LivesLeft() => Engine.Objects.Count(o => o.name.StartsWith("life") && o.activeSelf);

	// Moves the mouse where the player steers, a tenth of a second at a time, until the game prints what is awaited.
	protected string SteerUntil(string until, Func<Vector3> steer)
	{
		string printed = "";
		for (int i = 0; i < 900 && !printed.Contains(until); i++)
		{
			Vector3 to = steer();
			Play(FormattableString.Invariant($"mouse {to.x} {to.y}"), "wait 0.1");
			printed += Printed();
		}
		return printed;
	}
}
