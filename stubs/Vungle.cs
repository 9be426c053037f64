// Stands in for the Vungle ad SDK: no network; it prints what it is asked,
// a load makes the video ready at once and a show plays it to its end at once.
using UnityEngine;

namespace AdSdk.Vungle {
	public static class VungleSdk {
		static bool ready;

		public static void Initialize(string appId) { Debug.Log("Vungle: Initialize " + appId); }
		public static void Load(string placementId) { Debug.Log("Vungle: Load " + placementId); ready = true; }
		public static bool IsReady(string placementId) { return ready; }

		// finished(true) once the video has played to its end
		public static void Show(string placementId, System.Action<bool> finished)
		{
			Debug.Log("Vungle: Show " + placementId);
			ready = false;
			finished(true);
		}
	}
}
