/*
 * Runs a pair-matching board. putQ fills the animal slots with pairs that share a child index, one
 * in its own colours and one painted black, and then shuffles them. AnimalClicked holds the first
 * pick in animaleClicked and compares the second pick's CurrentChildIndex with it. A match hides
 * both slots; an emptied board starts the next one after a second, or ends the game once asked
 * reaches toAsk. A mismatch costs a life, and the game ends at zero.
 */
using EduUtils;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections.Generic;
using UnityEngine;
using static EduUtils.GameUtil.Randomizer;

public class AnimalPairs : EduUtils.Interface.MainGameScript {

    public EduUtils.GameUtil.LifeHUD lifeHUD;

    /// <summary>
    /// asked counts boards started, so with 5 the game ends when the fifth board is emptied.
    /// </summary>
    public int toAsk = 5;

    //SOUND_SECTION_START
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;
    //SOUND_SECTION_END

    public ParticleSystemCleaner goodEffectPrefab;

    /// <summary>
    /// putQ fills these slots in pairs: the even index gets the coloured sprite and the next odd
    /// index gets the black one.
    /// </summary>
    public ObjectSequence[] animals;

    public bool canClick = false;

    //QUESTIONS_SECTION_START

    private GameUtil.Randomizer rndAnimal;

    /// <summary>
    /// First pick of the current pair, or null when nothing is held; its sprite is dimmed to alpha
    /// 0.7 while it is held.
    /// </summary>
    private ObjectSequence animaleClicked;
    /// <summary>
    /// Active slots left on this board; each match subtracts 2.
    /// </summary>
    private int visibleAnimals;
    private int asked = 0;

    //SOUND_SECTION_START
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;
    private SoundClip bgClip;
    //SOUND_SECTION_END

    void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        sManager.Play(bgClip).loop = true;

        foreach (ObjectSequence sequence in animals) {
            sequence.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += AnimalClicked;
        }

        // Indices are drawn from the child list of the first slot and then set on every slot. putQ
        // resets the rule whenever hasNumbersLeft reports that none remain.
        rndAnimal = new GameUtil.Randomizer(animals[0].children, false);

        putQ();

    }

    void AnimalClicked(GameObject target, MouseEventType type) {

        if (type == MouseEventType.SINGLECLICK && canClick) {

            if (animaleClicked == null) {

                //SOUNDSECTION_START
                sManager.Play(clickFXClip);
                //SOUNDSECTION_END

                animaleClicked = target.GetComponent<ObjectSequence>();
                var spriteRenderer = animaleClicked.CurrentChild.GetComponent<SpriteRenderer>();
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.7f);
            } else if (animaleClicked == target.GetComponent<ObjectSequence>()) {
                //SOUND_SECTION_START
                sManager.Play(clickFXClip);
                //SOUND_SECTION_END
                var spriteRenderer = animaleClicked.CurrentChild.GetComponent<SpriteRenderer>();
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
                animaleClicked = null;

            }else if (animaleClicked.CurrentChildIndex == target.GetComponent<ObjectSequence>().CurrentChildIndex) {
                Debug.Log("GOOD MATCH");

                //SOUND_SECTION_START
                sManager.Play(goodFXClip);
                //SOUND_SECTION_END

                Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                target.SetActive(false);

                Instantiate(goodEffectPrefab, animaleClicked.transform.position, Quaternion.identity);
                var spriteRenderer = animaleClicked.CurrentChild.GetComponent<SpriteRenderer>();
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
                animaleClicked.gameObject.SetActive(false);
                animaleClicked = null;

                // With six slots, three matches bring this from 6 to 0 and end the board.
                visibleAnimals -= 2;
                if (visibleAnimals <= 0) {
                    canClick = false;
                    // putQ raised asked when this board began, so this is true on the last board.
                    if (asked >= toAsk) {
                        Debug.Log("END GAME GOOD");
                        die(1);
                        return;
                    }
                    Invoke("ChangeLevel", 1f);
                }

            } else {
                Debug.Log("BAD MATCH");

                //SOUND_SECTION_START
                sManager.Play(badFXClip);
                //SOUND_SECTION_END


                var spriteRenderer = animaleClicked.CurrentChild.GetComponent<SpriteRenderer>();
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
                animaleClicked = null;

                // The game ends when decreaseLifes returns 0.
                if (lifeHUD.decreaseLifes() == 0) {
                    canClick = false;
                    Debug.Log("END GAME BAD");
                    die(0);
                    return;
                }
            }
        }

    }

    void ChangeLevel() {
        Debug.Log("CHANGE LEVEL");
        putQ();
    }

    void putQ() {
        asked++;
        visibleAnimals = animals.Length;

        int animalIndex;
        List<int> alreadyDone = new List<int>();

        // With six slots, animals.Length / 3 is 2, so i runs 0, 1, 2 and fills slots 0 to 5 as
        // three pairs.
        for (int i = 0; i <= animals.Length / 3; i++) {

            // Draws until the index is unused on this board, so no two pairs show the same animal.
            // An exhausted rule is reset first so the draws can go on.
            do {
                if (!rndAnimal.randomRule.hasNumbersLeft())
                    rndAnimal.randomRule.Reset();

                animalIndex = rndAnimal.getRandom(false);
            } while (alreadyDone.Contains(animalIndex));

            alreadyDone.Add(animalIndex);

            #region child1

            //SETTING LET CHILD
            if (!animals[i * 2].gameObject.activeSelf) animals[i * 2].gameObject.SetActive(true);
            animals[i * 2].setCurrentChildIndex(animalIndex);

            var spriteRendererColor = animals[i * 2].CurrentChild.GetComponent<SpriteRenderer>();
            // After an earlier shuffle, the child in an even slot may still be black, so it is
            // turned white.
            if (spriteRendererColor.color== Color.black)
                spriteRendererColor.color = Color.white;
            #endregion

            #region child2

            if (!animals[i*2+1].gameObject.activeSelf) animals[i * 2+1].gameObject.SetActive(true);
            animals[i * 2 + 1].setCurrentChildIndex(animalIndex);

            var spriteRendererBlack = animals[i * 2+1].CurrentChild.GetComponent<SpriteRenderer>();
            if (spriteRendererBlack.color != Color.black)
                spriteRendererBlack.color = Color.black;

            #endregion

        }
        //CODE FOR THE RANDOM SPAWNING OF ANIMALS
        System.Random random = new System.Random();
        // This is a Fisher-Yates shuffle. Each slot, from the end, swaps its child index and
        // sprite colour with a random slot at or before it, so every pair keeps one coloured and
        // one black member.
        for (int i = animals.Length - 1; i > 0; i--) {
            int s = random.Next(i + 1);
            int temp = animals[i].CurrentChildIndex;
            // The colour is read before setCurrentChildIndex changes which child CurrentChild
            // refers to.
            Color tempColor = animals[i].CurrentChild.GetComponent<SpriteRenderer>().color;

            animals[i].setCurrentChildIndex(animals[s].CurrentChildIndex);
            animals[i].CurrentChild.GetComponent<SpriteRenderer>().color = animals[s].CurrentChild.GetComponent<SpriteRenderer>().color;

            animals[s].setCurrentChildIndex(temp);
            animals[s].CurrentChild.GetComponent<SpriteRenderer>().color = tempColor;
        }

        canClick = true;
    }

}
