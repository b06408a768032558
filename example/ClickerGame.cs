/*
 * Builds the ClickerGame scene: four items at x -4.5, -1.5, 1.5 and 4.5, each showing one of six
 * animals.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	public static ClickerGame ClickerGame()
	{
		string[] kinds = { "cat", "dog", "cow", "pig", "duck", "frog" };
		ClickerGame game = Game<ClickerGame>();
		game.lifeHUD = Lives();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.badFX = Clip("oops");
		game.clickFX = Clip("tap");
		game.items = new ObjectSequence[4];
		for (int i = 0; i < game.items.Length; i++)
		{
			game.items[i] = Sequence("item" + (i + 1), i * 3 - 4.5f, 0, kinds);
			// The collider goes on each child picture, not on the sequence, so a click lands on
			// the animal shown.
			foreach (GameObject kind in game.items[i].children)
			{
				Clickable(kind);
			}
		}
		return game;
	}
}
