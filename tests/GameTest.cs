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
}
