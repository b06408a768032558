/*
 * Runs a pairs game on four items showing two values twice each; the player selects two items, and
 * a match makes both shrink away. Selected items pulse with a yoyo scale tween. The second
 * selection locks input while doCheck compares the two after a delay. Clearing all pairs starts
 * another round until toAsk rounds are played, and a mismatch costs a life.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Visual;
using EduUtils.Common;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Sound;

public class ClickerGame : EduUtils.Interface.MainGameScript
{
	public int toAsk = 3;
	public LifeHUD lifeHUD;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip clickFX;
	public ObjectSequence[] items;

	private int asked;
	private bool canClick;
	private int nr1, nr2;
	private Randomizer pairRandom;
	private GameObject currentSelection;
	private int answered;
	private SoundManager sManager;
	private SoundClip goodFXClip, badFXClip, clickFXClip, bgClip;

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance();
		bgClip = sManager.addSound (bg, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		clickFXClip = sManager.addSound (clickFX, "SFX");

		sManager.Play (bgClip).loop = true;

		pairRandom = new Randomizer (items[0].children, false);

		putQ ();
		// Handlers go on each child, so the click target is the child object, and doCheck matches
		// by comparing child names.
		foreach (ObjectSequence item in items) {
			foreach (GameObject child in item.children) {
				child.AddComponent<MouseEventSystem>().MouseEvent += doItemClick;
			}
		}
	}

	private void doItemClick (GameObject target, EduUtils.Events.MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN && canClick) {
			// Clicking the selected item again deselects it by stopping its pulse.
			if (currentSelection == target) {
				sManager.Play (clickFXClip);
				target.gameObject.transform.DOKill();
				target.transform.localScale = Vector3.one;
				currentSelection = null;
			}
			else {
				sManager.Play (clickFXClip);
				target.transform.DOScale(1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
				if (currentSelection == null) currentSelection = target;
				else {
					canClick = false;
					StartCoroutine(doCheck(target, currentSelection, 0.75f));
					currentSelection = null;
				}
			}
		}
	}

	private IEnumerator doCheck(GameObject target1, GameObject target2, float delay) {
		yield return new WaitForSeconds(delay);
		foreach (ObjectSequence item in items) {
			// Matched children stay at zero scale, so only items still in play get their pulse
			// stopped and their scale restored.
			if (item.CurrentChild.transform.localScale != Vector3.zero) {
				item.CurrentChild.gameObject.transform.DOKill();
				item.CurrentChild.transform.localScale = Vector3.one;
			}
		}
		if (target1.name == target2.name) {
			Debug.Log ("good click");
			sManager.Play (goodFXClip);
			++answered;
			target1.transform.DOScale (0f, 0.5f);
			target2.transform.DOScale (0f, 0.5f);
			yield return new WaitForSeconds (0.5f);
			// With four items, two matches complete the round.
			if (answered == items.Length/2) {
				if (asked < toAsk) putQ();
				else {
					Debug.Log("End game good!");
					die(1);
				}
			}
			else canClick = true;
		}
		else {
			Debug.Log ("bad click");
			canClick = true;
			sManager.Play (badFXClip);
			if (lifeHUD.decreaseLifes () == 0) {
				Debug.Log ("END GAME BAD");
				die (0);
			}
		}
	}

	private void putQ() {
		answered = 0;
		nr1 = pairRandom.getRandom(false);
		nr2 = pairRandom.getRandom(false);

		// Each value appears twice before shuffling, so items can have no more than four entries.
		int[] vals = new int[]{nr1, nr1, nr2, nr2};
		ArrayUtils.randomize (ref vals);
		for (int i=0; i<items.Length; ++i) {
			items[i].setCurrentChildIndex(vals[i]);
		}

		canClick = true;
		++asked;
	}
}
