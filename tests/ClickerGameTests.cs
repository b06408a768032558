using System.Linq;
using Xunit;

public class ClickerGameTests : GameTest
{
	[Fact]
	public void WonByClickingTheTwoItemsOfEachKind()
	{
		ClickerGame game = Scenes.ClickerGame();
		string won = "";
		for (int round = 0; round < game.toAsk; round++)
		{
			Play("wait 0.1");
			var pairs = game.items.GroupBy(i => i.CurrentChild.name).ToArray();
			foreach (var pair in pairs)
			{
				Play("click " + pair.First().gameObject.name, "click " + pair.Last().gameObject.name, "wait 1.5");
				won += Printed();
				if (pair != pairs[0]) continue;
				// Matched, the first pair is scaled to nothing: it is not shown, and a click does not reach it.
				Play("show", "click " + pair.First().gameObject.name);
				Assert.DoesNotMatch(pair.First().gameObject.name + "|sound", Printed());
			}
		}
		Assert.Contains("GAME WON", won);
	}

	[Fact]
	public void LostByPairingItemsOfDifferentKinds()
	{
		ClickerGame game = Scenes.ClickerGame();
		Play("wait 0.1");
		string other = game.items.First(i => i.CurrentChild.name != game.items[0].CurrentChild.name).gameObject.name;
		Play("click item1", "click " + other, "wait 1");
		Assert.Equal(2, LivesLeft());
		Play("click item1", "click " + other, "wait 1", "click item1", "click " + other, "wait 1");
		Assert.Contains("GAME LOST", Printed());
	}
}
