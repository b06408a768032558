/*
 * Runs a pair-matching game in rounds. Creatures are laid out as index pairs (2i, 2i+1) that share
 * a randomly drawn sprite child and sit at spaced random positions, while the monster tweens back
 * and forth. Clicks select, deselect, match by child name or mismatch. A match disables both
 * creatures, draws a dotted line and hides them after a delay; a mismatch costs a life, and zero
 * lives ends with die(0). Each hidden pair triggers a round-end check by index partners, which
 * ends with die(1) once toAsk rounds have started, or else clears leftovers and calls putQ again
 * after one second.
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

public class AmobaeUniter : MainGameScript
{
	#region fields
	public LifeHUD lifeHUD;
	public float monsterMoveSpeed = 5;
	/// <summary>
	/// Round count: putQ increments asked at the start of each round and the round-end check tests
	/// asked &gt;= toAsk, so 6 means six rounds are played.
	/// </summary>
	public int toAsk = 6;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip bamfFX;
	public AudioClip clickFX;
	public ParticleSystemCleaner goodEffectPrefab;
	public ParticleSystemCleaner poofEffectPrefab;
	public GameObject monster;
	public Transform[] monsterMovePositions;
	public ObjectSequence[] creatures;
	public ObjectSequence[] creatureFaces;
	public GameObject dotPrefab;

	/// <summary>
	/// Set true by putQ once a round is laid out and false when the game ends; CreatureClicked
	/// ignores clicks while it is false.
	/// </summary>
	public bool canClick;
	private Randomizer rndColor;
	/// <summary>
	/// First creature of a pending pair selection, or null when none is held; its current sprite is
	/// drawn at alpha 0.7 while held.
	/// </summary>
	private ObjectSequence clickedCreature;
	private int asked = 0;
	private SoundManager sManager;
	private SoundClip goodFXClip, badFXClip, bamfFXClip, clickFXClip, bgClip;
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
		bamfFXClip = sManager.addSound(bamfFX, SoundCategory.SFX);
		clickFXClip = sManager.addSound(clickFX, SoundCategory.SFX);
		
		sManager.Play(bgClip).loop = true;

		foreach (ObjectSequence creature in creatures)
		{
			// Clicks on every creature go to CreatureClicked, which finds the creature from the
			// event's GameObject.
			creature.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += CreatureClicked;
		}
		// Child indices are drawn from the first creature's children and then applied to every
		// creature, so all creatures need the same child list in the same order.
		rndColor = new Randomizer(creatures[0].children,false);
		putQ();
	}
	#endregion

	#region callbacks
	void CreatureClicked(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && canClick)
		{
			ObjectSequence tempCreature = target.GetComponent<ObjectSequence>();
			if (clickedCreature == null)
			{
				clickedCreature = tempCreature;
				SpriteRenderer sRenderer = clickedCreature.CurrentChild.GetComponent<SpriteRenderer>();
				sRenderer.color = new Color(sRenderer.color.r, sRenderer.color.g, sRenderer.color.b, 0.7f);
				sManager.Play(clickFXClip);
			}
			else if (clickedCreature.gameObject == target)
			{
				// Clicking the held creature again cancels the selection and restores full
				// opacity.
				SpriteRenderer sRenderer = clickedCreature.CurrentChild.GetComponent<SpriteRenderer>();
				sRenderer.color = new Color(sRenderer.color.r, sRenderer.color.g, sRenderer.color.b, 1);
				clickedCreature = null;
				sManager.Play(clickFXClip);
			}
			else if (clickedCreature.CurrentChild.name == tempCreature.CurrentChild.name)
			{
				// A different creature whose current child has the same name counts as a match,
				// even when it is not the index partner.
				Debug.Log("MATCH FOUND");
				sManager.Play(goodFXClip);
				SpriteRenderer clickedCreatureRenderer = clickedCreature.CurrentChild.GetComponent<SpriteRenderer>();
				clickedCreatureRenderer.color = new Color(clickedCreatureRenderer.color.r, clickedCreatureRenderer.color.g, clickedCreatureRenderer.color.b, 0.5f);
				SpriteRenderer targetRenderer = tempCreature.CurrentChild.GetComponent<SpriteRenderer>();
				targetRenderer.color = new Color(targetRenderer.color.r, targetRenderer.color.g, targetRenderer.color.b, 0.5f);
				
				Vector3 currentPos = clickedCreature.transform.position;
				Vector3 targetPos = target.transform.position;
				Vector3 tempPos;
				List<GameObject> dots = new List<GameObject>();
				// Places a dot every 0.5 units from the first creature toward the target and stops
				// once a dot lies within 0.5 of the target. For a 2.2 unit gap, dots land at 0.5,
				// 1.0, 1.5 and 2.0 (0.2 left), so four dots. The do-while always places at least
				// one.
				float dist = 0;
				do
				{

					dist += 0.5f;
					tempPos = LerpByDistance(currentPos, targetPos, dist);
					GameObject dot = Instantiate(dotPrefab, tempPos, Quaternion.identity);
					dot.transform.LookAt2D(targetPos);
					dots.Add(dot);
				}
				while(Vector3.Distance(tempPos, targetPos) > 0.5f);
				
				// Colliders are turned off so the pair cannot be clicked during the 1.5 second
				// delay, and face 1 shows until then; HideCreatures restores both after
				// deactivating the objects.
				target.GetComponent<CircleCollider2D>().enabled = false;
				clickedCreature.gameObject.GetComponent<CircleCollider2D>().enabled = false;
				int clickedIndex = Array.IndexOf(creatures, clickedCreature);
				creatureFaces[clickedIndex].setCurrentChildIndex(1);
				int targetIndex = Array.IndexOf(creatures, tempCreature);
				creatureFaces[targetIndex].setCurrentChildIndex(1);
				Instantiate(goodEffectPrefab, clickedCreature.transform.position,Quaternion.identity);
				Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
				StartCoroutine(HideCreatures(dots, clickedCreatureRenderer, targetRenderer,clickedCreature.gameObject,clickedIndex,target,targetIndex,1.5f));
				// Cleared at once so the next click starts a fresh selection, while the hide
				// coroutine keeps its own references.
				clickedCreature = null;
				
				
			}
			else
			{
				// Mismatch: only the held selection is released; the second creature is never
				// highlighted.
				Debug.Log("BAD MATCH");
				sManager.Play(badFXClip);
				SpriteRenderer sRenderer = clickedCreature.CurrentChild.GetComponent<SpriteRenderer>();
				sRenderer.color = new Color(sRenderer.color.r, sRenderer.color.g, sRenderer.color.b, 1);
				clickedCreature = null;
				if (lifeHUD.decreaseLifes() == 0)
				{
					canClick = false;
					Debug.Log("END GAME BAD");
					// Stops the monster tween loop so its OnComplete does not start another leg
					// after the game ends.
					monster.transform.DOKill();
					die(0);
				}
			}
		}
	}
	//A is origin, B is destination, x is the distance between A and marker
	public Vector3 LerpByDistance(Vector3 A, Vector3 B, float x)
	{
		// Moves x units from A along the unit direction to B, not a fraction of the distance.
		// A=(0,0,0), B=(3,4,0), x=0.5 gives (0.3,0.4,0). An x larger than the distance from A to B
		// overshoots B.
		Vector3 P = x * Vector3.Normalize(B - A) + A;
		return P;
	}

	/// <summary>
	/// Runs after the match delay. It removes the dots, deactivates both creatures, resets their
	/// faces to 0, and restores colliders and alpha so the objects are ready when RestartGame
	/// reactivates them. It then checks whether the round is over.
	/// </summary>
	IEnumerator HideCreatures(List<GameObject> dots,SpriteRenderer clickedCreatureRenderer, SpriteRenderer targetRenderer,GameObject tempClicked,int clickedIndex, GameObject target, int targetIndex,float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		foreach (GameObject go in dots)
		{
			Destroy(go);
		}
		dots.Clear();
		tempClicked.SetActive(false);
		creatureFaces[clickedIndex].setCurrentChildIndex(0);
		tempClicked.GetComponent<CircleCollider2D>().enabled = true;
		target.SetActive(false);
		creatureFaces[targetIndex].setCurrentChildIndex(0);
		target.GetComponent<CircleCollider2D>().enabled = true;
		clickedCreatureRenderer.color = new Color(clickedCreatureRenderer.color.r, clickedCreatureRenderer.color.g, clickedCreatureRenderer.color.b, 1);
		targetRenderer.color = new Color(targetRenderer.color.r, targetRenderer.color.g, targetRenderer.color.b, 1);
		CheckIfRoundEnd();
	}
	
	private void CheckIfRoundEnd()
	{
		// The round continues while any active creature's index partner (0 with 1, 3 with 2, 4
		// with 5) is also active; an even number of creatures is assumed, since with an odd count
		// the last even index would look past the end.
		bool endRound = true;
		for (int i = 0; i < creatures.Length; i++)
		{
			if (creatures[i].gameObject.activeSelf)
			{
				int targetIndex = i % 2 == 0 ? i + 1 : i - 1;
				if (creatures[targetIndex].gameObject.activeSelf)
				{
					endRound = false;
					break;
				}
			}
		}
		if(endRound)
		{
			monster.transform.DOKill();
			// A creature still selected at round end is released so its alpha does not carry into
			// the next round.
			if (clickedCreature != null)
			{
				SpriteRenderer sRenderer = clickedCreature.CurrentChild.GetComponent<SpriteRenderer>();
				sRenderer.color = new Color(sRenderer.color.r, sRenderer.color.g, sRenderer.color.b, 1);
				clickedCreature = null;
			}
			if (asked >= toAsk)
			{
				Debug.Log("END GAME GOOD");
				canClick = false;
				die(1);
			}
			else
			{
				foreach(ObjectSequence child in creatures)
				{
					// A creature still active here has no active partner; it vanishes with a poof
					// and sound before the restart one second later.
					if (child.gameObject.activeSelf)
					{
						child.gameObject.SetActive(false);
						sManager.Play(bamfFXClip);
						Instantiate(poofEffectPrefab, child.transform.position, Quaternion.identity);
					}
				}
				Invoke("RestartGame", 1);
			}
		}
	}

	void RestartGame()
	{
		foreach (ObjectSequence child in creatures)
		{
			child.gameObject.SetActive(true);
		}
		// Resetting lets the sprite randomizer draw from its full pool again for the new layout.
		rndColor.randomRule.Reset();
		putQ();
	}
	#endregion

	#region methods
	private void putQ()
	{
		// asked counts rounds started, so during play it equals the current round number.
		asked++;
		int tempIndex;
		// For each pair i, creatures 2i and 2i+1 get the same drawn child index and independent
		// random positions.
		for (int i = 0; i < creatures.Length / 2; i++)
		{
			tempIndex = rndColor.getRandom(false);
			creatures[i * 2].setCurrentChildIndex(tempIndex);
			// GetNewPosition checks spacing against every creature's current position, including
			// ones not yet moved this round.
			creatures[i * 2].transform.position = GetNewPosition();
			creatures[i * 2 + 1].setCurrentChildIndex(tempIndex);
			creatures[i * 2 + 1].transform.position = GetNewPosition();
		}
		StartMonsterMove(UnityEngine.Random.Range(0, 2));
		canClick = true;
	}

	void StartMonsterMove(int startPos)
	{
		// A leg from position 0 goes to 3 and a leg from 1 goes to 2. On completion the next leg
		// starts from the other side, so legs alternate 0→3, 1→2 until DOKill. monsterMoveSpeed is
		// the tween duration in seconds, so larger values move slower. At least four positions are
		// needed.
		int endPos = startPos == 0 ? 3 : 2;
		
		monster.transform.position = monsterMovePositions[startPos].position;
		monster.transform.DOMove(monsterMovePositions[endPos].position, monsterMoveSpeed).SetEase(Ease.Linear).OnComplete(() =>
		{
			StartMonsterMove(startPos == 0 ? 1 : 0);
		});
	}

	Vector3 GetNewPosition()
	{
		Vector3 position = Vector3.zero;
		bool tooClose = false;
		do
		{
			// Samples x in [-7,7] and y in [-3.5,3.5], and retries while any creature lies closer
			// than about 1.73 units (squared distance under 3).
			position = new Vector3(UnityEngine.Random.Range(-7f,7f), UnityEngine.Random.Range(-3.5f, 3.5f),0);
			tooClose = false;
			foreach (ObjectSequence child in creatures)
			{
				Vector3 distance = child.transform.position - position;
				float sqrLen = distance.sqrMagnitude;
				if (sqrLen < 3)
				{
					tooClose = true;
					break;
				}
			}
		} while(tooClose);
		return position;
	}
	#endregion
}
