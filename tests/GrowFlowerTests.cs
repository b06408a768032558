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

	[Fact]
	public void TakingBackARaincloudNotTheLastLeavesTheSkyShowingTheCount()
	{
		GrowFlower game = Scenes.GrowFlower();
		Play("wait 0.1");
		// The smaller questions answered, until three clouds are asked.
		for (int heard; (heard = CloudsHeard()) < 3;) Play(Enumerable.Range(1, heard).Select(cloud => "click cloud" + cloud).Append("wait 2.1").ToArray());
		// A raincloud taken back brings cloud1 back to be clicked; cloud2 stays hidden.
		Play("click cloud1", "click cloud2", "click raincloud1", "click cloud1", "click cloud3");
		Assert.Contains("GOOD CLICK", Printed());
		Assert.All(game.clouds, cloud => Assert.True(cloud.gameObject.activeSelf));
	}

	private int CloudsHeard()
	{
		string heard = Printed();
		return Enumerable.Range(1, 3).First(clouds => heard.Contains("(sound) click-" + clouds + "-cloud"));
	}
}
