// Stands in for the AppLovin ad SDK: no network; it prints what it is asked and answers the listener object
// (found by name) through SendMessage("onAppLovinEventReceived", event): a load answers "LOADED", a show plays
// the rewarded video to its end at once and answers "HIDDENREWARDED".
using UnityEngine;

public static class AppLovin {
	static string listener;
	static bool ready;

	public static void SetSdkKey(string key) { Debug.Log("AppLovin: SetSdkKey " + key); }
	public static void SetListener(string objectName) { Debug.Log("AppLovin: SetListener " + objectName); listener = objectName; }
	public static void Initialize() { Debug.Log("AppLovin: Initialize"); }
	public static bool IsIncentInterstitialReady() { return ready; }

	public static void LoadRewardedInterstitial()
	{
		Debug.Log("AppLovin: LoadRewardedInterstitial");
		ready = true;
		Send("LOADED");
	}

	public static void ShowRewardedInterstitial()
	{
		Debug.Log("AppLovin: ShowRewardedInterstitial");
		ready = false;
		Send("HIDDENREWARDED");
	}

	static void Send(string eventName)
	{
		GameObject.Find(listener).SendMessage("onAppLovinEventReceived", eventName);
	}
}
