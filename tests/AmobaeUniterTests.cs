using System.Linq;
using EduUtils.Visual;
using Xunit;

public class AmobaeUniterTests : GameTest
{
	[Fact]
	public void WonByJoiningTheCreaturesOfEachColour()
	{
		AmobaeUniter game = Scenes.AmobaeUniter();
		game.toAsk = 2;
		Play("wait 0.1");
		for (int round = 0; round < game.toAsk; round++)
		{
			foreach (IGrouping<string, ObjectSequence> pair in game.creatures.GroupBy(c => c.CurrentChild.name).ToArray())
			{
				Play("click " + pair.First().gameObject.name, "click " + pair.Last().gameObject.name);
			}
			Play("wait 3");
		}
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void LostWhenWrongPairsTakeAllTheLives()
	{
		AmobaeUniter game = Scenes.AmobaeUniter();
		Play("wait 0.1");
		string colour = Shown("creature1").GetComponent<ObjectSequence>().CurrentChild.name;
		string other = game.creatures.First(c => c.CurrentChild.name != colour).gameObject.name;
		Play("click creature1", "click " + other);
		Assert.Equal(2, LivesLeft());
		Play("click creature1", "click " + other, "click creature1", "click " + other);
		Assert.Contains("GAME LOST", Printed());
	}
}
