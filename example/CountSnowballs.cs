public static partial class Scenes
{
	public static CountSnowballs CountSnowballs()
	{
		string[] digits = { "digit-1", "digit-2" };

		CountSnowballs game = Game<CountSnowballs>();
		game.lifeHUD = Lives();
		game.bg = Clip("winter-music", 60);
		game.goodFX = Clip("hit");
		game.badFX = Clip("oops");
		game.goodEffectPrefab = Effect("stars");
		// Both numbers start on digit-1, with the collider on each sequence itself.
		game.numbers = new[] { Clickable(Sequence("number-left", -3, -4, digits)), Clickable(Sequence("number-right", 3, -4, digits)) };
		game.point = Sequence("dots", 0, 3, new[] { "one-dot", "two-dots" });
		game.snowball = Sequence("snowball", 0, -5, new[] { "snowball-flying", "snowball-at-you", "splash-on-screen", "splash-on-crito" });
		// The snowball starts hidden at y -5 on its first picture, snowball-flying.
		game.snowball.gameObject.SetActive(false);
		game.critoTransform = Picture("crito", 0, -7).transform;
		// Picture gives only a SpriteRenderer, so the Animator is added here on crito's object.
		game.critoAnimator = game.critoTransform.gameObject.AddComponent<UnityEngine.Animator>();
		return game;
	}
}
