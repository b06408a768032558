using System;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class FishEatingFishTests : GameTest
{
	// The size of hungry fish it takes to eat the fish, as its look tells (fish_<size>_<n>).
	private static int Size(GameObject fish) => int.Parse(fish.GetComponent<ObjectSequence>().CurrentChild.name.Split('_')[1]);

	// Keeps the mouse on the nearest fish of a size wanted.
	private string Chase(FishEatingFish game, Func<int, bool> wanted, string until) => SteerUntil(until, () =>
	{
		Vector3 hungry = game.hungryFish.transform.position;
		GameObject fish = Engine.Objects.Where(o => o.name == "fish(Clone)" && wanted(Size(o))).OrderBy(o => Vector3.Distance(o.transform.position, hungry)).FirstOrDefault();
		return fish?.transform.position ?? hungry;
	});

	[Fact]
	public void WonByEatingFishNoBiggerThanItself()
	{
		FishEatingFish game = Scenes.FishEatingFish();
		game.fishToEat = 3;
		Assert.Contains("GAME WON", Chase(game, size => size <= game.hungryFish.CurrentChildIndex, "GAME WON"));
	}

	[Fact]
	public void ScaredAwayByABiggerFish()
	{
		FishEatingFish game = Scenes.FishEatingFish();
		Assert.Contains("(sound) eek\nSCARED BY BIG FISH", Chase(game, size => size > game.hungryFish.CurrentChildIndex, "SCARED"));
		Assert.False(game.hungryFishController.canMove);
		Assert.Equal("hungry-small", game.hungryFish.CurrentChild.name);
	}
}
