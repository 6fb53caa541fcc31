using System;
using UnityEngine;

/// <summary>
/// Where the phone plug-ins meet the game: banner ads, store purchases, the native alert's answer
/// and analytics events.
/// </summary>
[Serializable]
public class PluginManager : MonoBehaviour
{
	[NonSerialized]
	public static PluginManager manager;
	
	// What the open native alert is asking, so its answer can be acted on.
	[NonSerialized]
	public static string etceteraMessageState;
	
	public void Awake() {
		// Only the first instance becomes the manager and survives scene loads; later copies
		// destroy themselves.
		if (manager == null) {
			manager = this;
			DontDestroyOnLoad(gameObject);
			BannerAd.loaded = OnBannerAdLoaded;
			EtceteraAndroid.alertButtonClicked = OnAlertButtonClicked;
			BannerAd.Load();
		}
		else
			Destroy(gameObject);
	}
	
	public void ToggleBannerAd(bool state) {
		// Once ads were bought off, the banner never shows again.
		if (state && PlayerPrefs.GetInt("AdsDisabled") == 0)
			BannerAd.Show();
		else
			BannerAd.Hide();
	}
	
	public void OnBannerAdLoaded() {
		// Only the menu decides whether a loaded banner shows.
		if (MainMenuControlScript.control)
			MainMenuControlScript.control.BannerAdLoaded();
	}
	
	public void PurchaseItem(string sku) {
		if (!StoreBilling.Purchase(sku))
			return;
		
		if (sku == "buy50coins" || sku == "buy150coins") {
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (sku == "buy50coins" ? 50 : 150));
			PlayerPrefs.Save();
			MainMenuControlScript.control.UpdateCoinCount();
		}
		else if (sku == "disableads") {
			PlayerPrefs.SetInt("AdsDisabled", 1);
			PlayerPrefs.Save();
			ToggleBannerAd(false);
		}
	}
	
	public void OnAlertButtonClicked(string buttonText) {
		if (etceteraMessageState == "Quit" && buttonText == "Yes")
			Application.Quit();
	}
	
	public void AddFlurryLog(string log) {
		Analytics.LogEvent(log);
	}
	
	public void AddFlurryLogWithParameters(string log, string parameterKey, string parameterValue) {
		Analytics.LogEvent(log, parameterKey, parameterValue);
	}
}
