/*
 * Loads the jump and death clips for the current skin from Resources and plays a random clip of
 * either kind on request.
 */
using UnityEngine;

public class SoundEffectsPlayer : MonoBehaviour
{
    public AudioSource audioSource;
    public SettingsScript settings;

    public AudioClip[] jumpSFX;
    public AudioClip[] deadSFX;
    public AudioClip[] scoredSFX;

    private void Awake()
    {
        //Find settings for skin ID
        settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<SettingsScript>();
        int skinIDLoaded = settings.skinID;

        //Find the audio of the corresponding skin ID
        Object[] jumpClips = Resources.LoadAll("SFX/JumpSFX/Audio" + skinIDLoaded);
        jumpSFX = new AudioClip[jumpClips.Length];
        for (int i = 0; i < jumpClips.Length; i++)
        {
            jumpSFX[i] = jumpClips[i] as AudioClip;
        }

        Object[] deadClips = Resources.LoadAll("SFX/DeadSFX/Audio" + skinIDLoaded);
        deadSFX = new AudioClip[deadClips.Length];
        for (int i = 0; i < deadClips.Length; i++)
        {
            deadSFX[i] = deadClips[i] as AudioClip;
        }
    }

    public void JumpSFX()
    {
        // The integer Random.Range excludes its upper bound, which gives an index from 0 to
        // Length-1; the array needs at least one clip.
        audioSource.clip = jumpSFX[Random.Range(0, jumpSFX.Length)];
        audioSource.Play();
    }

    public void DeadSFX()
    {
        audioSource.clip = deadSFX[Random.Range(0, deadSFX.Length)];
        audioSource.Play();
    }
}
