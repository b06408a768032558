/*
 * Builds the MatchPotCovers scene: three hidden bubble pictures, a pot of eight kinds each holding
 * a hidden lid, and three clickable covers each showing one of eight lids.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public static MatchPotCovers MatchPotCovers()
	{
		MatchPotCovers game = Game<MatchPotCovers>();
		game.lifeHUD = Lives();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.badFX = Clip("oops");
		game.goodEffectPrefab = Effect("stars");
		game.bubblesEffectPrefabs = new[] { "bubbles-small", "bubbles", "bubbles-big" }.Select(name => Picture(name, 0, -1)).ToArray();
		game.bubblesEffectPrefabs.ToList().ForEach(bubbles => bubbles.SetActive(false));
		int[] kinds = Enumerable.Range(1, 8).ToArray();
		game.pot = Sequence("pot", 0, -2, kinds.Select(kind => "pot" + kind));
		foreach (GameObject pot in game.pot.children)
		{
			Picture(pot.name + "-lid", 0, 1, pot.transform).SetActive(false);
		}
		// Cover n sits at x = 4n - 8, so -4, 0 and 4, and starts on lid kind 1.
		game.covers = Enumerable.Range(1, 3).Select(n => Clickable(Sequence("cover" + n, n * 4 - 8, 2, kinds.Select(kind => $"cover{n}-lid{kind}")))).ToArray();
		return game;
	}
}
