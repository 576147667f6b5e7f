using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the hit and explosion clips through this object's AudioSource; Monsters sends both.
/// </summary>
public class ExplosionSound : MonoBehaviour {
	public AudioClip HitSound;
	public AudioClip ExplosionClip;

	void PlayHitSound () {
		audio.clip = HitSound;
		audio.Play();
	}

	void PlayExplosionSound () {
		audio.clip = ExplosionClip;
		audio.Play();
	}
}
