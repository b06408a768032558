/*
 * Runs rounds in which a butterfly shows a color and the player clicks the flower of that color.
 * putQ colors the butterfly and the flowers, then flies the butterfly up and enables clicks when
 * it arrives. A correct click flies the butterfly onto the flower and plays a particle effect.
 * Once the effect finishes, the next round starts, or the game ends after toAsk rounds. Each wrong
 * flower costs one life, once per round.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Common;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Sound;

public class FlowerButterfly : EduUtils.Interface.MainGameScript
{
	public int toAsk = 5;
	public LifeHUD lifeHUD;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public ParticleSystemCleaner goodEffectPrefab;
	public ObjectSequence butterfly;
	public ObjectSequence[] flowers;
	public bool canClick;

	private TimeCalculator timeCalc = new TimeCalculator(1f, 0.25f);
	private Randomizer rndColor;
	private int goodColor;
	private List<GameObject> alreadyClicked;
	private int asked, lastFlowerIndex = -1, lastColor = -1;
	private Vector3 butterflyInitialPos;
	private SoundManager sManager;
	private SoundClip goodFXClip, badFXClip, bgClip;

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance();
		bgClip = sManager.addSound (bg, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");

		sManager.Play (bgClip).loop = true;

		foreach (ObjectSequence flower in flowers) {
			flower.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += FlowerClicked;
		}
		rndColor = new Randomizer(butterfly.children, false);
		butterflyInitialPos = butterfly.transform.position;
		putQ ();
	}

	private void FlowerClicked(GameObject target, MouseEventType type) {
		// putQ rebuilds alreadyClicked, so a wrong flower can only cost one life per round.
		if (type == MouseEventType.MOUSE_DOWN && canClick && !alreadyClicked.Contains(target)) {
			if (target.GetComponent<ObjectSequence>().CurrentChildIndex == goodColor) {
				// Clicks stay off until the next round's butterfly finishes flying up.
				canClick = false;
				Debug.Log("GOOD CLICK");
				sManager.Play (goodFXClip);
				// time and tween for flying
				float time = timeCalc.calcTime(butterfly.transform.position, target.transform.position);
				butterfly.transform.DOMove(target.transform.position, time).SetEase(Ease.Linear).OnComplete(DoEffect);
			}
			else {
				Debug.Log("BAD CLICK");
				sManager.Play (badFXClip);
				alreadyClicked.Add(target);
				// scade viata
				if (lifeHUD.decreaseLifes() == 0) {
					canClick = false;
					Debug.Log("END GAME BAD");
					die (0);
				}
			}
		}
	}

	private void DoEffect () {
		Instantiate(goodEffectPrefab, butterfly.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
		butterfly.gameObject.SetActive(false);
	}

	private void GoodEffectDone(ParticleSystemEvent target) {
		if (asked >= toAsk) {
			Debug.Log("END GAME GOOD");
			die (1);
		}
		else {
			butterfly.transform.position = butterflyInitialPos;
			butterfly.gameObject.SetActive(true);
			// putQ
			putQ ();
		}
	}

	private void putQ() {
		// asked counts rounds started, so with toAsk = 5 the fifth correct answer ends the game in
		// GoodEffectDone.
		++asked;
		alreadyClicked = new List<GameObject>();
		// The new target color is never the previous round's one.
		do {
			if (!rndColor.randomRule.hasNumbersLeft()) rndColor.randomRule.Reset();
			goodColor = rndColor.getRandom(false);
		}while (goodColor == lastColor);
		lastColor = goodColor;
		butterfly.setCurrentChildIndex(goodColor);
		int stayingFlowerIndex;
		do {
			// Random.Range with ints excludes the upper bound, so the correct flower is index 0, 1
			// or 2, never the same slot as last round.
			stayingFlowerIndex = Random.Range(0,3);
		}while(stayingFlowerIndex == lastFlowerIndex);
		lastFlowerIndex = stayingFlowerIndex;
		// The pool is reset so distractor draws start fresh. Any draw equal to goodColor is
		// rejected, leaving exactly one flower in the target color.
		rndColor.randomRule.Reset();
		for (int i=0;i<flowers.Length;++i) {
			if (i==stayingFlowerIndex) flowers[i].setCurrentChildIndex(goodColor);
			else {
				int selectedIndex;
				do {
					if (!rndColor.randomRule.hasNumbersLeft()) rndColor.randomRule.Reset();
					selectedIndex = rndColor.getRandom(false);
				}while(selectedIndex == goodColor);
				flowers[i].setCurrentChildIndex(selectedIndex);
			}
		}
		Debug.Log("Flower to click: "+flowers[stayingFlowerIndex].CurrentChild.name);

		float timeToFly = timeCalc.calcTime(butterfly.transform.position, new Vector3(butterfly.transform.position.x,4.33f,butterfly.transform.position.z));
		butterfly.transform.DOMoveY(4.33f, timeToFly).SetEase(Ease.Linear).OnComplete(() => {canClick = true;});
	}

}
