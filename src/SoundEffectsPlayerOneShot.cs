/*
 * Loads the scoring clips from one Resources folder and plays a random one each time ScoredSFX is
 * called.
 */
using UnityEngine;

public class SoundEffectsPlayerOneShot : MonoBehaviour
{
    public AudioSource audioSource;

    public AudioClip[] scoredSFX;

    private void Awake()
    {
        //Find the scored audio clips
        Object[] scoredClips = Resources.LoadAll("SFX/ScoredSFXAudio");
        scoredSFX = new AudioClip[scoredClips.Length];
        for (int i = 0; i < scoredClips.Length; i++)
        {
            scoredSFX[i] = scoredClips[i] as AudioClip;
        }
    }

    public void ScoredSFX()
    {
        audioSource.clip = scoredSFX[Random.Range(0, scoredSFX.Length)];
        // PlayOneShot lets a new scoring sound overlap one that is still playing instead of
        // cutting it off.
        audioSource.PlayOneShot(audioSource.clip);
    }
}
