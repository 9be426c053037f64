/*
 * Initializes the Chartboost SDK and loads a video for placementId at Start, shows it when asked,
 * and asks AdsSheep for a reward only when the video finished.
 */
using UnityEngine;
using AdSdk.Chartboost;

public class ChartboostAds : MonoBehaviour {

	public string appId;
	public string placementId;

	// Use this for initialization
	void Start () {
		ChartboostSdk.Initialize(appId);
		LoadVideo();
	}

	private void LoadVideo()
	{
		ChartboostSdk.Load(placementId);
	}

	/// <summary>
	/// Reached by AdManager's SendMessage("ShowVideo").
	/// </summary>
	private void ShowVideo()
	{
		ChartboostSdk.Show(placementId, OnVideoEnd);
	}

	// 動画の終了時に呼ばれる
	private void OnVideoEnd(bool finished)
	{
		Debug.Log( "ChartBoost :: finished " + finished );
		if(finished) GameObject.Find("AdsSheep").GetComponent<AdsSheep>().CreateReward();
		// Reloads after every end, finished or not, so the next show has a video requested.
		LoadVideo();
	}

	public bool isVideoReady()
	{
		return ChartboostSdk.IsReady(placementId);
	}
}
