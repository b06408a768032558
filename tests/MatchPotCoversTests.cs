/*
 * Plays the pot-and-covers game through typed commands: a cover whose shown child index equals the
 * pot's fits and wins the round, and each different wrong cover takes a life until the game is
 * lost.
 */
using System.Linq;
using Xunit;

public class MatchPotCoversTests : GameTest
{
	[Fact]
	public void WonByClickingTheCoverThatFitsThePot()
	{
		MatchPotCovers game = Scenes.MatchPotCovers();
		// The rounds asked are cut to two so that the loop below ends the game.
		game.toAsk = 2;
		Play("wait 0.1");
		for (int round = 0; round < 2; round++)
		{
			Play("click " + Covers(game, fitting: true)[0], "wait 1.1");
		}
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void EachWrongCoverTakesALifeOnceUntilLost()
	{
		MatchPotCovers game = Scenes.MatchPotCovers();
		Play("wait 0.1");
		string[] wrong = Covers(game, fitting: false);
		// A second click on the same wrong cover is expected to take no further life.
		Play("click " + wrong[0], "click " + wrong[0]);
		Assert.Equal(2, LivesLeft());
		Play("click " + wrong[1], "click " + Covers(game, fitting: true)[0], "wait 1.1");
		Play("click " + Covers(game, fitting: false)[0]);
		Assert.Contains("GAME LOST", Printed());
	}

	// The covers whose lid fits the pot, or those whose lid does not.
	private static string[] Covers(MatchPotCovers game, bool fitting) =>
		game.covers.Where(cover => (cover.CurrentChildIndex == game.pot.CurrentChildIndex) == fitting).Select(cover => cover.gameObject.name).ToArray();
}
