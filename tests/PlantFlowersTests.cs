using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class PlantFlowersTests : GameTest
{
	[Fact]
	public void WonByPlantingTheFlowersAsked()
	{
		PlantFlowers game = Scenes.PlantFlowers();
		for (int i = 0; i < game.toAsk; i++)
		{
			Play("wait 0.1");
			(int count, string flower) = Asked(game);
			for (int n = 0; n < count; n++) Play("click " + flower);
			Play("wait 1.5");
		}
		Assert.Contains("GAME WON", Printed());
	}

	// The other flower (the same kind, the other size) planted too makes one too many or, with three asked, takes a
	// right one's place; taken back, the right ones win (with three asked, after one more).
	[Fact]
	public void AWrongFlowerDoesNotWinUntilItIsTakenBack()
	{
		PlantFlowers game = Scenes.PlantFlowers();
		Play("wait 0.1");
		(int count, string flower) = Asked(game);
		string wrong = game.leftFlowers.First(f => f.gameObject.name != flower).gameObject.name;
		Play("click " + wrong);
		for (int n = 0; n < count; n++) Play("click " + flower);
		Assert.DoesNotContain("GOOD CLICK", Printed());
		Play("click planted1");
		Assert.False(game.plantFlowers[0].gameObject.activeSelf);
		Play("click " + flower);
		Assert.Contains("GOOD CLICK", Printed());
	}

	// How many of which flower were asked for, and the flower on the left that shows it.
	private (int Count, string Flower) Asked(PlantFlowers game)
	{
		Match asked = Regex.Match(Printed(), @"Asking for (\d) (\S+)");
		return (int.Parse(asked.Groups[1].Value), game.leftFlowers.First(f => f.CurrentChild.name == asked.Groups[2].Value).gameObject.name);
	}
}
