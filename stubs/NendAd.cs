// Stands in for the nend ad SDK (interstitial only): no network; it prints what it is asked, Load raises
// AdLoaded and Show raises AdShown at once. AdClicked never fires.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD {
	public class NendAdInterstitialLoadEventArgs : EventArgs {}
	public class NendAdInterstitialShowEventArgs : EventArgs {}
	public class NendAdInterstitialClickEventArgs : EventArgs {}

	public class NendAdInterstitial {
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();

		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked { add {} remove {} } // nobody clicks here

		public void Load(string apiKey, string spotId)
		{
			Debug.Log("Nend: Load " + apiKey + " " + spotId);
			if (AdLoaded != null) AdLoaded(this, new NendAdInterstitialLoadEventArgs());
		}

		public void Show()
		{
			Debug.Log("Nend: Show interstitial");
			if (AdShown != null) AdShown(this, new NendAdInterstitialShowEventArgs());
		}
	}
}
