/*
 * Plays the flower-and-butterfly game through typed commands and checks what it prints: a flower
 * showing the butterfly's colour wins each round, and the lives lost to wrong flowers carry over
 * into later rounds.
 */
using System.Linq;
using Xunit;

public class FlowerButterflyTests : GameTest
{
	// The flowers that show the butterfly's colour, or the others.
	private static string[] Flowers(FlowerButterfly game, bool ofItsColour) => game.flowers
		.Where(f => (f.CurrentChild.name == game.butterfly.CurrentChild.name) == ofItsColour).Select(f => f.gameObject.name).ToArray();

	[Fact]
	public void WonByClickingTheFlowerOfTheButterflysColour()
	{
		FlowerButterfly game = Scenes.FlowerButterfly();
		for (int round = 0; round < game.toAsk; round++)
		{
			Play("wait 1.5");
			Play("click " + Flowers(game, true)[0], "wait 3.5");
		}
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void LostByClickingFlowersOfOtherColoursEachOnce()
	{
		FlowerButterfly game = Scenes.FlowerButterfly();
		Play("wait 1.5");
		string[] others = Flowers(game, false);
		// A second click on the same wrong flower is expected to take no further life.
		Play("click " + others[0], "click " + others[0]);
		Assert.Equal(2, LivesLeft());
		Play("click " + others[1], "click " + Flowers(game, true)[0], "wait 5");
		// Flowers is called again because the new round may show other colours than the first.
		Play("click " + Flowers(game, false)[0]);
		Assert.Contains("GAME LOST", Printed());
	}
}
