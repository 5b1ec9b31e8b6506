/*
 * Exposes the latest awakened instance statically, so any script can play one-shot clips through
 * its AudioSource.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer instance;
    AudioSource audio;
	// Use this for initialization
	void Awake () {
        instance = this;
        audio = GetComponent<AudioSource>();
	}
    public void PlaySound(AudioClip clip)
    {
        audio.PlayOneShot(clip);
    }
}
