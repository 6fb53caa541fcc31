/*
 * Fades the splash renderer toward black after three seconds of the level. It then switches audio
 * to the camera listener and starts music and sound according to saved preferences. Finally it
 * enables UI input and removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashScreenControl : MonoBehaviour
{
	public Renderer splashRenderer;
	public AudioSource themeMusic;
	public AudioListener thisAudioListener;
	public AudioListener cameraAudiosListener;
	public UICamera uICamera;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Time.timeSinceLevelLoad > 3)
		{
			this.splashRenderer.material.color = Color.Lerp(this.splashRenderer.material.color, Color.black, Time.deltaTime * 3);
		}
		// Only the blue channel is tested. This hand-off runs once, because the object is
		// destroyed at its end.
		if (this.splashRenderer.material.color.b < 0.01f)
		{
			this.cameraAudiosListener.enabled = true;
			this.thisAudioListener.enabled = false;
			if (PlayerPrefs.GetInt("MusicEnabled") == 1)
			{
				this.themeMusic.Play();
			}
			if (PlayerPrefs.GetInt("AudioEnabled") == 1)
			{
				SoundManager.soundManager.AudioEnabled(true);
			}
			else
			{
				SoundManager.soundManager.AudioEnabled(false);
			}
			this.uICamera.enabled = true;
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
