/*
 * Plays the shadow game through typed commands: clicking the shadow that matches the half shown
 * wins each round, and three different wrong shadows lose the game.
 */
using System.Linq;
using Xunit;

public class ShadowGameTests : GameTest
{
	// The shadows of the half shown, or of other objects.
	private static string[] Shadows(ShadowGame game, bool ofTheHalf) => game.shadows
		.Where(s => (s.CurrentChild.name == game.halfs.CurrentChild.name) == ofTheHalf).Select(s => s.gameObject.name).ToArray();

	[Fact]
	public void WonByClickingTheShadowOfTheHalfShown()
	{
		ShadowGame game = Scenes.ShadowGame();
		for (int round = 0; round < game.toAsk; round++)
		{
			Play("wait 0.1");
			Play("click " + Shadows(game, true)[0], "wait 1.5");
		}
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void LostByClickingShadowsOfOtherObjectsEachOnce()
	{
		ShadowGame game = Scenes.ShadowGame();
		Play("wait 0.1");
		string[] others = Shadows(game, false);
		// A second click on the same wrong shadow is expected to take no further life.
		Play("click " + others[0], "click " + others[0]);
		Assert.Equal(2, LivesLeft());
		// The game is lost on the third different wrong shadow, all within the first round.
		Play("click " + others[1], "click " + others[2]);
		Assert.Contains("GAME LOST", Printed());
	}
}
