/*
 * Initializes Unity Ads with gameId and loads placementId's video at Start, shows it on request,
 * and on a finished video creates an AdsSheep reward.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {

	public string gameId;
	public string placementId;

	// Use this for initialization
	void Start () {
		Advertisement.Initialize(gameId);
		LoadVideo();
	}

	private void LoadVideo()
	{
		Advertisement.Load(placementId);
	}

	/// <summary>
	/// Reached by AdManager's SendMessage("ShowVideo").
	/// </summary>
	private void ShowVideo()
	{
		Advertisement.Show(placementId, OnVideoEnd);
	}

	// 動画の終了時に呼ばれる
	private void OnVideoEnd(bool finished)
	{
		Debug.Log( "UnityAds :: finished " + finished );
		if(finished) GameObject.Find("AdsSheep").GetComponent<AdsSheep>().CreateReward();
		// Loads again after every end, whether the video finished or not, so another can be shown
		// later.
		LoadVideo();
	}

	public bool isVideoReady()
	{
		return Advertisement.IsReady(placementId);
	}
}
