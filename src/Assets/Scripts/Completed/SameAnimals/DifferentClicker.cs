/*
 * Runs rounds in which every animal shows the same species except one, and the player clicks the
 * odd one out. putQ picks both species and the odd position. A correct click plays an effect and
 * runs doNet, which drops a net onto the animal. The next round then starts, or the game ends
 * after toAsk rounds. Each wrong animal costs one life, once per round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Common;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Sound;

public class DifferentClicker : EduUtils.Interface.MainGameScript
{
	public int toAsk = 3;
	public LifeHUD lifeHUD;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public ParticleSystemCleaner goodEffectPrefab;
	public ObjectSequence[] animals;
	public ObjectSequence netPrefab;
	public float spawnY;

	private int asked;
	private List<ObjectSequence> badClicks;
	private Randomizer animalRandom, badPositionRandom;
	private bool canClick;
	private int badAnimalIndex;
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

		foreach (ObjectSequence animal in animals) {
			animal.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doClick;
		}
		animalRandom = new Randomizer(animals[0].children, false);
		// Odd-one-out positions are drawn from this pool, which putQ rebuilds when it reports no
		// numbers left.
		badPositionRandom = new Randomizer(animals, false);
		putQ ();
	}
	
	private void doClick(ObjectSequence target, EduUtils.Events.MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN && canClick) {
			if (target.CurrentChildIndex == badAnimalIndex) {
				Debug.Log("good click");
				sManager.Play (goodFXClip);
				canClick = false;
				Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
				StartCoroutine(doNet(target));
			}
			else {
				if (!badClicks.Contains(target)) {
					badClicks.Add(target);
					Debug.Log("bad click!");
					sManager.Play (badFXClip);
					if (lifeHUD.decreaseLifes() == 0) {
						canClick = false;
						Debug.Log("END GAME BAD");
						die(0);
					}
				}
			}
		}
	}

	private IEnumerator doNet(ObjectSequence target) {
		// The net starts at spawnY above the animal and reaches its current child in 0.5 seconds.
		// It switches to child 1 at 0.4 seconds and child 2 at 0.6, and the round moves on 1.1
		// seconds after the click.
		ObjectSequence net = Instantiate(netPrefab, new Vector3(target.transform.position.x, spawnY, 0), Quaternion.identity);
		net.transform.DOMove(target.CurrentChild.transform.position, 0.5f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(0.4f);
		net.setCurrentChildIndex(1);
		yield return new WaitForSeconds(0.2f);
		net.setCurrentChildIndex(2);
		yield return new WaitForSeconds(0.5f);
		if (asked < toAsk) {
			putQ ();
			Destroy(net.gameObject);
		}
		else {
			canClick = false;
			Debug.Log("end game good!");
			die(1);
		}
	}

	private void putQ() {
		Randomizer random = new Randomizer (animals[0].children, false);
		int currentIndex = animalRandom.getRandom(false);
		// A fresh randomizer with the shared species blocked makes the odd animal differ from the
		// others.
		random.randomRule.addBlock (currentIndex);
		badAnimalIndex = random.getRandom(false);
		if (!badPositionRandom.randomRule.hasNumbersLeft ()) badPositionRandom = new Randomizer(animals, false);

		foreach (ObjectSequence animal in animals) {
			animal.setCurrentChildIndex (currentIndex);
		}
		animals[badPositionRandom.getRandom(false)].setCurrentChildIndex (badAnimalIndex);
		badClicks = new List<ObjectSequence>();
		++asked;
		canClick = true;
	}
}
