/*
 * Plays a five-slide story. Each slide sets a material on this object, two subtitle lines and a
 * spawned voice-over object. A slide advances on timeout or a Next tap, goes back on Previous, and
 * Level1 loads on Skip or after the last slide. The onStorySlide flags hold the state. A
 * transition only stages voice, material and text in the temp fields and sets updateTheatrics, and
 * the next frame's Update applies them. Pointer raycasts supply both the hovered button, read by
 * StoryButtonScript, and the tapped one.
 */
using System;
using UnityEngine;

[Serializable]
public class StoryControlScript : MonoBehaviour
{
	public Material storySlide1;
	public Material storySlide2;
	public Material storySlide3;
	public Material storySlide4;
	public Material storySlide5;
	public GameObject storySlide1Voice;
	public GameObject storySlide2Voice;
	public GameObject storySlide3Voice;
	public GameObject storySlide4Voice;
	public GameObject storySlide5Voice;
	public GameObject backGroundMusic;
	/// <summary>
	/// Time the current slide began. Each timeout is measured from it, and every transition resets
	/// it.
	/// </summary>
	private float startTime;
	private int i;
	private bool[] flags;
	/// <summary>
	/// Instance of the current slide's voice prefab. It is destroyed before the next is spawned so
	/// voice-overs do not overlap.
	/// </summary>
	private GameObject voiceOver;
	/// <summary>
	/// Set when a transition has staged new temp values. It is cleared and applied at the top of
	/// the following Update.
	/// </summary>
	private bool updateTheatrics;
	/// <summary>
	/// Exactly one of these five flags is true at any time, starting with slide 1 in Start.
	/// </summary>
	private bool onStorySlide1;
	private bool onStorySlide2;
	private bool onStorySlide3;
	private bool onStorySlide4;
	private bool onStorySlide5;
	private GameObject tempSound;
	private Material tempStoryMaterial;
	private string tempText1;
	private string tempText2;
	private GameObject touchedObject;
	/// <summary>
	/// Static so StoryButtonScript instances can compare themselves against it. It is rewritten
	/// every frame and is null when no storyboard button is under the pointer.
	/// </summary>
	[NonSerialized]
	public static GameObject hoverButton;

	public virtual void Start()
	{
		// Slide timers read Time.time, which does not advance while timeScale is 0.
		Time.timeScale = 1;
		this.startTime = Time.time;
		this.flags = new bool[20];
		for (this.i = 0; this.i < 20; this.i++)
		{
			this.flags[this.i] = true;
		}
		this.updateTheatrics = false;
		this.onStorySlide1 = true;
		this.onStorySlide2 = false;
		this.onStorySlide3 = false;
		this.onStorySlide4 = false;
		this.onStorySlide5 = false;
		// Slide 1 is applied directly here rather than staged.
		this.voiceOver = (GameObject)UnityEngine.Object.Instantiate(this.storySlide1Voice, this.transform.position, this.transform.rotation);
		this.gameObject.renderer.material = this.storySlide1;
		// There is no earlier slide, so Previous starts hidden and untappable.
		this.DisableRenderers("PreviousButton");
		// The Unity null check also skips a destroyed manager.
		if (PluginManager.manager)
		{
			PluginManager.manager.ToggleBannerAd(false);
		}
		EtceteraAndroid.hideProgressDialog();
	}

