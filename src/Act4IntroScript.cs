/*
 * Plays an intro voice clip and then loads Level61. Start resets the time scale and records the
 * start time. Update spawns the voice prefab after 0.1 s. After 11 s, or when Fire1 is released,
 * it destroys the voice, shows a loading dialog and loads Level61.
 */
using UnityEngine;

[System.Serializable]
public class Act4IntroScript : MonoBehaviour {
	public GameObject Act4IntroVoice;
	public GameObject backGroundMusic;
	float startTime;
 
	int i;
	bool[] flags;
	GameObject voiceOver;
	
	// Use this for initialization
	public void Start () {
		Time.timeScale = 1;
		startTime = Time.time;
		flags = new bool[20];
		for(i = 0; i < 2; i++)
		flags[i]=true;
		
		if(PluginManager.manager)
			PluginManager.manager.ToggleBannerAd( false );
		
		EtceteraAndroid.hideProgressDialog();
	}
	
	// Update is called once per frame
	public void Update () {
		if(Time.time > startTime + 0.1f && flags[0])	
		{
			voiceOver = 	(GameObject)Instantiate (Act4IntroVoice, transform.position, transform.rotation);
			flags[0] = false;
		}
		
		if((Time.time > startTime + 11 && flags[1]) || Input.GetButtonUp("Fire1"))
		{
			// Clearing flags[1] stops the timed condition from firing again, but a Fire1 release
			// still enters this block.
			flags[1] = false;
			if(voiceOver!=null)
				Destroy(voiceOver);
				
			EtceteraAndroid.showProgressDialog("Loading ... ", "Please Wait");
			Application.LoadLevel("Level61");
		}	
	}
}
