/*
 * Holds shared zombie prefabs, textures and sound clips, reached through the static instance that
 * Awake sets.
 */
using UnityEngine;

public class Storage : MonoBehaviour {
    public static Storage instance;
    public GameObject[] prefZombie;
    public Texture[] textruresZombie;
    public AudioClip[] soundsZomb;
    public AudioClip brickBroke;
    public AudioClip[] crashSound;
	// Use this for initialization
	void Awake () {
        instance = this;
	}
}
