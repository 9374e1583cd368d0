/*
 * Plays clips found by name in one list: one-shots go through soundSource, and looping or single
 * clips go through clipSource, via a static instance set in Awake.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioClip[] clips;
    public AudioSource soundSource;
    public AudioSource clipSource;

    void Awake()
    {
        instance = this;
    }

    AudioClip GetClip(string name)
    {
        // Array.Find gives the first clip with a matching name, or null when none matches.
        return Array.Find(clips, clip => clip.name == name);
    }

    public void PlaySound(string name)
    {
        soundSource.PlayOneShot(GetClip(name), 1f);
    }

    public void PlaySoundClip(string name, bool loop)
    {
        clipSource.clip = GetClip(name);
        clipSource.loop = loop;
        clipSource.Play();
    }

    public void StopSoundClip()
    {
        clipSource.Stop();
    }
}
