using UnityEngine;

/// <summary>
/// Sound effects: play layers over what plays, playSolo replaces what the second source plays.
/// </summary>
public class SoundBarScr : MonoBehaviour
{
    public static SoundBarScr instance;
    public AudioClip[] clips;
    private AudioSource aus, solo;

    void Awake()
    {
        instance = this;
        aus = GetComponent<AudioSource>();
        solo = gameObject.AddComponent<AudioSource>();
    }

    public void play(int id)
    {
        play(id, 1, 1);
    }

    public void play(int id, float volume, float pitch)
    {
        if (!MyConst.isSound)
            return;
        aus.pitch = pitch;
        aus.PlayOneShot(clips[id], volume);
    }

    public void playSolo(int id)
    {
        if (!MyConst.isSound)
            return;
        solo.clip = clips[id];
        solo.Play();
    }
}
