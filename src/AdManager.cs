/*
 * Picks an ad network by weighted random choice and forwards show requests to it by SendMessage.
 * Start keeps only the entries marked Android, sums their weights and finds the four network
 * scripts by object name, so it must run before any show or readiness call. Each video pick
 * rebuilds the list from the networks that are ready at that moment, while interstitial picks use
 * the list built once in Start. A separate flag gates the Nend web view.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdManager : MonoBehaviour {

	/// <summary>
	/// One network entry: weight sets its share of random picks, and only the Android flag is read.
	/// </summary>
	[System.Serializable]
	public class AdInfo
	{
		public GameObject AdObj;
		public int weight;
		public bool iOS;
		public bool Android;
	}

	public AdInfo[] video;
	public AdInfo[] interstitial;
	
	
	private int totalVideoWeight;

	private int totalInterstitialWeight;

	public List<AdInfo> videoList = new List<AdInfo>();
	public List<AdInfo> interstitialList = new List<AdInfo>();

	private UnityAds unityAdsScript;
	private VungleAds vungleAdsScript;
	private ChartboostAds chartboostAdsScript;
	private AdApplovin adAppLovinScript;

	private bool canDispWeb = false;


	public int showInterstitialProb = 20;

	
	// Use this for initialization
	void Start () {
		videoList.Clear();
		for(int i = 0; i < video.Length; i++)
		{
			bool ok = true;
			if(!video[i].Android)ok = false;
			if(ok) videoList.Add(video[i]);
			
		}
		
		for(int i = 0; i < interstitial.Length; i++)
		{
			bool ok = true;
			if(!interstitial[i].Android)ok = false;
			if(ok) interstitialList.Add(interstitial[i]);
		}
		
		
		totalVideoWeight = 0;
		for (int i = 0; i < videoList.Count; i++)
		{
			totalVideoWeight += videoList[i].weight;
		}
		
		totalInterstitialWeight = 0;
		for (int i = 0; i < interstitialList.Count; i++)
		{
			totalInterstitialWeight += interstitialList[i].weight;
		}

		unityAdsScript = GameObject.Find("UnityAds").GetComponent<UnityAds>();
		vungleAdsScript = GameObject.Find("Vungle").GetComponent<VungleAds>();
		chartboostAdsScript = GameObject.Find("ChartBoostAds").GetComponent<ChartboostAds>();
		adAppLovinScript = GameObject.Find("AdApplovin").GetComponent<AdApplovin>();
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Draws in [0, total) and walks the running sum. For example, weights 3 and 1 send draws 0-2
	/// to index 0 and draw 3 to index 1. A total of zero matches no entry and leaves the uniform
	/// pick below.
	/// </summary>
	int GetInterstitialIndex()
	{
		int random = Random.Range(0, totalInterstitialWeight);
		int value = 0;
		for (int i = 0; i < interstitialList.Count; i++)
		{
			value += interstitialList[i].weight;
			if (random < value) return i;
		}
		
		return Random.Range(0, interstitialList.Count);

	}

	int GetVideoIndex()
	{		
		videoList.Clear();
		for(int i = 0; i < video.Length; i++)
		{
			bool ok = true;
			if(!video[i].Android)ok = false;
			if(ok)
			{
				// Positions 0 to 3 in video are tied to UnityAds, Vungle, Chartboost and AppLovin
				// in that order, so the inspector array must follow it.
				switch(i)
				{
				case 0: if(unityAdsScript.isVideoReady()) videoList.Add(video[i]); break; //UnityAds 
				case 1: if(vungleAdsScript.isVideoReady()) videoList.Add(video[i]); break; //Vungle
				case 2: if(chartboostAdsScript.isVideoReady()) videoList.Add(video[i]); break;  //ChartBoost
				case 3: if(adAppLovinScript.isVideoReady()) videoList.Add(video[i]); break; //AdApplovin
				}
			} 
		}

		if (videoList.Count == 0) return -1;
	
		
		// totalVideoWeight still sums every Android entry from Start. When some networks are not
		// ready, the draw can exceed the ready weights, and the uniform pick below decides.
		int random = Random.Range(0, totalVideoWeight);
		int value = 0;
		for (int i = 0; i < videoList.Count; i++)
		{
			value += videoList[i].weight;
			if (random < value) return i;
		}
		
		return Random.Range(0, videoList.Count);
	}
	
	public void ShowVideo()
	{
		// The returned index refers to videoList, not to the video array.
		int index = GetVideoIndex();

		if( index == -1 ) return;


		videoList[index].AdObj.SendMessage("ShowVideo");

	}
	
	public void ShowInterstitial(bool forceShow = false)
	{

		Debug.Log("ShowInterstitial");

	
		int index = GetInterstitialIndex();
		Debug.Log("Index : " + index.ToString());
		
		Debug.Log("Index : " + interstitialList[index].AdObj.name);

		interstitialList[index].AdObj.SendMessage("ShowInterstitial");
		
	}
	

	public void ShowWebAd()
	{
		// canDispWeb is set by EnableWebAd and cleared by DisableWebAd, while HideWebAd leaves it
		// set.
		if(!canDispWeb) return;


		//ブラックアウト中に動作したらバグる
		GameObject blackout = GameObject.Find("BlackOut");
		if(blackout)
		{
			if(blackout.GetComponent<UnityEngine.UI.Image>().color.a != 0) return;
		}
		GameObject.Find("NendWebView").SendMessage("Show");
	}

	public void HideWebAd()
	{
		GameObject.Find("NendWebView").SendMessage("Hide");

	}
	
	public void EnableWebAd()
	{
		canDispWeb = true;
		GameObject.Find("NendWebView").SendMessage("Show");
	}
	public void DisableWebAd()
	{
		canDispWeb = false;
		GameObject.Find("NendWebView").SendMessage("Hide");
	}

	/// <summary>
	/// Needs at least four entries in video, indexed like the switch in GetVideoIndex, and returns
	/// true if any Android-enabled network is ready.
	/// </summary>
	public bool isVideoReady()
	{
		bool can = false;
		if(video[0].Android) { if(unityAdsScript.isVideoReady())can =  true; }//UnityAds
		if(video[1].Android) { if(vungleAdsScript.isVideoReady())can =  true; }//Vungle
		if(video[2].Android) { if(chartboostAdsScript.isVideoReady())can =  true; }//ChartBoostAds
		if(video[3].Android) { if(adAppLovinScript.isVideoReady())can =  true; }//AdApplovin
		
		return can;	
	}

}
