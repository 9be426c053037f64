/*
 * Wraps AppLovin rewarded videos: Start sets the key and listener, initializes the SDK and
 * preloads one video, and named event callbacks grant the reward through AdsSheep.
 */
using UnityEngine;

public class AdApplovin : MonoBehaviour {

	public string SDKKey;
	private bool isReady;

	// Use this for initialization
	void Start () {
		AppLovin.SetSdkKey(SDKKey);
		AppLovin.SetListener(gameObject.name);
		AppLovin.Initialize();
		LoadVideo();
		
	
	}


	
	// Update is called once per frame
	void Update () {	

	}

	
	
	private void LoadVideo()
	{
		AppLovin.LoadRewardedInterstitial();
	}
	
	private void ShowVideo()
	{
		AppLovin.ShowRewardedInterstitial();
	}


	public void onAppLovinEventReceived(string eventName){
		Debug.Log( "AppLovin :: " + eventName );
		
		switch (eventName)
		{
		case "HIDDENREWARDED":
			GameObject.Find("AdsSheep").GetComponent<AdsSheep>().CreateReward();
			// Reloads right after a rewarded video closes so that the next one is ready.
			LoadVideo();
			break;
		case "LOADREWARDEDFAILED":
			this.isReady = false;
			break;
		case "LOADED":
			this.isReady = true;
			break;
		}
	}

	/// <summary>
	/// Readiness comes from the SDK, not from isReady.
	/// </summary>
	public bool isVideoReady()
	{
		if(AppLovin.IsIncentInterstitialReady()){
			return true;
		}

		return AppLovin.IsIncentInterstitialReady();
	}


}
