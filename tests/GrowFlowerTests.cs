using System.Linq;
using EduUtils.Visual;
using Xunit;

public class GrowFlowerTests : GameTest
{
	[Fact]
	public void WonByClickingAsManyCloudsAsHeard()
	{
		Scenes.GrowFlower();
		Play("wait 0.1");
		for (int stage = 1; stage < 4; stage++)
		{
			Play(Enumerable.Range(1, CloudsHeard()).Select(cloud => "click cloud" + cloud).ToArray());
			Play("wait 2.1");
		}
		Play("wait 1.5");
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void TooFewCloudsBringNoStormAndAClickTakesAShownCloudBack()
	{
		GrowFlower game = Scenes.GrowFlower();
		Play("wait 0.1");
		// One cloud asked leaves none too few: answer it, the next asks more.
		if (CloudsHeard() == 1) Play("click cloud1", "wait 2.1");
		Play("click cloud1", "wait 2.1");
		Assert.Equal("raincloud1-plain", Shown("raincloud1").GetComponent<ObjectSequence>().CurrentChild.name);
		Play("click raincloud1");
		Assert.False(game.clouds[0].gameObject.activeSelf);
		Assert.True(game.cloudsToClick[0].activeSelf);
	}

	private int CloudsHeard()
	{
		string heard = Printed();
		return Enumerable.Range(1, 3).First(clouds => heard.Contains("(sound) click-" + clouds + "-cloud"));
	}
}
