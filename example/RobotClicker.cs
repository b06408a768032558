public static partial class Scenes
{
	public static RobotClicker RobotClicker()
	{
		RobotClicker game = Game<RobotClicker>();
		game.lifeHUD = Lives();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.badFX = Clip("oops");
		game.speechFX = Clips("click-the-cap", "click-the-body", "click-a-leg", "click-a-hand");
		game.goodEffectPrefab = Effect("stars");
		game.robotHead = Sequence("head", 0, 2, new[] { "face", "angry-face" });
		// Six clickable parts in the order cap, body, left and right leg, left and right hand; the
		// four speech clips name a cap, the body, a leg and a hand.
		game.robotParts = new[] { Button("cap", 0, 3.2f), Button("trunchi", 0, -1.48f), Button("picior-left", -0.7f, -3.5f), Button("picior-right", 0.7f, -3.5f), Button("hand-left", -2, -1), Button("hand-right", 2, -1) };
		game.reListenButton = Button("listen", 7, 4);
		return game;
	}
}
