/*
 * Runs a counting game. putQ draws a target count and plays its voice clip. Each click on a
 * clickable cloud hides it and shows the next storm cloud in clouds, and clicking a storm cloud
 * undoes one step. When the count shown equals the target, a storm animates. After stormTime,
 * GrowFlowerSequence resets the clouds and grows the chosen flower one stage, then asks again
 * until the last stage ends the game.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using EduUtils;
using EduUtils.Visual;
using System.Collections.Generic;
using EduUtils.Sound;
using EduUtils.Events;

public class GrowFlower : EduUtils.Interface.MainGameScript {

    public GameObject[] cloudsToClick;
    public GameObject reListenButton;

    public ObjectSequence flower;
    public ObjectSequence crito;
    /// <summary>
    /// Growth stages per flower; the entry at goodFlowerIndex grows, matching the child shown on
    /// flower.
    /// </summary>
    public ObjectSequence[] flowerSequences;

    public ObjectSequence[] clouds;

    public bool canClick = false;

    /// <summary>
    /// rains, clouds and cloudThunderBolts are used index by index for the first goodCloudNumber
    /// storm clouds.
    /// </summary>
    public GameObject[] rains;

    public float stormTime = 2f;

    //QUESTIONS_SECTION_START

    private GameUtil.Randomizer rndCloudNumber;

    private int goodCloudNumber;      //the number of clouds to click, 3 if three clouds , 2 if two clouds
    private int goodFlowerIndex;
    /// <summary>
    /// Index of the last storm cloud shown, or -1 when none is shown; it is one less than the
    /// number of clouds clicked.
    /// </summary>
    private int cloudCount;

    //QUESTIONS_SECTION_END

    //SOUND_SECTION_START

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip[] speechFX;
    public AudioClip clickFX;
    public Transform[] cloudThunderBolts;


    private SoundManager sManager;

    private SoundClip goodFXClip;
    private SoundClip clickFXClip;
    private SoundClip bgClip;
    private SoundClip[] speechFXClip;

    private AudibleSound reListenSound;

    //SOUND_SECTION_END

    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner cloudEffectPrefab;

    private Vector3[] cloudsInitialPos;

    // Use this for initialization
    void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;

        goodFXClip = sManager.addSound(goodFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        speechFXClip = new SoundClip[speechFX.Length];
        for (int i = 0; i < speechFX.Length; i++) {
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }

        sManager.Play(bgClip).loop = true;


        for (int i = 0; i < cloudsToClick.Length; i++) {
            cloudsToClick[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += CloudClicked;
        }

        for (int i = 0; i < clouds.Length; i++) {
            clouds[i].gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += StormCloudClicked;
        }

        reListenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReListenButtonClicked;
        
        rndCloudNumber = new GameUtil.Randomizer(cloudsToClick, false);

        // Chosen once per game, so every round grows the same flower.
        goodFlowerIndex = Random.Range(0, flower.children.Length);

        flower.setCurrentChildIndex(goodFlowerIndex);


        // Saved so GrowFlowerSequence can undo the shifts made when one or two clouds rain.
        cloudsInitialPos = new Vector3[clouds.Length];
        for (int i = 0; i < cloudsInitialPos.Length; i++) {
            cloudsInitialPos[i] = clouds[i].transform.position;
        }


        putQ();

    }

    void StormCloudClicked(GameObject target, MouseEventType type) {
        if (type == MouseEventType.SINGLECLICK && canClick) {

            //SOUNDSECTION_START
            sManager.Play(clickFXClip);
            //SOUNDSECTION_END

            clouds[cloudCount].gameObject.SetActive(false);
            cloudsToClick[GetFirstHiddenCloud()].gameObject.SetActive(true);
            cloudCount--;
        }
    }

    int GetFirstHiddenCloud() {
        int firstHidden = 0;

        for (int i = 0; i < cloudsToClick.Length; i++) {
            if (cloudsToClick[i].activeSelf == false) {
                firstHidden = i;
                break;
            }
        }

        return firstHidden;
    }

    void ReListenButtonClicked(GameObject target, MouseEventType type) {
        if (type == MouseEventType.SINGLECLICK && canClick) {

            // Replays the stored announcement if it isn't already playing; with no handle yet, it
            // plays the clip for goodCloudNumber.
            if (reListenSound != null) {
                if (!reListenSound.isPlaying)
                    reListenSound.Play();
            } else {
                reListenSound = sManager.Play(speechFXClip[goodCloudNumber - 1]);
            }
        }
    }

    void WaitForSadFace() {
        canClick = true;
        ResetClouds();
    }

    IEnumerator AnimateThunderBolts(float waitTime) {
        for (int i = 0; i < goodCloudNumber; i++) {
            cloudThunderBolts[i].Rotate(new Vector3(0f, 0f, Random.Range(-20f, 75f)));
            // The move lasts 0.01 s less than waitTime so it finishes before the reset below; with
            // stormTime 2, that is 0.49 s of a 0.5 s wait.
            cloudThunderBolts[i].DOMove(cloudThunderBolts[i].GetChild(0).position, waitTime - 0.01f).SetEase(Ease.Linear);
        }

        yield return new WaitForSeconds(waitTime);

        for (int i = 0; i < goodCloudNumber; i++) {
            // Each bolt goes back to its parent's origin with no rotation and is hidden for the
            // next storm.
            cloudThunderBolts[i].localPosition = Vector3.zero;
            cloudThunderBolts[i].rotation = Quaternion.identity;
            cloudThunderBolts[i].gameObject.SetActive(false);
        }
    }

    void GrowFlowerSequence() {
        // Puts the raining clouds back to their first sprite and saved positions before the board
        // resets.
        for (int i = 0; i < goodCloudNumber; i++) {
            clouds[i].setCurrentChildIndex(0);
            rains[i].SetActive(false);
            clouds[i].transform.position = cloudsInitialPos[i];
        }

        //Setting new flower
        int index = flowerSequences[goodFlowerIndex].CurrentChildIndex;
        // Grows the flower one stage. Reaching the last index ends the game, so with four stages
        // the third good round finishes it.
        if (index < flowerSequences[goodFlowerIndex].children.Length - 1) {
            index += 1;
            flowerSequences[goodFlowerIndex].setCurrentChildIndex(index);
            ResetClouds();
            if (index >= flowerSequences[goodFlowerIndex].children.Length - 1) {
                crito.setCurrentChildIndex(1);

                //SOUND_SECTION_START
                sManager.Play(goodFXClip);
                //SOUND_SECTION_END

                Instantiate(goodEffectPrefab, flower.transform.position, Quaternion.identity);
                
                Invoke("EndGame", 1.5f);
            } else {
                putQ();
            }

            return;
        }
    }

    void EndGame() {
        Debug.Log("END GAME GOOD");
        die(1);
    }

    void ResetClouds() {
        crito.setCurrentChildIndex(0);
        // -1 means no storm cloud is shown, so the next click shows clouds[0].
        cloudCount = -1;

        foreach (GameObject clickCloud in cloudsToClick) {
            if (clickCloud.gameObject.activeSelf == false)
                clickCloud.gameObject.SetActive(true);
        }


        foreach (ObjectSequence cloud in clouds) {
            if (cloud.gameObject.activeSelf == true)
                cloud.gameObject.SetActive(false);
        }
    }

    void CloudClicked(GameObject target, MouseEventType type) {
        // The cloudCount check blocks clicks once every storm cloud slot is shown.
        if (type == MouseEventType.SINGLECLICK && canClick && cloudCount < cloudsToClick.Length - 1) {

            //SOUND_SECTION_START
            sManager.Play(clickFXClip);
            //SOUND_SECTION_END

            target.SetActive(false);
            cloudCount++;

            clouds[cloudCount].gameObject.SetActive(true);
            


            // cloudCount + 1 is the number of storm clouds shown; with a target of 2, the second
            // click lands here.
            if ((cloudCount + 1) == goodCloudNumber) {
                canClick = false;
                Debug.Log("GOOD CLICK");

                //SOUND_SECTION_START
                sManager.Play(goodFXClip);
                //SOUND_SECTION_END

                crito.setCurrentChildIndex(1);

                Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);

                for (int i = 0; i < goodCloudNumber; i++) {
                    // A single storm cloud takes the second slot's position, and two storm clouds
                    // shift right by 1.2; three keep their places.
                    if(goodCloudNumber == 1) {
                        clouds[i].transform.position = clouds[1].transform.position;
                    } else if(goodCloudNumber == 2) {
                        clouds[i].transform.position = new Vector3(clouds[i].transform.position.x + 1.2f, clouds[i].transform.position.y, clouds[i].transform.position.z);
                    }

                    clouds[i].setCurrentChildIndex(1);
                    rains[i].SetActive(true);
                    cloudThunderBolts[i].gameObject.SetActive(true);
                }

                // The bolts animate over a quarter of stormTime, and the flower grows once the
                // full stormTime has passed.
                StartCoroutine(AnimateThunderBolts(stormTime / 4f));

                Invoke("GrowFlowerSequence", stormTime);

            }
        }
    }

    void putQ() {

        cloudCount = -1;

        if (!rndCloudNumber.randomRule.hasNumbersLeft())
            rndCloudNumber.randomRule.Reset();

        // Adding one turns the drawn index into a count, and goodCloudNumber - 1 picks the
        // matching voice clip.
        goodCloudNumber = rndCloudNumber.getRandom(false) + 1;
        Debug.Log("Number of clouds to click: " + goodCloudNumber);

        reListenSound = sManager.Play(speechFXClip[goodCloudNumber - 1]);
        
        canClick = true;
    }

}
