using System;
using Xunit;

public class RobotClickerTests : GameTest
{
	private static readonly string[] Asked = { "cap", "body", "leg", "hand" };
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
}
