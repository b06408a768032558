/*
 * Voices a robot body part and waits for a click on a part whose object name contains the matching
 * bodyParts string. A correct click locks input and plays a six-step tween on that part. It then
 * asks again, or ends with die(1) once the body-part randomizer has no numbers left. A wrong click
 * costs a life and is recorded so the same part cannot cost another life in that question. It also
 * shows an angry head for a second, and zero lives ends with die(0). askedPart indexes both
 * bodyParts and speechFXClip, so the clips follow the same order.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils;
using DG.Tweening;

public class RobotClicker : MainGameScript
{
	#region fields
	public LifeHUD lifeHUD;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip[] speechFX;
	public ParticleSystemCleaner goodEffectPrefab;
	public ObjectSequence robotHead;
	public GameObject[] robotParts;
	public GameObject reListenButton;
	public bool canClick;
	
	/// <summary>
	/// Matched by substring against robot part names; the order must line up with speechFXClip and
	/// the randomizer range 0 to 3.
	/// </summary>
	private string[] bodyParts = new string[4] { "cap", "trunchi", "picior", "hand" };
	private Randomizer rndBodyPart;
	private int askedPart;
	/// <summary>
	/// Parts already clicked wrongly in the current question; putQ replaces the list each question.
	/// </summary>
	private List<GameObject> alreadyClicked;
	/// <summary>
	/// The running angry-head coroutine, or null once it has finished.
	/// </summary>
	private Coroutine angryRobotCoroutine;
	private SoundManager sManager;
	private SoundClip goodFXClip, badFXClip, bgClip;
	private SoundClip[] speechFXClip;
	private AudibleSound reListenSound;
	#endregion

	#region init
	void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		bgClip = sManager.addSound(bg, SoundCategory.BACKGROUND);
		bgClip.RelativeVolume = 0.126f;
		goodFXClip = sManager.addSound(goodFX, SoundCategory.SFX);
		badFXClip = sManager.addSound(badFX, SoundCategory.SFX);
		speechFXClip = new SoundClip[speechFX.Length];
		for (int i = 0; i < speechFX.Length; i++)
		{
			speechFXClip[i] = sManager.addSound(speechFX[i], SoundCategory.VOICE);
		}
		sManager.Play(bgClip).loop = true;
		
		
		foreach (GameObject robotPart in robotParts)
		{
			robotPart.GetOrAddComponent<MouseEventSystem>().MouseEvent += RobotPartClicked;
		}
		reListenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReListenButtonClicked;
		rndBodyPart = new Randomizer(0, 3, false);
		putQ();
	}
	#endregion

	#region callbacks
	void ReListenButtonClicked(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && canClick)
		{
			if (reListenSound != null)
			{
				if (!reListenSound.isPlaying)
				{
					reListenSound.Play();
				}
			}
			else
			{
				reListenSound = sManager.Play(speechFXClip[askedPart]);
			}
		}
	}
	
	void RobotPartClicked(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && canClick && !alreadyClicked.Contains(target))
		{
			// Contains is a substring test, so every part whose name includes the asked string is
			// accepted, such as more than one leg or hand.
			if (target.name.Contains(bodyParts[askedPart]))
			{
				// Input stays locked while the animation plays; putQ re-enables it.
				canClick = false;
				Debug.Log("GOOD CLICK");
				sManager.Play(goodFXClip);
				int tempIndex = Array.IndexOf(robotParts, target);
				StartCoroutine(MoveGoodBodyPart(bodyParts[askedPart],tempIndex));
			}
			else
			{
				Debug.Log("BAD CLICK");
				sManager.Play(badFXClip);
				alreadyClicked.Add(target);
				// Stopping the previous run makes each wrong click show the angry face for a full
				// second again.
				if (angryRobotCoroutine != null)
				{
					StopCoroutine(angryRobotCoroutine);
				}
				if (lifeHUD.decreaseLifes() == 0)
				{
					canClick = false;
					Debug.Log("END GAME BAD");
					die(0);
				}
				else
				{
					angryRobotCoroutine = StartCoroutine(BadRobotHead());
				}
			}
		}
	}

	/// <summary>
	/// Each case tweens a part six times, waiting the tween time plus 0.01 s between steps; the
	/// first step is shorter and the last returns the part to rest. The cap and trunk use fixed
	/// indices 0 and 1, while legs and hands use the clicked index, mirrored for indices 2 and 5.
	/// </summary>
	IEnumerator MoveGoodBodyPart(string bodyPart,int index)
	{
		switch (bodyPart)
		{
			case "cap":
				Vector3 rotateCapVector = new Vector3(0, 0, -20);
				float capSpeed = 0.15f;
				for (int i = 0; i < 6; i++)
				{
					if (i == 5)
					{
						rotateCapVector = Vector3.zero;
						capSpeed = 0.15f;
					}
					// Negating before each tween gives z rotations 20, -20, 20, -20, 20, then 0 on
					// the last step, since zero stays zero.
					rotateCapVector *= -1;
					robotParts[0].transform.DORotate(rotateCapVector, capSpeed).SetEase(Ease.Linear);
					yield return new WaitForSeconds(capSpeed + 0.01f);
					if (i == 0)
					{
						capSpeed = 0.3f;
					}
				}
				break;
			case "trunchi":
				float yCoord = -1.81f;
				float trunchiSpeed = 0.08f;
				for (int i = 0; i < 6; i++)
				{
					if (i == 5)
					{
						yCoord = -1.48f;
						trunchiSpeed = 0.25f;
					}
					robotParts[1].transform.DOMoveY(yCoord, trunchiSpeed).SetEase(Ease.Linear);
					// Toggles between -1.33 and -1.81, so heights run -1.81, -1.33, -1.81, -1.33,
					// -1.81, then -1.48 on the final step.
					yCoord = yCoord == -1.33f ? -1.81f : -1.33f;
					yield return new WaitForSeconds(trunchiSpeed + 0.01f);
					if (i == 0)
					{
						trunchiSpeed = 0.25f;
					}
				}
				break;
			case "picior":
				float zCoord = 45;
				if (index == 2)
				{
					zCoord *= -1;
				}
				Vector3 piciorVector = new Vector3(0, 0, zCoord);
				float piciorSpeed = 0.15f;
				for (int i = 0; i < 6; i++)
				{
					if (i == 5)
					{
						piciorVector = Vector3.zero;
						piciorSpeed = 0.3f;
					}
					robotParts[index].transform.DORotate(piciorVector, piciorSpeed).SetEase(Ease.Linear);
					// Alternates between zCoord and 0: 45, 0, 45, 0, 45, then 0 on the last step
					// (-45 for index 2).
					piciorVector.z = piciorVector.z == 0 ? zCoord : 0;
					yield return new WaitForSeconds(piciorSpeed + 0.01f);
					if (i == 0)
					{
						piciorSpeed = 0.3f;
					}
					
				}
				break;
			case "hand":
				float zHandCoord = 45;
				if (index == 5)
				{
					zHandCoord *= -1;
				}
				Vector3 handVector = new Vector3(0, 0, zHandCoord);
				float handSpeed = 0.15f;
				for (int i = 0; i < 6; i++)
				{
					if (i == 5)
					{
						handVector = Vector3.zero;
						handSpeed = 0.3f;
					}
					robotParts[index].transform.DORotate(handVector, handSpeed).SetEase(Ease.Linear);
					// Same alternation as the leg, with the sign flipped for index 5.
					handVector.z = handVector.z == 0 ? zHandCoord : 0;
					yield return new WaitForSeconds(handSpeed + 0.01f);
					if (i == 0)
					{
						handSpeed = 0.3f;
					}
				}
				break;
		}
		// After the animation, the game ends once the randomizer reports no numbers left;
		// otherwise the next part is asked.
		if (!rndBodyPart.randomRule.hasNumbersLeft())
		{
			Debug.Log("END GAME GOOD");
			die(1);
		}
		else
		{
			putQ();
		}
	}
	
	IEnumerator BadRobotHead()
	{
		// Child 1 is shown for one second, then child 0 again.
		robotHead.setCurrentChildIndex(1);
		yield return new WaitForSeconds(1);
		robotHead.setCurrentChildIndex(0);
		angryRobotCoroutine = null;
	}
	#endregion

	#region methods
	void putQ()
	{
		// A fresh list clears wrong-click marks from the previous question.
		alreadyClicked = new List<GameObject>();
		askedPart = rndBodyPart.getRandom(false);
		Debug.Log("Body part to click: " + bodyParts[askedPart]);
		reListenSound = sManager.Play(speechFXClip[askedPart]);
		canClick = true;
	}
	#endregion
}
