/*
 * Runs one section of the level while Stats.Distance is inside its range. On entry it covers the
 * screen, swaps in its landscape and clears enemies. While inside the range it keeps replaying
 * random cinematic waves taken from its children. After leaving, it removes the landscape and the
 * wave after a delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class DistanceBlock : MonoBehaviour {
    public float StartDist;
    public float EndDist = 1000;

    public GameObject Landscape;

    public float HideScreenDelayIn = 0.5f;
    public float HideScreenDelayOut = 0.5f;

    public GameObject HideScreen;

    GameObject[] Sequences;
    GameObject mWaveInstance;
    GameObject mLandscapeInstance;
    float mNextWaveSpawnTimeLeft = 0;
    GameObject mHideScreen;
    float mTimeToNext = 0;
    float mTimeToDestroyHide = 0;
    float mTimeToDespawn = 0;
    bool mLandscapeStarted = false;

    /// <summary>
    /// Only active children with an enabled CinematicPlayer become wave templates, and the list is
    /// fixed at Start.
    /// </summary>
    void Start() {
        List<GameObject> seqs = new List<GameObject>();
        for(int i=0; i<transform.childCount; i++) {
            GameObject seq = transform.GetChild(i).gameObject;
            if(seq.activeSelf) {
                CinematicPlayer cp = seq.GetComponent<CinematicPlayer>();
                if(cp != null && cp.enabled)
                    seqs.Add(seq); // Add if cinematic activated
            }
        }
        Sequences = seqs.ToArray();
    }

    /// <summary>
    /// Runs three timed steps. The first call spawns the hide screen. After HideScreenDelayIn, the
    /// landscape is replaced and enemies are killed. HideScreenDelayOut later, the hide screen is
    /// removed. mLandscapeStarted is never cleared here, so this runs only on the first entry into
    /// the range.
    /// </summary>
    void HandleLandscape() {
        if(!mLandscapeStarted) {
            mLandscapeStarted = true;
            mTimeToNext = HideScreenDelayIn;
            if(HideScreen != null) {
                if(mHideScreen != null)
                    Destroy(mHideScreen);
                mHideScreen = Instantiate(HideScreen) as GameObject;
            }
        }
        
        if(mTimeToNext > 0) {
            mTimeToNext -= Time.deltaTime;
            if(mTimeToNext <= 0) {
                if(mLandscapeInstance != null)
                    Destroy(mLandscapeInstance);
                if(Landscape != null)
                    mLandscapeInstance = Instantiate(Landscape) as GameObject;

                mTimeToDestroyHide = HideScreenDelayOut;
                Ennemy.KillAll();
            }
        }

        if(mTimeToDestroyHide > 0) {
            mTimeToDestroyHide -= Time.deltaTime;
            if(mTimeToDestroyHide <= 0 && mHideScreen != null) {
                Destroy(mHideScreen);
                mHideScreen = null;
            }
        }
    }

    void Update() {
        // While the game is paused, every timer here is frozen.
        if(Stats.Paused)
            return;

        // The range is half-open: with StartDist 0 and EndDist 1000, a distance of 1000 is already
        // outside.
        if(Stats.Distance >= StartDist && Stats.Distance < EndDist) {
       
            HandleLandscape();

            // The wave timer starts at 0, so the first wave spawns on the first frame in range.
            // Each new wave replaces the previous one, and the timer is set to its TotalLength.
            mNextWaveSpawnTimeLeft -= Time.deltaTime;
            if(mNextWaveSpawnTimeLeft <= 0) {
                if(mWaveInstance != null) {
                    Destroy(mWaveInstance);
                    mWaveInstance = null;
                }
                int waveIdx = Random.Range(0, Sequences.Length);
                mWaveInstance = Instantiate(Sequences[waveIdx]) as GameObject;
                CinematicPlayer cp = mWaveInstance.GetComponent<CinematicPlayer>();
                cp.StartCine();
                Debug.Log(name + " starts wave : " + cp.name);
                mNextWaveSpawnTimeLeft = cp.TotalLength;
            }
        } else {
            if(mLandscapeInstance != null) {
                // Zero marks the despawn timer as idle, so it is armed only once per exit.
                if(mTimeToDespawn == 0)
                    mTimeToDespawn = HideScreenDelayOut;
            }
        }

        if(mTimeToDespawn != 0) {
            if(mLandscapeInstance != null) {
                mTimeToDespawn -= Time.deltaTime;
                // When the delay runs out, the landscape and the current wave are destroyed and
                // enemies are cleared.
                if(mTimeToDespawn <= 0) {
                    Destroy(mLandscapeInstance);
                    if(mWaveInstance != null) {
                        Destroy(mWaveInstance);
                        mWaveInstance = null;
                    }
                    Ennemy.KillAll();
                    mLandscapeInstance = null;
                    mTimeToDespawn = 0;
                }
            }
        }
    }
}
