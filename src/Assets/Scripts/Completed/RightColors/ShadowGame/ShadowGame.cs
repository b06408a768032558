/*
 * Runs rounds in which one object's half is shown and the player clicks the matching shadow among
 * four. putQ picks the object, fills the shadows with it plus three other objects in shuffled
 * order, and enables clicks. A correct click swaps in the full object and plays an effect. When
 * the effect ends, the next round starts, or the game ends after toAsk rounds. Each wrong shadow
 * costs one life, once per round.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;

public class ShadowGame : EduUtils.Interface.MainGameScript
{
	public int toAsk = 5;
	public int asked;
	public LifeHUD lifeHUD;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public ParticleSystemCleaner goodEffectPrefab;
	public ObjectSequence[] shadows;
	public ObjectSequence halfs;
	public ObjectSequence fullObject;
	
	private bool canClick;
	private Randomizer objectRandom;
	private List<GameObject> alreadyClicked;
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

		objectRandom = new Randomizer(halfs.children, false);
		foreach (ObjectSequence shadow in shadows) {
			shadow.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doShadowClick;
		}
		putQ ();
	}

	private void doShadowClick(ObjectSequence target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN && canClick && !alreadyClicked.Contains(target.gameObject)) {
			// A shadow is correct when it shows the same child index as the half.
			if (target.CurrentChildIndex == halfs.CurrentChildIndex) {
				canClick = false;
				Debug.Log("good click!");
				sManager.Play (goodFXClip);
				target.gameObject.SetActive(false);
				halfs.gameObject.SetActive(false);
				fullObject.gameObject.SetActive(true);
				fullObject.setCurrentChildIndex(target.CurrentChildIndex);
				Instantiate(goodEffectPrefab, fullObject.transform.position, Quaternion.identity).ParticleSystemDone += goodEffectDone;
			}
			else {
				Debug.Log("bad click!");
				sManager.Play (badFXClip);
				alreadyClicked.Add (target.gameObject);
				if (lifeHUD.decreaseLifes() == 0) {
					canClick = false;
					Debug.Log("END GAME BAD");
					die (0);
				}
			}
		}
	}

	private void goodEffectDone(ParticleSystemEvent target) {
		if (asked < toAsk) putQ ();
		else {
			Debug.Log("end game good!");
			die (1);
		}
	}

	private void putQ() {
		alreadyClicked = new List<GameObject>();
		fullObject.gameObject.SetActive(false);
		halfs.gameObject.SetActive(true);
		halfs.setCurrentChildIndex(objectRandom.getRandom(false));
		Randomizer errorRandom = new Randomizer(halfs.children, false);
		// Blocking the index returned by getLastBlock keeps the three distractors different from
		// the correct object; that same index fills the fourth slot.
		errorRandom.randomRule.addBlock (objectRandom.randomRule.getLastBlock());
		int[] idxs = new int[]{errorRandom.getRandom(false), errorRandom.getRandom(false), errorRandom.getRandom(false), objectRandom.randomRule.getLastBlock()};
		ArrayUtils.randomize (ref idxs);
		// idxs holds four entries, so shadows can have no more than four. Shadows hidden by the
		// last correct click are reactivated here.
		for (int i=0;i<shadows.Length;++i) {
			if (!shadows[i].gameObject.activeSelf) shadows[i].gameObject.SetActive(true);
			shadows[i].setCurrentChildIndex(idxs[i]);
		}
		canClick = true;
		// asked is counted after setup, so with toAsk = 5, goodEffectDone ends the game after the
		// fifth correct answer.
		++asked;
	}
}
