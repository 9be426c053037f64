/*
 * Initializes the Vungle SDK with appId and loads a placementId video at Start, shows it on
 * request, and creates an AdsSheep reward when it finished.
 */
using UnityEngine;
using AdSdk.Vungle;

public class VungleAds : MonoBehaviour {

	public string appId;
	public string placementId;

	// Use this for initialization
	void Start () {
		VungleSdk.Initialize(appId);
		LoadVideo();
	}

	private void LoadVideo()
	{
		VungleSdk.Load(placementId);
	}

	/// <summary>
	/// Reached by AdManager's SendMessage("ShowVideo").
	/// </summary>
	private void ShowVideo()
	{
		VungleSdk.Show(placementId, OnVideoEnd);
	}

	// 動画の終了時に呼ばれる
	private void OnVideoEnd(bool finished)
	{
		Debug.Log( "Vungle :: finished " + finished );
		if(finished) GameObject.Find("AdsSheep").GetComponent<AdsSheep>().CreateReward();
		// Requests the next video after every end, finished or not, so another can be shown.
		LoadVideo();
	}

	public bool isVideoReady()
	{
		return VungleSdk.IsReady(placementId);
	}
}
