using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour {

	public string Android_Banner;
	public string ios_Banner;
	
	AdRequest request;
	BannerView bannerView;


	/// <summary>
	/// The banner is built in Awake, so bannerView exists before any Start can call HideBanner or
	/// ShowBanner.
	/// </summary>
	void Awake()
	{
		Debug.Log("AdMob wake");
		
		RequestBanner();
	}
	
	// Update is called once per frame
	void Update () {

	
	}

	/// <summary>
	/// Each call makes a new BannerView and replaces the stored reference.
	/// </summary>
	public void RequestBanner()
	{
		Debug.Log("AdMob banner");
		string str = Android_Banner;
		
		
		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(str, AdSize.Banner, AdPosition.Top);
		
		// Create an empty ad request.
		request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
		bannerView.Show();

	}
	
	public void HideBanner()
	{
		bannerView.Hide();
	}
	public void ShowBanner()
	{
		bannerView.Show();
	}
}
