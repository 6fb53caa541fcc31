/*
 * Creates a SoundManager from the prefab in Awake when none is registered, so Start can use it.
 * Music starts when the MusicEnabled preference is 1, and game time then runs at double speed.
 */
using System;
using UnityEngine;

[Serializable]
public class GameControl : MonoBehaviour
{
    public GameObject soundManagerPrefab;

	public virtual void Awake()
    {
        if (SoundManager.soundManager == null)
        {
            UnityEngine.Object.Instantiate(soundManagerPrefab, transform.position, Quaternion.identity);
        }
    }

	public virtual void Start()
    {
        if (PlayerPrefs.GetInt("MusicEnabled") == 1)
        {
            SoundManager.soundManager.PlayLevelMusic();
        }
        Time.timeScale = 2;
    }
}