	public virtual void Update()
	{
		// touchedObject is non-null only on the frame Fire1 is released over a collider.
		StoryControlScript.hoverButton = this.GetHoveredButton();
		this.touchedObject = this.GetTouchedButton();
		// Because staging happens below this block, each slide change appears one frame after the
		// timeout or tap that caused it.
		if (this.updateTheatrics)
		{
			this.updateTheatrics = false;
			if (this.voiceOver != null)
			{
				UnityEngine.Object.Destroy(this.voiceOver);
			}
			this.voiceOver = (GameObject)UnityEngine.Object.Instantiate(this.tempSound, this.transform.position, this.transform.rotation);
			this.gameObject.renderer.material = this.tempStoryMaterial;
			((TextMesh)GameObject.Find("StoryText1").GetComponent(typeof(TextMesh))).text = this.tempText1;
			((TextMesh)GameObject.Find("StoryText2").GetComponent(typeof(TextMesh))).text = this.tempText2;
		}
		if (this.onStorySlide1)
		{
			// Slide durations are 10.5, 6, 7, 9.5 and 7 seconds. For example, if slide 1 starts at
			// Time.time 2.0, it advances on the first frame after 12.5.
			if (!(Time.time <= this.startTime + 10.5f))
			{
				this.startTime = Time.time;
				this.onStorySlide1 = false;
				this.onStorySlide2 = true;
				this.tempSound = this.storySlide2Voice;
				this.tempStoryMaterial = this.storySlide2;
				this.updateTheatrics = true;
				this.EnableRenderers("PreviousButton");
				this.SetSubtitles(2);
			}
			if (this.touchedObject != null)
			{
				if (this.touchedObject.name.Equals("NextButton"))
				{
					this.startTime = Time.time;
					this.onStorySlide1 = false;
					this.onStorySlide2 = true;
					this.tempSound = this.storySlide2Voice;
					this.tempStoryMaterial = this.storySlide2;
					this.updateTheatrics = true;
					this.EnableRenderers("PreviousButton");
					this.SetSubtitles(2);
				}
				else if (this.touchedObject.name.Equals("SkipButton"))
				{
					// The current voice-over is destroyed before the scene switch.
					UnityEngine.Object.Destroy(this.voiceOver);
					this.LoadLevel1();
				}
			}
		}
		else if (this.onStorySlide2)
		{
			if (!(Time.time <= this.startTime + 6))
			{
				this.startTime = Time.time;
				this.onStorySlide2 = false;
				this.onStorySlide3 = true;
				this.tempSound = this.storySlide3Voice;
				this.tempStoryMaterial = this.storySlide3;
				this.updateTheatrics = true;
				this.SetSubtitles(3);
			}
			if (this.touchedObject != null)
			{
				if (this.touchedObject.name.Equals("NextButton"))
				{
					this.startTime = Time.time;
					this.onStorySlide2 = false;
					this.onStorySlide3 = true;
					this.tempSound = this.storySlide3Voice;
					this.tempStoryMaterial = this.storySlide3;
					this.updateTheatrics = true;
					this.SetSubtitles(3);
				}
				else if (this.touchedObject.name.Equals("PreviousButton"))
				{
					this.startTime = Time.time;
					this.onStorySlide2 = false;
					this.onStorySlide1 = true;
					this.tempSound = this.storySlide1Voice;
					this.tempStoryMaterial = this.storySlide1;
					this.updateTheatrics = true;
					this.DisableRenderers("PreviousButton");
					this.SetSubtitles(1);
				}
				else if (this.touchedObject.name.Equals("SkipButton"))
				{
					UnityEngine.Object.Destroy(this.voiceOver);
					this.LoadLevel1();
				}
			}
		}
		else if (this.onStorySlide3)
		{
			if (!(Time.time <= this.startTime + 7))
			{
				this.startTime = Time.time;
				this.onStorySlide3 = false;
				this.onStorySlide4 = true;
				this.tempSound = this.storySlide4Voice;
				this.tempStoryMaterial = this.storySlide4;
				this.updateTheatrics = true;
				this.SetSubtitles(4);
			}
			if (this.touchedObject != null)
			{
				if (this.touchedObject.name.Equals("NextButton"))
				{
					this.startTime = Time.time;
					this.onStorySlide3 = false;
					this.onStorySlide4 = true;
					this.tempSound = this.storySlide4Voice;
					this.tempStoryMaterial = this.storySlide4;
					this.updateTheatrics = true;
					this.SetSubtitles(4);
				}
				else if (this.touchedObject.name.Equals("PreviousButton"))
				{
					this.startTime = Time.time;
					this.onStorySlide3 = false;
					this.onStorySlide2 = true;
					this.tempSound = this.storySlide2Voice;
					this.tempStoryMaterial = this.storySlide2;
					this.updateTheatrics = true;
					this.SetSubtitles(2);
				}
				else if (this.touchedObject.name.Equals("SkipButton"))
				{
					UnityEngine.Object.Destroy(this.voiceOver);
					this.LoadLevel1();
				}
			}
		}
		else if (this.onStorySlide4)
		{
			if (!(Time.time <= this.startTime + 9.5f))
			{
				this.startTime = Time.time;
				this.onStorySlide4 = false;
				this.onStorySlide5 = true;
				this.tempSound = this.storySlide5Voice;
				this.tempStoryMaterial = this.storySlide5;
				this.updateTheatrics = true;
				// Slide 5 is last, so Next is hidden. Going back to slide 4 shows it again.
				this.DisableRenderers("NextButton");
				this.SetSubtitles(5);
			}
			if (this.touchedObject != null)
			{
				if (this.touchedObject.name.Equals("NextButton"))
				{
					this.startTime = Time.time;
					this.onStorySlide4 = false;
					this.onStorySlide5 = true;
					this.tempSound = this.storySlide5Voice;
					this.tempStoryMaterial = this.storySlide5;
					this.updateTheatrics = true;
					this.DisableRenderers("NextButton");
					this.SetSubtitles(5);
				}
				else if (this.touchedObject.name.Equals("PreviousButton"))
				{
					this.startTime = Time.time;
					this.onStorySlide4 = false;
					this.onStorySlide3 = true;
					this.tempSound = this.storySlide3Voice;
					this.tempStoryMaterial = this.storySlide3;
					this.updateTheatrics = true;
					this.SetSubtitles(3);
				}
				else if (this.touchedObject.name.Equals("SkipButton"))
				{
					UnityEngine.Object.Destroy(this.voiceOver);
					this.LoadLevel1();
				}
			}
		}
		else if (this.onStorySlide5)
		{
			// Slide 5 has no successor, so its timeout loads Level1 instead of staging a
			// transition.
			if (!(Time.time <= this.startTime + 7))
			{
				UnityEngine.Object.Destroy(this.voiceOver);
				this.LoadLevel1();
			}
			if (this.touchedObject != null)
			{
				if (this.touchedObject.name.Equals("PreviousButton"))
				{
					this.startTime = Time.time;
					this.onStorySlide5 = false;
					this.onStorySlide4 = true;
					this.tempSound = this.storySlide4Voice;
					this.tempStoryMaterial = this.storySlide4;
					this.updateTheatrics = true;
					this.EnableRenderers("NextButton");
					this.SetSubtitles(4);
				}
				else if (this.touchedObject.name.Equals("SkipButton"))
				{
					UnityEngine.Object.Destroy(this.voiceOver);
					this.LoadLevel1();
				}
			}
		}
	}

