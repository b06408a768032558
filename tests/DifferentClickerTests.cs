using System.Linq;
using Xunit;

public class DifferentClickerTests : GameTest
{
	// The animal unlike the others, or the alike ones.
	private static string[] Animals(DifferentClicker game, bool different) => game.animals
		.Where(a => (game.animals.Count(b => b.CurrentChild.name == a.CurrentChild.name) == 1) == different).Select(a => a.gameObject.name).ToArray();

	[Fact]
	public void WonByClickingTheDifferentAnimal()
	{
		DifferentClicker game = Scenes.DifferentClicker();
		for (int round = 0; round < game.toAsk; round++)
		{
			Play("wait 0.1");
			Play("click " + Animals(game, true)[0], "wait 1.5");
		}
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void LostByClickingAlikeAnimalsEachOnce()
	{
		DifferentClicker game = Scenes.DifferentClicker();
		Play("wait 0.1");
		string[] alike = Animals(game, false);
		Play("click " + alike[0], "click " + alike[0]);
		Assert.Equal(2, LivesLeft());
		Play("click " + alike[1], "click " + Animals(game, true)[0], "wait 1.5");
		Play("click " + Animals(game, false)[0]);
		Assert.Contains("GAME LOST", Printed());
	}
}
