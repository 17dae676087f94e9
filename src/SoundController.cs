using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One voice set's sounds. Each sound is a scene object with its own AudioSource, set in the scene
/// like every other public field. The sound settings are read on every call, so a change in the
/// settings screen applies at once.
/// </summary>
public class SoundController : MonoBehaviour {

	public GameObject[] AudioSource_Background;
	public GameObject[] AudioSource_Voice;
	public GameObject[] AudioSource_Other;
	public GameObject AudioSource_EnemyKill;
	public GameObject AudioSource_BlackHole;

	private List<AudioSource> pausedSources = new List<AudioSource>();

	/// <summary>
	/// Started as a coroutine: after delay seconds the playing background stops and background
	/// index starts. Index 0 is the round's music, 3 the game-over music.
	/// </summary>
	public IEnumerator PlaySound_Background(int index, float delay) {
		yield return new WaitForSeconds(delay);
		foreach (GameObject background in AudioSource_Background) {
			background.audio.Stop();
		}
		if (!GLOBAL.DISABLESOUND_BG) {
			AudioSource_Background[index].audio.Play();
		}
	}

	public void PlaySound_Voice(int index) {
		if (!GLOBAL.DISABLESOUND_VOICE) {
			AudioSource_Voice[index].audio.Play();
		}
	}

	public void PlaySound_Other(int index) {
		if (!GLOBAL.DISABLESOUND) {
			AudioSource_Other[index].audio.Play();
		}
	}

	public void PlaySound_EnemyKill() {
		if (!GLOBAL.DISABLESOUND) {
			AudioSource_EnemyKill.audio.Play();
		}
	}

	public void PlaySound_BlackHole() {
		if (!GLOBAL.DISABLESOUND) {
			AudioSource_BlackHole.audio.Play();
		}
	}

	public void StopSound_BlackHole() {
		AudioSource_BlackHole.audio.Stop();
	}

	/// <summary>
	/// Pauses every source of this controller that is playing; UnpauseSound resumes just those.
	/// </summary>
	public void PauseSound() {
		foreach (AudioSource source in GetComponentsInChildren<AudioSource>()) {
			if (source.isPlaying) {
				source.Pause();
				pausedSources.Add(source);
			}
		}
	}

	public void UnpauseSound() {
		foreach (AudioSource source in pausedSources) {
			source.Play();
		}
		pausedSources.Clear();
	}
}
