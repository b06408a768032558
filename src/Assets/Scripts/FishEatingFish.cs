/*
 * Runs a feeding game. putQ spawns a fish every two seconds that swims across, while the player
 * steers the hungry fish. On contact, HungryFishEntered compares the fish's size number with the
 * hungry fish's stage: a bigger fish makes it flee, and any other fish is eaten and fills the
 * progress bar. Every evolveNumber catches the hungry fish takes its next sprite, and passing the
 * last one ends the game.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class FishEatingFish : EduUtils.Interface.MainGameScript {

    //SOUNDSECTION_START
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;
    //SOUNDSECTION_END

    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner badEffectPrefab;

    public ObjectSequence hungryFish;
    public HungryFishController hungryFishController;
    public GameObject fishPrefab;
    public Transform[] fishSpawnPositions;
    public Transform progressBar;

    public bool canClick = false;

    //QUESTION SECTIONSTART

    private GameUtil.Randomizer rndFish;
    private GameUtil.Randomizer rndPosition;

    /// <summary>
    /// Current stage of the hungry fish; the game ends when it reaches hungryFish.children.Length.
    /// </summary>
    private int fishSprite;
    /// <summary>
    /// The default 18 gives evolveNumber 6 and a bar step of 1/18, so 18 catches grow the bar by
    /// 1.0 in x.
    /// </summary>
    public int fishToEat = 18;
    private int evolveNumber;
    private int fishToEvolve;
    private float barIncreaseAmount;

    private TimeCalculator timeCalc;
    //QUESTION SECTIONEND

    public float timeCalcSpeed = 0.1f;
    public float scaredFishRunDistance = 2.0f;
    // Use this for initialization
    void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        sManager.Play(bgClip).loop = true;

        hungryFish.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += HungryFishEntered;

        rndFish = new GameUtil.Randomizer(0, 10, false);
        rndPosition = new GameUtil.Randomizer(fishSpawnPositions, false);

        timeCalc = new TimeCalculator(1f, timeCalcSpeed);

        putQ();
    }

    void HungryFishEntered(ColliderEventSystem eventTarget, Collider2D other) {
        ObjectSequence fish = other.gameObject.GetComponent<ObjectSequence>();

        if (fish == null)
            return;

        // Size is the part after the first underscore of the current child's name, so a child
        // named "x_4" gives 4; int.Parse throws if that part isn't a number.
        int childIndex = int.Parse(other.gameObject.GetComponent<ObjectSequence>().CurrentChild.name.Split('_')[1]);


        // A fish of equal size is eaten; only a strictly larger one scares.
        if (childIndex > hungryFish.CurrentChildIndex) {

            //SOUNDSECTION_START
            sManager.Play(badFXClip);
            //SOUNDSECTION_END

            canClick = false;
            Debug.Log("SCARED BY BIG FISH");
            hungryFishController.canMove = false;
            hungryFish.transform.DOKill();

            // Each axis moves by plus or minus scaredFishRunDistance on its own, so the flee
            // target is one of four diagonal points, e.g. (x + 2, y - 2) with the default.
            float scaredX = hungryFish.transform.position.x + (Random.value > 0.5f ? scaredFishRunDistance : -1f * scaredFishRunDistance);
            float scaredY = hungryFish.transform.position.y + (Random.value > 0.5f ? scaredFishRunDistance : -1f * scaredFishRunDistance);

            Vector3 scaredPos = new Vector3(scaredX, scaredY, 0);

            float time = timeCalc.calcTime(hungryFish.transform.position, scaredPos);
            hungryFish.transform.LookAt2D(scaredPos);
            // Steering returns only when this tween completes, through ResumeHungryFishControll.
            hungryFish.transform.DOMove(scaredPos, time).SetEase(Ease.Linear).OnComplete(ResumeHungryFishControll);

        } else { // this is the "catch" case
            Debug.Log("GOOD CATCH");

            //SOUNDSECTION_START
            sManager.Play(goodFXClip);
            //SOUNDSECTION_END

            other.gameObject.transform.DOKill();

            Instantiate(badEffectPrefab, other.gameObject.transform.position, Quaternion.identity);

            Destroy(other.gameObject);

            progressBar.localScale = new Vector3(progressBar.localScale.x + barIncreaseAmount, progressBar.localScale.y, progressBar.localScale.z);

                fishToEvolve++;
                // With evolveNumber 6, every sixth catch advances fishSprite; with three sprites,
                // the 18th catch ends the game.
                if (fishToEvolve >= evolveNumber) {
                    fishToEvolve = 0;
                    fishSprite++;
                    if (fishSprite >= hungryFish.children.Length) {
                        Instantiate(goodEffectPrefab, hungryFish.transform.position, Quaternion.identity);
                        Debug.Log("FISH GOT FAT, END GAME GOOD");
                        hungryFishController.canMove = false;
                        // CancelInvoke stops the repeating SpawnFish, and DOTween.KillAll halts
                        // every swimming fish before EndGame runs.
                        CancelInvoke();
                        DOTween.KillAll();
                        Invoke("EndGame", 2f);
                        return;
                    }
                    hungryFish.setCurrentChildIndex(fishSprite);

                }
            

        }

    }

    void ResumeHungryFishControll() {
        hungryFishController.canMove = true;
        canClick = true;
    }

    void EndGame() {
        die(1);
    }

    void putQ() {
        // Integer division: 18 / 3 = 6, while a fishToEat below 3 gives 0, and then every catch
        // evolves.
        evolveNumber = fishToEat / 3;
        barIncreaseAmount = 1f / fishToEat;
        // putQ runs once from Start; spawning begins at once and repeats every 2 seconds until
        // CancelInvoke.
        InvokeRepeating("SpawnFish", 0, 2f);

        canClick = true;

    }

    void SpawnFish() {
        if (!rndPosition.randomRule.hasNumbersLeft())
            rndPosition.randomRule.Reset();

        int posIndex = rndPosition.getRandom(false);
        GameObject fish = Instantiate(fishPrefab, fishSpawnPositions[posIndex].position, Quaternion.identity);

        if (!rndFish.randomRule.hasNumbersLeft())
            rndFish.randomRule.Reset();
        fish.GetComponent<ObjectSequence>().setCurrentChildIndex(rndFish.getRandom(false));
        FishController fishController = fish.GetComponent<FishController>();

        // FishController uses this as the tween duration, so each fish takes 7 to 12 seconds to
        // cross.
        fishController.moveSpeed = Random.Range(7f, 12f);

        // Spawn points in the second half of the array mirror the fish and send it toward x = -11;
        // the rest head toward x = 11.
        if (posIndex >= fishSpawnPositions.Length / 2) {
            fishController.ChangeRotation();
            fishController.StartMoving(-1);
        } else {
            fishController.StartMoving(1);
        }
    }
}
