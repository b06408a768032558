/*
 * Runs a cover-matching game. putQ shows a pot, places its matching cover in a random slot and
 * fills the other slots with different covers. A correct click hides that cover, and when its
 * particle effect ends, GoodeEffectDone either ends the game after toAsk rounds or restores the
 * covers and asks again. A wrong cover costs one life and is then ignored for the rest of the
 * round, and zero lives ends the game.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils;
using EduUtils.Visual;
using static EduUtils.GameUtil.Randomizer;
using EduUtils.Events;
using EduUtils.Sound;

public class MatchPotCovers : EduUtils.Interface.MainGameScript {

    public EduUtils.GameUtil.LifeHUD lifeHUD;

    public int toAsk = 5;
    /// <summary>
    /// Cover used last round, or -1 before the first; putQ never repeats it back to back.
    /// </summary>
    private int lastGoodCoverIndex = -1;

    //SOUND_SECTION_START
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    //SOUND_SECTION_END

    public ParticleSystemCleaner goodEffectPrefab;
    /// <summary>
    /// Scene objects switched on and off, not instantiated; which one is active depends on the
    /// cover number.
    /// </summary>
    public GameObject[] bubblesEffectPrefabs;

    public ObjectSequence[] covers;
    public ObjectSequence pot;

    public bool canClick = false;

    //QUESTIONS_SECTION_START

    private GameUtil.Randomizer rndCover;
    private GameUtil.Randomizer rndCoverPosition;

    private int goodCoverIndex;
    private int asked = 0;

    /// <summary>
    /// Covers clicked wrongly this round; they are ignored until putQ makes a new list.
    /// </summary>
    private List<GameObject> alreadyClicked;

    private int bubbleeffectIndex;

    //QUESTIONS_SECTION_END

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;

    void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < covers.Length; i++) {
            covers[i].gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += CoverClicked;
        }

        rndCover = new GameUtil.Randomizer(covers[0].children, false);
        rndCoverPosition = new GameUtil.Randomizer(0, 2, false);

        putQ();

    }

    void CoverClicked(GameObject target, MouseEventType type) {

        if (type == MouseEventType.SINGLECLICK && canClick && alreadyClicked.Contains(target) == false) {

            // The slot is found by its position in covers and compared with goodCoverIndex.
            int index = System.Array.IndexOf(covers, target.GetComponent<ObjectSequence>());
            if (index == goodCoverIndex) {
                canClick = false;
                Debug.Log("GOOD CLICK");

                sManager.Play(goodFXClip);

                // Shows the first child of the pot's current sprite and hides this round's
                // bubbles.
                pot.CurrentChild.transform.GetChild(0).gameObject.SetActive(true);
                
                bubblesEffectPrefabs[bubbleeffectIndex].SetActive(false);

                ParticleSystemCleaner goodEffect = Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                // The next round waits for this effect to finish, not for a fixed delay.
                goodEffect.ParticleSystemDone += GoodeEffectDone;

                
                target.SetActive(false);
                        } else {
                Debug.Log("BAD CLICK");

                //SOUNDSECTION_START


                sManager.Play(badFXClip);

                //SOUND_SECTION_END

                alreadyClicked.Add(target);

                if (lifeHUD.decreaseLifes() == 0) {
                    canClick = false;
                    Debug.Log("END GAME BAD");
                    die(0);
                    return;
                }
            }
        }

    }

    void GoodeEffectDone(ParticleSystemEvent target) {
        // asked counts rounds started by putQ, so with toAsk 5 the fifth correct cover ends the
        // game.
        if (asked >= toAsk) {
            Debug.Log("END GAME GOOD");
            die(1);
            return;
        } else {
            pot.CurrentChild.transform.GetChild(0).gameObject.SetActive(false);
            rndCover.randomRule.Reset();
        foreach (ObjectSequence sequence in covers) {
            if (sequence.gameObject.activeSelf == false)
                sequence.gameObject.SetActive(true);
             }
            putQ();
        }

    }

    void putQ() {

        asked++;

        alreadyClicked = new List<GameObject>();

        if (!rndCoverPosition.randomRule.hasNumbersLeft())
            rndCoverPosition.randomRule.Reset();
        // goodCoverIndex is both the slot that gets the matching cover and the index that
        // CoverClicked compares.
        goodCoverIndex = rndCoverPosition.getRandom(false);


        //Calculate new cover
        int currentCover;
        do {
            if (!rndCover.randomRule.hasNumbersLeft())
                rndCover.randomRule.Reset();
            currentCover = rndCover.getRandom(false);
        } while (currentCover == lastGoodCoverIndex);    //Reveard cover is different from initially visible cover
        lastGoodCoverIndex = currentCover;

        covers[goodCoverIndex].setCurrentChildIndex(currentCover);

        for (int i = 0; i < covers.Length; i++) {
            if (i == goodCoverIndex) continue;  //We skip the position of the good cover because already filled

            int myCover;

            // The other slots redraw until they differ from the pot's cover, so only one slot
            // matches.
            do {
                if (!rndCover.randomRule.hasNumbersLeft())
                    rndCover.randomRule.Reset();
                myCover = rndCover.getRandom(false);
            } while (myCover == currentCover);    //myCover is different from visible cover

            covers[i].setCurrentChildIndex(myCover);

        }

        pot.setCurrentChildIndex(currentCover);

        // Covers below 6 use bubbles 0, cover 6 uses 1 and higher covers use 2; e.g. cover 7 gives
        // 2.
        if (currentCover < 6) {
            bubbleeffectIndex = 0;
        } else if (currentCover == 6) {
            bubbleeffectIndex = 1;
        } else {
            bubbleeffectIndex = 2;
        }

    bubblesEffectPrefabs[bubbleeffectIndex].SetActive(true);

        canClick = true;
    }

}
