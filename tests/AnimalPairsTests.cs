using System.Linq;
using EduUtils.Visual;
using Xunit;

public class AnimalPairsTests : GameTest
{
	[Fact]
	public void WonByPairingEachAnimalWithItsShadow()
	{
		AnimalPairs game = Scenes.AnimalPairs();
		game.toAsk = 2;
		Play("wait 0.1");
		for (int match = 0; match < 6; match++)
		{
			ObjectSequence[] shown = game.animals.Where(animal => animal.gameObject.activeSelf).ToArray();
			ObjectSequence pair = shown.Skip(1).First(animal => animal.CurrentChildIndex == shown[0].CurrentChildIndex);
			Play("click " + shown[0].gameObject.name, "click " + pair.gameObject.name, "wait 1.1");
		}
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void EachWrongPairTakesALifeUntilLost()
	{
		AnimalPairs game = Scenes.AnimalPairs();
		Play("wait 0.1");
		ObjectSequence other = game.animals.First(animal => animal.CurrentChildIndex != game.animals[0].CurrentChildIndex);
		Play("click animal1", "click " + other.gameObject.name);
		Assert.Equal(2, LivesLeft());
		Play("click animal1", "click " + other.gameObject.name, "click animal1", "click " + other.gameObject.name);
		Assert.Contains("GAME LOST", Printed());
	}
}
