using System.Collections;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

// The framework's rules that the games rest on, through its real classes in the engine stand-in.
public class EduUtilsTests : GameTest
{
	[Fact]
	public void RandomizerDrawsEachNumberOfItsBoundsOnceUntilReset()
	{
		var randomizer = new Randomizer(1, 3, false);
		int[] drawn = { randomizer.getRandom(false), randomizer.getRandom(false), randomizer.getRandom(false) };
		Assert.Equal(new[] { 1, 2, 3 }, drawn.OrderBy(n => n));
		Assert.Equal(drawn[2], randomizer.randomRule.getLastBlock());
		Assert.False(randomizer.randomRule.hasNumbersLeft());
		randomizer.randomRule.Reset();
		randomizer.randomRule.addBlock(1);
		randomizer.randomRule.addBlock(3);
		Assert.Equal(2, randomizer.getRandom(false));
		Assert.False(randomizer.randomRule.hasNumbersLeft());
	}

	[Fact]
	public void ObjectSequenceShowsOneChildEvenBeforeItWasActive()
	{
		var parent = new GameObject("parent");
		parent.SetActive(false);
		var sequence = new GameObject("sequence");
		sequence.transform.parent = parent.transform;
		new GameObject("a").transform.parent = sequence.transform;
		new GameObject("b").transform.parent = sequence.transform;
		ObjectSequence objects = sequence.AddComponent<ObjectSequence>();
		objects.setCurrentChildIndex(1);
		Assert.Equal("b", objects.CurrentChild.name);
		Assert.Equal(new[] { false, true }, objects.children.Select(c => c.activeSelf));
	}

	[Fact]
	public void MouseEventsTellOfAPressAndAClickOnlyWhileTheColliderIsOn()
	{
		var button = new GameObject("button");
		CircleCollider2D collider = button.AddComponent<CircleCollider2D>();
		string heard = "";
		button.GetOrAddComponent<MouseEventSystem>().MouseEvent += (target, type) => heard += target.name + " " + type + ";";
		Engine.Click(button);
		collider.enabled = false;
		Engine.Click(button);
		Assert.Equal("button MOUSE_DOWN;button CLICK;button SINGLECLICK;", heard);
	}

	[Fact]
	public void ParticleSystemCleanerSaysOnceThatTheEffectEndedThenIsGone()
	{
		var effect = new GameObject("effect");
		effect.AddComponent<ParticleSystem>().duration = 0.5f;
		int done = 0;
		effect.AddComponent<ParticleSystemCleaner>().ParticleSystemDone += target => done++;
		Engine.Wait(0.4f);
		Assert.Equal(0, done);
		Engine.Wait(1);
		Assert.Equal(1, done);
		Assert.True(effect == null);
	}

	[Fact]
	public void SoundPlaysForItsClipsLengthAndAgain()
	{
		SoundManager.reset();
		SoundManager sounds = SoundManager.getInstance();
		AudibleSound sound = sounds.Play(sounds.addSound(new AudioClip("hello", 1), "VOICE"));
		Engine.Wait(0.9f);
		Assert.True(sound.isPlaying);
		Engine.Wait(0.2f);
		Assert.False(sound.isPlaying);
		sound.Play();
		Assert.True(sound.isPlaying);
		Assert.Equal("(sound) hello\n(sound) hello\n", Printed());
	}

	[Fact]
	public void LifeHUDHidesALifeAtATime()
	{
		var hud = new GameObject("lives");
		new GameObject("life1").transform.parent = hud.transform;
		new GameObject("life2").transform.parent = hud.transform;
		LifeHUD lifes = hud.AddComponent<LifeHUD>();
		Assert.Equal(1, lifes.decreaseLifes());
		Assert.False(hud.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(0, lifes.decreaseLifes());
		Assert.False(hud.transform.GetChild(0).gameObject.activeSelf);
	}

	private class Ending : MainGameScript
	{
		public int ran;

		void Start()
		{
			StartCoroutine(Later());
			Invoke("Run", 0.5f);
			die(1);
		}

		IEnumerator Later()
		{
			yield return new WaitForSeconds(0.5f);
			ran++;
		}

		void Run() => ran++;
	}

	[Fact]
	public void DieEndsTheGameWithItsResult()
	{
		Ending game = new GameObject("game").AddComponent<Ending>();
		Engine.Wait(1);
		Assert.Equal(0, game.ran);
		Assert.False(game.enabled);
		Assert.Equal("GAME WON\n", Printed());
	}
}
