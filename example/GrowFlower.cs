/*
 * Builds the GrowFlower scene: a flower holding a rose and a tulip, each growing from seed to
 * bloom, three cloud buttons, three hidden rainclouds with rain and a bolt, crito and a listen
 * button; it has no lives HUD.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	public static GrowFlower GrowFlower()
	{
		GrowFlower game = Game<GrowFlower>();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.clickFX = Clip("click");
		game.speechFX = Clips("click-1-cloud", "click-2-clouds", "click-3-clouds");
		game.goodEffectPrefab = Effect("stars");
		game.cloudEffectPrefab = Effect("puff");
		game.reListenButton = Button("listen", 7, 4);
		game.crito = Sequence("crito", 5, -3, new[] { "crito-face", "crito-happy" });
		var flower = new GameObject("flower");
		flower.transform.position = new Vector3(0, -3, 0);
		// Each kind gives flower > rose > rose-growth > rose-seed to rose-bloom, with the growth
		// sequence sitting on the kind's picture and showing its seed.
		game.flowerSequences = new[] { "rose", "tulip" }.Select(kind => Sequence(kind + "-growth", 0, 0, new[] { "seed", "sprout", "bud", "bloom" }.Select(stage => kind + "-" + stage), Picture(kind, 0, 0, flower.transform).transform)).ToArray();
		// The flower's sequence is added after both pictures exist, so its children are rose and
		// tulip, in that order.
		game.flower = flower.AddComponent<ObjectSequence>();
		game.cloudsToClick = new GameObject[3];
		game.clouds = new ObjectSequence[3];
		game.rains = new GameObject[3];
		game.cloudThunderBolts = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			string n = (i + 1).ToString();
			// The cloud buttons step 1.5 apart, at x -7, -5.5 and -4.
			game.cloudsToClick[i] = Button("cloud" + n, i * 1.5f - 7, 1);
			// The rainclouds sit at x -2.4, 0 and 2.4 and start on plain.
			game.clouds[i] = Clickable(Sequence("raincloud" + n, i * 2.4f - 2.4f, 3, new[] { "raincloud" + n + "-plain", "raincloud" + n + "-storm" }));
			// The rain and the bolt hang from the storm cloud, the bolt's child where it strikes.
			Transform storm = game.clouds[i].children[1].transform;
			game.rains[i] = Picture("rain" + n, 0, -1.5f, storm);
			game.cloudThunderBolts[i] = Picture("bolt" + n, 0, 0, storm).transform;
			Picture("bolt" + n + "-strike", 0, -6, game.cloudThunderBolts[i]);
			game.cloudThunderBolts[i].gameObject.SetActive(false);
			game.rains[i].SetActive(false);
			game.clouds[i].gameObject.SetActive(false);
		}
		return game;
	}
}
