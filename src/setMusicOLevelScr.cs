/*
 * Plays the music clip at an index on this object's AudioSource, replacing what was playing; the
 * index must lie inside music.
 */
using UnityEngine;

public class setMusicOLevelScr : MonoBehaviour
{
    public static setMusicOLevelScr instance;
    public AudioClip[] music;
    private AudioSource aus;

    void Awake()
    {
        instance = this;
        aus = GetComponent<AudioSource>();
    }

    public void setMusic(int id)
    {
        aus.clip = music[id];
        aus.Play();
    }
}
