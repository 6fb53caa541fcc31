/*
 * Single shared audio player reached through the static soundManager field. The first instance to
 * wake claims the field and survives scene loads, and later copies destroy their own objects. Each
 * Play method does nothing while audioEnabled is false. Domino sounds come from pools of sources:
 * each call takes the first idle source and cuts it off after a fixed time, so overlapping falls
 * or explosions can be heard at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SoundManager : MonoBehaviour {
	
	[System.NonSerialized]
	static public SoundManager soundManager;
	
	public bool audioEnabled;
	
	public bool isTouchDevice;
	
	// Menu button sounds
	public AudioSource mainMenuButtonSound;
	public AudioSource levelButtonSound;
	
	// Domino sounds
	public AudioSource[] dominoCreationSounds;
	public AudioSource[] dominoFallSounds;
	public AudioSource[] dominoEraseSounds;
	public AudioSource[] dominoExplosionSounds;
	
	// Cannon Sound
	public AudioSource cannonSound;
	
	// Turnstile Sound
	public AudioSource turnstileTurnSound;
	
	// No sound
	public AudioSource noSound;
	
	// Level Complete/Failed Sound
	public AudioSource levelCompleteSound;
	public AudioSource levelFailedSound;
	
	// Level Music
	public AudioSource levelMusic;
	public AudioSource buttonTapSound;
	
	// Gate Unlock
	public AudioSource unlockGateSound;
	
	// Coin
	public AudioSource coinSound;
	
	public void Awake() {
		if (soundManager == null) {
			soundManager = this;
			DontDestroyOnLoad(gameObject);
		}
		
		else
			Destroy(gameObject);
		
		// Only a stored 1 turns audio on, so a missing key (GetInt returns 0) starts muted. This
		// also runs on a duplicate that is about to be destroyed.
		if (PlayerPrefs.GetInt("AudioEnabled") == 1)
			audioEnabled = true;
		else
			audioEnabled = false;
	}

	public void Start () {
		
	}
	
	/// <summary>
	/// Changes only the in-memory flag; nothing here writes it back to PlayerPrefs.
	/// </summary>
	public void AudioEnabled(bool state) {
		audioEnabled = state;
	}
	
	public void PlayMainMenuButtonSound() {
		if(audioEnabled)
			mainMenuButtonSound.Play();
	}

	public void PlayLevelButtonSound() {
		if(audioEnabled)
			levelButtonSound.Play();
	}
	
	public void PlayDominoCreationSound() {
		if(audioEnabled) {
			// If every pooled source is playing, the request is dropped silently, and an empty
			// array plays nothing.
			foreach (AudioSource sound in dominoCreationSounds) {
				if (!sound.isPlaying) {
					sound.Play();
					StartCoroutine(StopSound(sound, 0.3f));
					break;
				}
			}
		}
	}
	
	public void PlayDominoFallSound() {
		if(audioEnabled) {
			foreach (AudioSource sound in dominoFallSounds) {
				if (!sound.isPlaying) {
					sound.Play();
					StartCoroutine(StopSound(sound, 0.3f));
					break;
				}
			}
		}
	}
	
	public void PlayDominoEraseSound() {
		if(audioEnabled) {
			foreach (AudioSource sound in dominoEraseSounds) {
				if (!sound.isPlaying) {
					sound.Play();
					StartCoroutine(StopSound(sound, 0.5f));
					break;
				}
			}
		}
	}
	
	public void PlayDominoExplosionSound() {
		if(audioEnabled) {
			foreach (AudioSource sound in dominoExplosionSounds) {
				if (!sound.isPlaying) {
					sound.Play();
					StartCoroutine(StopSound(sound, 1.5f));
					break;
				}
			}
		}
	}
	
	public void PlayCannonSound() {
		if(audioEnabled)
			cannonSound.Play();
	}
	
	public void PlayTurnstileSound() {
		if(audioEnabled) {
			turnstileTurnSound.Play();
			StartCoroutine(StopSound(turnstileTurnSound, 1.5f));
		}
	}
	
	public void PlayNoSound() {
		if(audioEnabled)
			noSound.Play();
	}
	
	public void PlayLevelCompleteSound() {
		if(audioEnabled)
			levelCompleteSound.Play();
		
	}
	
	public void PlayLevelFailedSound() {
		if(audioEnabled)
			levelFailedSound.Play();
		
	}
	
	public void PlayLevelMusic() {
		// Checking isPlaying keeps repeated calls from restarting the music from the beginning.
		if(audioEnabled && !levelMusic.isPlaying)
			levelMusic.Play();
		
	}
	
	public void PlayButtonTapSound() {
		if(audioEnabled)
			buttonTapSound.Play();
		
	}
	
	public void PlayUnlockGateSound() {
		if(audioEnabled)
			unlockGateSound.Play();
		
	}
	
	public void PlayCoinSound() {
		if(audioEnabled)
			coinSound.Play();
		
	}
	
	/// <summary>
	/// Stops the music even while audio is disabled, unlike the Play methods.
	/// </summary>
	public void StopPlayingLevelMusic() {
		if(levelMusic.isPlaying)
			levelMusic.Stop();
		
	}
	
	/// <summary>
	/// Runs as a coroutine on this manager and stops the source after the delay, whatever it is
	/// playing by then.
	/// </summary>
	public IEnumerator StopSound(AudioSource sound, float time) {
		yield return new  WaitForSeconds(time);
							
		sound.Stop();
	}
}
