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
        Object[] SFXClips = Resources.LoadAll("SFX/JumpSFX/Audio" + skinIDLoaded);
        jumpSFX = new AudioClip[SFXClips.Length];
        for (int i = 0; i < SFXClips.Length; i++)
        {
            jumpSFX[i] = SFXClips[i] as AudioClip;
        }

        Object[] SFXClips2 = Resources.LoadAll("SFX/DeadSFX/Audio" + skinIDLoaded);
        deadSFX = new AudioClip[SFXClips2.Length];
        for (int i = 0; i < SFXClips2.Length; i++)
        {
            deadSFX[i] = SFXClips2[i] as AudioClip;
        }
    }

    public void JumpSFX()
    {
        // An empty folder leaves the array empty and this index throws.
        audioSource.clip = jumpSFX[Random.Range(0, jumpSFX.Length)];
        audioSource.Play();
    }

    public void DeadSFX()
    {
        audioSource.clip = deadSFX[Random.Range(0, deadSFX.Length)];
        audioSource.Play();
    }
}
