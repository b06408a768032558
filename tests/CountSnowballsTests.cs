using System.Linq;
using Xunit;

public class CountSnowballsTests : GameTest
{
	// The number showing as many as the dots, or the other one.
	private static string Number(CountSnowballs game, bool right = true) =>
		game.numbers.First(n => (n.CurrentChildIndex == game.point.CurrentChildIndex) == right).gameObject.name;

	[Fact]
	public void WonByThrowingAtTheNumberOfDotsShown()
	{
		CountSnowballs game = Scenes.CountSnowballs();
		Play("wait 0.1");
		for (int i = 0; i < game.toAsk; i++)
		{
			Play("click " + Number(game), "wait 5");
		}
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void EachWrongNumberCostsALifeTillTheGameIsLost()
	{
		CountSnowballs game = Scenes.CountSnowballs();
		Play("wait 0.1");
		for (int lives = 2; lives >= 0; lives--)
		{
			Play("click " + Number(game, right: false), "wait 5");
			Assert.Equal(lives, LivesLeft());
		}
		Assert.Contains("GAME LOST", Printed());
	}
}
