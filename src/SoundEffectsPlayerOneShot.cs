using UnityEngine;

public class SoundEffectsPlayerOneShot : MonoBehaviour
{
    public AudioSource audioSource;

    public AudioClip[] scoredSFX;

    private void Awake()
    {
        //Find the scored audio clips
        Object[] SFXClips3 = Resources.LoadAll("SFX/ScoredSFXAudio");
        scoredSFX = new AudioClip[SFXClips3.Length];
        for (int i = 0; i < SFXClips3.Length; i++)
        {
            scoredSFX[i] = SFXClips3[i] as AudioClip;
        }
    }

    public void ScoredSFX()
    {
        audioSource.clip = scoredSFX[Random.Range(0, scoredSFX.Length)];
        // PlayOneShot lets overlapping score sounds play together without cutting each other off.
        audioSource.PlayOneShot(audioSource.clip);
    }
}
