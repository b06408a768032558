using System.Linq;
using Xunit;

public class ConnectStarsTests : GameTest
{
	private static readonly string[] Rows = { "top", "middle", "bottom" };

	// The stars of the row just heard, or of the other rows; each star's name starts with its row.
	private string[] HeardRowStars(ConnectStars game, bool inRow = true)
	{
		Play("wait 0.1");
		string heard = Printed();
		string row = Rows.First(r => heard.Contains("-" + r + "-row"));
		return game.stars.Where(s => s.gameObject.name.StartsWith(row) == inRow && s.CurrentChildIndex == 0).Select(s => s.gameObject.name).ToArray();
	}

	[Fact]
	public void WonByLightingAStarInEachRowAsked()
	{
		ConnectStars game = Scenes.ConnectStars();
		for (int i = 0; i < game.toAsk; i++)
		{
			Play("click " + HeardRowStars(game)[0], "wait 2");
		}
		Play("wait 5");
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void EachStarOfAnotherRowTakesALifeTillTheGameIsLost()
	{
		ConnectStars game = Scenes.ConnectStars();
		string[] otherStars = HeardRowStars(game, inRow: false);
		Play("click " + otherStars[0]);
		Assert.Equal(2, LivesLeft());
		Play("click " + otherStars[1], "click " + otherStars[2]);
		Assert.Contains("GAME LOST", Printed());
	}
}
