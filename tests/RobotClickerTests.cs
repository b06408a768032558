/*
 * Plays the robot game by reading which part the printed prompt names and clicking the robot
 * object for that word.
 */
using System;
using System.Linq;
using Xunit;

public class RobotClickerTests : GameTest
{
	private static readonly string[] Asked = { "cap", "body", "leg", "hand" };
	/// <summary>
	/// Parts runs parallel to Asked, so the same index gives the object for a word; for example,
	/// "leg" maps to picior-left.
	/// </summary>
	private static readonly string[] Parts = { "cap", "trunchi", "picior-left", "hand-right" };

	[Fact]
	public void WonByClickingEachPartAsked()
	{
		Scenes.RobotClicker();
		for (int i = 0; i < 4; i++)
		{
			Play("wait 0.1");
			string heard = Printed();
			int part = Array.FindIndex(Asked, a => heard.Contains("-" + a + "\n"));
			Play("click " + Parts[part], "wait 3");
		}
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void LostWhenWrongPartsTakeAllTheLives()
	{
		Scenes.RobotClicker();
		Play("wait 0.1");
		string heard = Printed();
		// The wrong parts are the three whose asked word was not heard.
		string[] wrong = Parts.Where((part, i) => !heard.Contains("-" + Asked[i] + "\n")).ToArray();
		Play("click " + wrong[0]);
		Assert.Equal(2, LivesLeft());
		Play("click " + wrong[1], "click " + wrong[2]);
		Assert.Contains("GAME LOST", Printed());
	}
}
