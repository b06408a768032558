/*
 * Runs a feeding game in which the player steers a shark into fish whose color matches a target
 * dot. Start registers the sounds and event handlers, then putQ shows the first target color and
 * starts two repeating timers. SpawnFish launches fish from random spawn points, and StartFlashing
 * blinks the dot before ChangeColor picks a new target. Eating a matching fish counts toward a
 * good ending. Touching any other fish hides the shark until its particle effect ends and costs a
 * life. The game ends on zero lives or when the dot colors run out.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Visual;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;
using DG.Tweening;

public class FeedShark : EduUtils.Interface.MainGameScript
{
	public LifeHUD lifeHUD;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	/// <summary>
	/// Indexed by the dot's child index, so it needs an entry for every child of dot.
	/// </summary>
	public AudioClip[] speechFX;
	public ParticleSystemCleaner badEffectPrefab;
	public GameObject shark;
    public Animator sharkAnimator;
	public GameObject fishPrefab;
	public Transform[] fishSpawnPositions;
    public Animator cheerleaderAnimator;
	public ObjectSequence dot;
    public GameObject reListenButton;
    public bool canClick = false;

	[Range(0,10)]
	public float sharkSpeed = 5f;
	public float spawnFishSpeed = 2f;
	public float colorChangeSpeed = 13f;

	private Randomizer rndDotColor, rndFishColor, rndPosition;
	private int goodColor;
	private int fishEaten;
	private SoundManager sManager;
	private SoundClip goodFXClip, badFXClip, bgClip;

	private SoundClip[] speechFXClip;
	private AudibleSound reListenSound;

	private void Start() {
		SoundManager.reset ();
		sManager = SoundManager.getInstance();
		bgClip = sManager.addSound (bg, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		// sounds
		speechFXClip = new SoundClip[speechFX.Length];
		for (int i = 0; i<speechFX.Length; ++i) {
			speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
		}
		sManager.Play (bgClip).loop = true;

		shark.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += SharkTriggerEntered;
        reListenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReListenButtonClicked;

        rndDotColor = new Randomizer(dot.children, false);
		rndFishColor = new Randomizer(dot.children, false);
		rndPosition = new Randomizer(fishSpawnPositions, false);
		putQ ();
	}

    private void ReListenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // Replays the stored prompt only when it is not already sounding, so repeated presses
            // do not stack voices.
            if (reListenSound!=null)
            {
                if (!reListenSound.isPlaying)
                    reListenSound.Play();
            }
            else
            {
                reListenSound = sManager.Play(speechFXClip[this.goodColor]);
            }
        }
    }

    void SharkTriggerEntered (ColliderEventSystem eventTarget, Collider2D other)
	{
		ObjectSequence obj = other.gameObject.GetComponent<ObjectSequence>();
		if (obj == null) return;

		if (obj.CurrentChildIndex == goodColor) { // good fish
			Debug.Log("GOOD FISH");
			fishEaten ++;
			// Killing the fish's movement tween keeps its OnComplete from destroying the object
			// while EatFish still uses it.
			other.transform.DOKill();
			StartCoroutine(EatFish(other.gameObject));
		}
		else { // bad fish
			Debug.Log("BAD FISH");
			sManager.Play (badFXClip);
			// A wrong fish keeps swimming, and the inactive shark gets no trigger events until
			// BadEffectDone reactivates it.
			shark.gameObject.SetActive(false);
			Instantiate(badEffectPrefab, shark.transform.position, Quaternion.identity).ParticleSystemDone += BadEffectDone;
			if (lifeHUD.decreaseLifes() == 0) {
				canClick = false;
				Debug.Log("END GAME BAD");
				die (0);
			}
		}
	}

	private IEnumerator EatFish(GameObject other) {
        sharkAnimator.Play("musca_rechin", 0);
        yield return new WaitForSeconds(0.1f);
        sManager.Play (goodFXClip);
		Destroy (other);
        sharkAnimator.Play("moving_rechin", 0);
	}

	private void BadEffectDone (ParticleSystemEvent target) {
		shark.gameObject.SetActive (true);
	}

	private void putQ () {
		ChangeDotColor ();
		// Both timers are started by method name, so renaming StartFlashing or SpawnFish breaks
		// them. The first flash comes 13 seconds in, while fish spawn at once and then every
		// spawnFishSpeed seconds.
		InvokeRepeating("StartFlashing",13f,colorChangeSpeed);
		InvokeRepeating("SpawnFish",0,spawnFishSpeed);
        canClick = true;
    }

	void ChangeDotColor () {
		goodColor = rndDotColor.getRandom(false);
		dot.setCurrentChildIndex (goodColor);
		Debug.Log("Asking for: "+dot.CurrentChild.name);
        reListenSound = sManager.Play(speechFXClip[this.goodColor]);
    }

	private void ChangeColor() {
		if (!rndDotColor.randomRule.hasNumbersLeft ()) {
			// Ending stops both repeating timers and every DOTween tween, so fish already on
			// screen stop moving.
			CancelInvoke();
			DOTween.KillAll();
			if (fishEaten>0) { // good game
				Debug.Log("END GAME GOOD");
				die (1);
			}
			else { // bad game
				Debug.Log("END GAME BAD");
				die (0);
			}
		}
		else {
			ChangeDotColor();
		}
	}

	private void StartFlashing() {
		StartCoroutine (ColorFlash ());
	}
	private IEnumerator ColorFlash() {
		cheerleaderAnimator.Play("moving_peste", 0);
		var dotRenderer = dot.CurrentChild.GetComponent<SpriteRenderer>();
		var alphaValue = 0.5f;
		// Ten steps of 0.2 seconds set the alpha to 0.5, 1, 0.5 and so on, ending on 1 at the
		// tenth step, so each flash lasts two seconds before the target changes.
		for (int i=0;i<10;++i) {
			dotRenderer.color = new Color(dotRenderer.color.r, dotRenderer.color.g, dotRenderer.color.b, alphaValue);
			alphaValue = alphaValue == 0.5f ? 1f : 0.5f;
			yield return new WaitForSeconds (0.2f);
		}
		cheerleaderAnimator.Play ("idle_peste", 0);
		dotRenderer.color = new Color(dotRenderer.color.r, dotRenderer.color.g, dotRenderer.color.b, 1f);
		ChangeColor();
	}

	private void SpawnFish() {
		if (!rndPosition.randomRule.hasNumbersLeft()) rndPosition.randomRule.Reset();
		int chosenPositionIndex = rndPosition.getRandom(false);
		GameObject fish = Instantiate(fishPrefab, fishSpawnPositions[chosenPositionIndex].position, Quaternion.identity);

		int selectedIndex;
		// About half the fish carry the target color. Otherwise colors are drawn until one differs
		// from goodColor, and the pool is reset whenever it reports no numbers left.
		if (Random.value <= 0.5f) selectedIndex = goodColor;
		else {
			do {
				if (!rndFishColor.randomRule.hasNumbersLeft()) rndFishColor.randomRule.Reset();
				selectedIndex = rndFishColor.getRandom(false);
			}while (selectedIndex == goodColor);
		}
		fish.GetComponent<ObjectSequence>().setCurrentChildIndex(selectedIndex);
		
		LittleFishController fishController = fish.GetComponent<LittleFishController>();
		// StartMoving uses this as the tween duration, so higher values give slower fish.
		fishController.moveSpeed = Random.Range (7f,12f);
		// Spawn points in the upper half of the array send fish leftward, mirrored to face that
		// way. For example, with six points, indices 3 to 5 move toward x = -11 and indices 0 to 2
		// move toward x = 11.
		if (chosenPositionIndex >= fishSpawnPositions.Length/2)  {
			fishController.ChangeRotation();
			fishController.StartMoving(-1);
		}
		else fishController.StartMoving(1);
	}
}
