// Stands in for the Unity Ads SDK (namespace UnityEngine.Advertisements): no network; it prints what it is
// asked, a load makes the video ready at once and a show plays it to its end at once.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool ready;

		public static void Initialize(string gameId) { Debug.Log("UnityAds: Initialize " + gameId); }
		public static void Load(string placementId) { Debug.Log("UnityAds: Load " + placementId); ready = true; }
		public static bool IsReady(string placementId) { return ready; }

		// finished(true) once the video has played to its end
		public static void Show(string placementId, System.Action<bool> finished)
		{
			Debug.Log("UnityAds: Show " + placementId);
			ready = false;
			finished(true);
		}
	}
}
