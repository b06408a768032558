using System.Linq;
using System.Text.RegularExpressions;
using EduUtils.Visual;
using Xunit;

public class CountIcecreamsTests : GameTest
{
	// As many ice creams of the colour just asked for as asked.
	private ObjectSequence[] AskedIceCreams(CountIcecreams game)
	{
		Play("wait 0.1");
		Match asked = Regex.Match(Printed(), @"Asking for: (\d) (\S+) icecreams");
		return game.iceCreams.Where(c => c.CurrentChild.name == asked.Groups[2].Value).Take(int.Parse(asked.Groups[1].Value)).ToArray();
	}

	private static void Pick(params ObjectSequence[] iceCreams) => Play(iceCreams.Select(c => "click " + c.gameObject.name).ToArray());

	[Fact]
	public void WonByPuttingInTheConeTheIceCreamsAsked()
	{
		CountIcecreams game = Scenes.CountIcecreams();
		for (int i = 0; i < game.toAsk; i++)
		{
			Pick(AskedIceCreams(game));
			Play("wait 1.5");
		}
		Assert.Contains("GAME WON", Printed());
	}

	[Fact]
	public void AnIceCreamOfAnotherColourWinsNothingTillTheResetButtonPutsThemBack()
	{
		CountIcecreams game = Scenes.CountIcecreams();
		ObjectSequence[] asked = AskedIceCreams(game);
		ObjectSequence other = game.iceCreams.First(c => c.CurrentChild.name != asked[0].CurrentChild.name);
		Pick(other);
		Pick(asked);
		Assert.DoesNotContain("GOOD CLICK", Printed());
		Play("click reset");
		Assert.All(game.iceCreams, c => Assert.True(c.gameObject.activeSelf));
		Assert.All(game.iceCreamsInCone, c => Assert.False(c.gameObject.activeSelf));
		Pick(asked);
		Assert.Contains("GOOD CLICK", Printed());
	}
}
