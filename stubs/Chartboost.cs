// Stands in for the Chartboost ad SDK: no network; it prints what it is asked,
// a load makes the video ready at once and a show plays it to its end at once.
using UnityEngine;

namespace AdSdk.Chartboost {
	public static class ChartboostSdk {
		static bool ready;

		public static void Initialize(string appId) { Debug.Log("ChartBoost: Initialize " + appId); }
		public static void Load(string placementId) { Debug.Log("ChartBoost: Load " + placementId); ready = true; }
		public static bool IsReady(string placementId) { return ready; }

		// finished(true) once the video has played to its end
		public static void Show(string placementId, System.Action<bool> finished)
		{
			Debug.Log("ChartBoost: Show " + placementId);
			ready = false;
			finished(true);
		}
	}
}
