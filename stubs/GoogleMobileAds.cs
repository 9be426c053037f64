// Stands in for the Google Mobile Ads SDK (banner only): no network; it prints what it is asked.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdSize { Banner }
	public enum AdPosition { Top }

	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView {
		string id;

		public BannerView(string id, AdSize size, AdPosition position)
		{
			this.id = id;
			Debug.Log("AdMob: BannerView " + id + " " + size + " " + position);
		}

		public void LoadAd(AdRequest request) { Debug.Log("AdMob: LoadAd " + id); }
		public void Show() { Debug.Log("AdMob: Show banner " + id); }
		public void Hide() { Debug.Log("AdMob: Hide banner " + id); }
	}
}
