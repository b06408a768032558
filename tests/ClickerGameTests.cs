using System.Linq;
using Xunit;

public class ClickerGameTests : GameTest
{
	[Fact]
	public void WonByClickingTheTwoItemsOfEachKind()
	{
		ClickerGame game = Scenes.ClickerGame();
		for (int round = 0; round < game.toAsk; round++)
		{
			Play("wait 0.1");
			foreach (var pair in game.items.GroupBy(i => i.CurrentChild.name).ToArray())
			{
				Play("click " + pair.First().gameObject.name, "click " + pair.Last().gameObject.name, "wait 1.5");
			}
		}
		Assert.Contains("GAME WON", Printed());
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
