/*
 * Owns three sound channels for a player: movement, impact and attack. Each channel is set up and
 * then started or stopped through its own method, with clip, volume, pitch, maximum distance and
 * loop. Update silences the movement channel on every frame the player's health script reports
 * death.
 */
using UnityEngine;
public class GartetiaPlayerAudio : MonoBehaviour {
	public AudioSource asMovement;
	public AudioSource asImpact;
	public AudioSource asAttack;
	public playerPlugInScript pipScript;
	void Start () {
		
	}
	void Update () {
		if (pipScript.gartetiaPlayerHealthScript.isDead) {
			if (asMovement.isPlaying) {
				asMovement.Stop ();
			}
		}
	}
	public void AudioSourceMovement (AudioClip _clip, bool _play, float _volume, float _pitch, float _maxDist, bool _loop) {
		asMovement.clip = _clip;
		asMovement.volume = _volume;
		asMovement.pitch = _pitch;
		asMovement.maxDistance = _maxDist;
		asMovement.loop = _loop;
		// Settings are applied before Play, so playback starts with the values just given. Passing
		// false still updates the settings and then stops the channel.
		if (_play) {
			asMovement.Play ();
		} else {
			asMovement.Stop ();
		}
	}
	public void AudioSourceImpact (AudioClip _clip, bool _play, float _volume, float _pitch, float _maxDist, bool _loop) {
		asImpact.clip = _clip;
		asImpact.volume = _volume;
		asImpact.maxDistance = _maxDist;
		asImpact.loop = _loop;
		asImpact.pitch = _pitch;
		if (_play) {
			asImpact.Play ();
		} else {
			asImpact.Stop ();
		}
	}
	public void AudioSourceAttack (AudioClip _clip, bool _play, float _volume, float _pitch, float _maxDist, bool _loop) {
		asAttack.clip = _clip;
		asAttack.volume = _volume;
		asAttack.maxDistance = _maxDist;
		asAttack.loop = _loop;
		asAttack.pitch = _pitch;
		if (_play) {
			asAttack.Play ();
		} else {
			asAttack.Stop ();
		}
	}
}