	/// <summary>
	/// Shows a progress dialog and loads the Level1 scene. The first-run message appears when the
	/// TerrainDataDecompressed preference is 0 or absent. The method then sets that preference to 1
	/// and saves it, so later loads show the shorter message.
	/// </summary>
	public virtual void LoadLevel1()
	{
		if (PlayerPrefs.GetInt("TerrainDataDecompressed") == 0)
		{
			PlayerPrefs.SetInt("TerrainDataDecompressed", 1);
			PlayerPrefs.Save();
			EtceteraAndroid.showProgressDialog("Launching game for the first time ... ", "This will take a minute");
		}
		else
		{
			EtceteraAndroid.showProgressDialog("Loading ... ", "Please Wait");
		}
		Application.LoadLevel("Level1");
	}

	/// <summary>
	/// Stages the subtitle lines for slide i (1 to 5); they appear only when the updateTheatrics
	/// block runs. Any other value leaves the earlier text staged.
	/// </summary>
	public virtual void SetSubtitles(int i)
	{
		if (i == 1)
		{
			this.tempText1 = "It was a sunny day and the unsuspecting Domingos of Dodge City";
			this.tempText2 = "were going on with their chores, when it all started";
		}
		else if (i == 2)
		{
			this.tempText1 = "Riding out from the hilly horizon, ";
			this.tempText2 = "the Dandits attacked the town";
		}
		else if (i == 3)
		{
			this.tempText1 = "The Domingos were taken by surprise, ";
			this.tempText2 = "and failed to defend themselves";
		}
		else if (i == 4)
		{
			this.tempText1 = "The Dandits took hold of their loved ones, the Dominitas, ";
			this.tempText2 = "and rode back into the Dusty Bad Lands";
		}
		else if (i == 5)
		{
			this.tempText1 = "It was up to the Domingos to go after the Dandits ";
			this.tempText2 = "and rescue their loved ones";
		}
	}

	/// <summary>
	/// Returns the hit object only on the frame Fire1 is released while the pointer ray hits
	/// something, and plays the tap sound then. No tag is checked, so Update relies on object
	/// names.
	/// </summary>
	public virtual GameObject GetTouchedButton()
	{
		RaycastHit raycastHit = default(RaycastHit);
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		GameObject result;
		if (Physics.Raycast(ray, out raycastHit) && Input.GetButtonUp("Fire1"))
		{
			if (SoundManager.soundManager)
			{
				SoundManager.soundManager.PlayButtonTapSound();
			}
			result = raycastHit.collider.gameObject;
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Turns off every renderer and collider under the named object, so it is hidden and the
	/// pointer raycasts pass through it. The object itself stays active, which keeps it findable by
	/// GameObject.Find for EnableRenderers.
	/// </summary>
	public virtual void DisableRenderers(string name)
	{
		Component[] renderers = GameObject.Find(name).GetComponentsInChildren(typeof(Renderer));
		Component[] colliders = GameObject.Find(name).GetComponentsInChildren(typeof(Collider));
		foreach (Component component in renderers)
		{
			component.renderer.enabled = false;
		}
		foreach (Component component in colliders)
		{
			component.collider.enabled = false;
		}
	}

	/// <summary>
	/// Re-enables every renderer and collider under the named object, making the button visible and
	/// tappable again.
	/// </summary>
	public virtual void EnableRenderers(string name)
	{
		Component[] renderers = GameObject.Find(name).GetComponentsInChildren(typeof(Renderer));
		Component[] colliders = GameObject.Find(name).GetComponentsInChildren(typeof(Collider));
		foreach (Component component in renderers)
		{
			component.renderer.enabled = true;
		}
		foreach (Component component in colliders)
		{
			component.collider.enabled = true;
		}
	}

	/// <summary>
	/// Returns the nearest object hit by the pointer ray only if it is tagged StoryBoardButton,
	/// otherwise null.
	/// </summary>
	public virtual GameObject GetHoveredButton()
	{
		RaycastHit raycastHit = default(RaycastHit);
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		GameObject result = null;
		if (Physics.Raycast(ray, out raycastHit) && raycastHit.collider.gameObject.tag.Equals("StoryBoardButton"))
		{
			result = raycastHit.collider.gameObject;
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
