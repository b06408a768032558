/*
 * Voices a request for a number of one flower type and lets the player plant copies. The two
 * leftFlowers show the two variants of one flower; clicking one plants its sprite in the first
 * free plantFlowers slot, and clicking a planted one removes it. After each change, CheckForWin
 * compares the planted count with goodNumber and each planted sprite with the asked left flower. A
 * win plays an effect whose completion starts the next question, or ends with die(1) after toAsk
 * questions. plantedFlowerIndex, shared by all handlers, holds the planted count minus one.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using UnityEngine;
using EduUtils;

public class PlantFlowers : MainGameScript
{
	#region fields
	public int toAsk = 5;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip clickFX;
	public AudioClip[] speechFX;
	public ParticleSystemCleaner goodEffectPrefab;
	public ObjectSequence[] leftFlowers;
	public ObjectSequence[] plantFlowers;
	public GameObject reListenButton;
	public bool canClick;
	
	private Randomizer rndFlower, rndNumber;
	/// <summary>
	/// lastFlower and lastNumber start at -1 so the first draw never repeats them;
	/// plantedFlowerIndex is -1 when nothing is planted.
	/// </summary>
	private int asked, goodFlower, lastFlower = -1, goodIndex, goodNumber, lastNumber = -1, sizeIndex, plantedFlowerIndex = -1;
	private SoundManager sManager;
	private SoundClip goodFXClip, clickFXClip, bgClip;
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
		clickFXClip = sManager.addSound(clickFX, SoundCategory.SFX);
		speechFXClip = new SoundClip[speechFX.Length];
		for (int i = 0; i < speechFX.Length; i++)
		{
			speechFXClip[i] = sManager.addSound(speechFX[i], SoundCategory.VOICE);
		}
		sManager.Play(bgClip).loop = true;
		
		foreach (ObjectSequence leftFlower in leftFlowers)
		{
			leftFlower.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += FlowerClicked;
		}
		foreach (ObjectSequence plantFlower in plantFlowers)
		{
			plantFlower.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += PlantedFlowerClicked;
		}
		reListenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReListenButtonClicked;
		// Each flower type has two sprite children (indices 2f and 2f+1), so the flower randomizer
		// spans half the child count.
		rndFlower = new Randomizer(0, leftFlowers[0].children.Length/2-1, false);
		rndNumber = new Randomizer(1,3, false);
		putQ();
	}
	#endregion

	#region callbacks
	void PlantedFlowerClicked(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && canClick && plantedFlowerIndex >= 0)
		{
			sManager.Play(clickFXClip);
			// Hides the clicked slot; the guard above keeps plantedFlowerIndex from dropping below
			// -1.
			int index = Array.IndexOf(plantFlowers, target.GetComponent<ObjectSequence>());
			plantFlowers[index].gameObject.SetActive(false);
			plantedFlowerIndex--;
			CheckForWin();
		}
	}
	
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
				// Clip layout is 12 per size group, 3 per flower and one per number. sizeIndex 1,
				// goodFlower 2 and goodNumber 3 select 12+6+2 = 20.
				reListenSound = sManager.Play(speechFXClip[sizeIndex * 12 + goodFlower * 3 + (goodNumber - 1)]);
			}
		}
	}
	
	void GoodEffectDone(ParticleSystemEvent target)
	{
		// Runs when the win effect finishes. asked is incremented before each question, so with
		// toAsk 5 the fifth win ends the game.
		if (asked >= toAsk)
		{
			Debug.Log("END GAME GOOD");
			die(1);
		}
		else
		{
			ResetFlowers();
			putQ();
		}
	}
	#endregion

	#region methods
	void ResetFlowers()
	{
		for (int i = 0; i < plantFlowers.Length; i++)
		{
			if (plantFlowers[i].gameObject.activeSelf)
			{
				plantFlowers[i].gameObject.SetActive(false);
			}
		}
		plantedFlowerIndex = -1;
	}
	
	void FlowerClicked(GameObject target, MouseEventType type)
	{
		// Planting is allowed only while fewer than all slots are filled, so GetEmptySpaceIndex
		// always finds an inactive slot.
		if (type == MouseEventType.CLICK && canClick && plantedFlowerIndex < plantFlowers.Length - 1)
		{
			sManager.Play(clickFXClip);
			plantedFlowerIndex++;
			int index = GetEmptySpaceIndex();
			plantFlowers[index].setCurrentChildIndex(target.GetComponent<ObjectSequence>().CurrentChildIndex);
			plantFlowers[index].gameObject.SetActive(true);
			CheckForWin();
		}
	}

	void CheckForWin()
	{
		bool win = true;
		// Example: goodNumber 2 needs plantedFlowerIndex 1, meaning two active slots, each with
		// the same child index as leftFlowers[goodIndex].
		if (plantedFlowerIndex + 1 != goodNumber)
		{
			win = false;
		}
		else
		{
			for (int i = 0; i < plantFlowers.Length; i++)
			{
				if (plantFlowers[i].gameObject.activeSelf)
				{
					if (plantFlowers[i].CurrentChildIndex != leftFlowers[goodIndex].CurrentChildIndex)
					{
						win = false;
						break;
					}
				}
			}
		}
		if (win)
		{
			canClick = false;
			Debug.Log("GOOD CLICK");
			sManager.Play(goodFXClip);
			// canClick stays false until the next putQ. The effect is placed at slot 1's x on y 0.
			ParticleSystemCleaner effect = Instantiate(goodEffectPrefab, new Vector3(plantFlowers[1].transform.position.x, 0, 0), Quaternion.identity);
			effect.ParticleSystemDone += GoodEffectDone;
		}
	}

	int GetEmptySpaceIndex()
	{
		// Returns the first inactive slot, or 0 if all are active.
		int index = 0;

		for (int i = 0; i < plantFlowers.Length; i++)
		{
			if (!plantFlowers[i].gameObject.activeSelf)
			{
				index = i;
				break;
			}
		}
		return index;
	}
	
	void putQ()
	{
		asked++;
		do
		{
			// Redraws until the flower differs from the previous question, resetting the rule
			// whenever it has no numbers left.
			if (!rndFlower.randomRule.hasNumbersLeft())
			{
				rndFlower.randomRule.Reset();
			}
			goodFlower = rndFlower.getRandom(false);
		} while (goodFlower == lastFlower);
		lastFlower = goodFlower;
		// Chooses which left flower gets child 2f and which gets 2f+1.
		sizeIndex = UnityEngine.Random.Range(0, 2);
		leftFlowers[sizeIndex].setCurrentChildIndex(goodFlower * 2);
		leftFlowers[sizeIndex == 0 ? 1 : 0].setCurrentChildIndex(goodFlower * 2 + 1);

		goodIndex = UnityEngine.Random.Range(0, 2);
		do
		{
			if (!rndNumber.randomRule.hasNumbersLeft())
			{
				rndNumber.randomRule.Reset();
			}
			goodNumber = rndNumber.getRandom(false);
		} while (goodNumber == lastNumber);
		lastNumber = goodNumber;
		Debug.Log("Asking for " + goodNumber + " " + leftFlowers[goodIndex].CurrentChild.name);
		// sizeIndex is reused here: after placing the sprites it is overwritten from the asked
		// flower's child name (0 if it contains "mare", otherwise 1) and then selects the clip
		// group.
		if (leftFlowers[goodIndex].CurrentChild.name.Contains("mare"))
		{
			sizeIndex = 0;
		}
		else
		{
			sizeIndex = 1;
		}

		reListenSound = sManager.Play(speechFXClip[sizeIndex * 12 + goodFlower * 3 + (goodNumber-1)]);
		canClick = true;
	}
	#endregion
}
