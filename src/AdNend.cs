/*
 * Loads a Nend interstitial at Start with the Android key and spot ID and shows it on request. The
 * load, show and click events of the shared interstitial instance go to handlers that only log,
 * and OnDestroy removes those handlers.
 */
using UnityEngine;
using NendUnityPlugin.AD;

public class AdNend : MonoBehaviour {

	//Nend IDs
	public string iOS_apiKey;
	public string iOS_spotId;
	
	public string Android_apiKey;
	/// <summary>
	/// Start's load uses this pair, and the iOS pair is not read here.
	/// </summary>
	public string Android_spotId;
	
	
	// Use this for initialization
	void Start() {
		// 成功時・失敗時に通知されるメソッドを登録
		NendUnityPlugin.AD.NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;
		NendUnityPlugin.AD.NendAdInterstitial.Instance.AdShown += OnShowInterstitialAd;
		NendUnityPlugin.AD.NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAd;

		// ロードを実行
		NendUnityPlugin.AD.NendAdInterstitial.Instance.Load(Android_apiKey, Android_spotId);
	}
	
	// Update is called once per frame
	void Update () {

	
	}

	// シングルトンから登録を外す
	void OnDestroy() {
		// Removing the same handlers stops the shared instance from calling into a destroyed
		// component.
		NendUnityPlugin.AD.NendAdInterstitial.Instance.AdLoaded -= OnFinishLoadInterstitialAd;
		NendUnityPlugin.AD.NendAdInterstitial.Instance.AdShown -= OnShowInterstitialAd;
		NendUnityPlugin.AD.NendAdInterstitial.Instance.AdClicked -= OnClickInterstitialAd;
	}
	
	/// <summary>
	/// Shows whatever the Start load produced, and nothing here loads again after a show.
	/// </summary>
	public void ShowInterstitial()
	{
		Debug.Log("Nend");
		// 広告を表示
		NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
	}
	
	// ロードに成功したときに通知される
	public void OnFinishLoadInterstitialAd(object sender, NendAdInterstitialLoadEventArgs args) {
		Debug.Log("広告のロード完了イベントを受け取りました。");
	}
	
	// 広告がクリックされたときに通知されます。
	public void OnClickInterstitialAd(object sender, NendAdInterstitialClickEventArgs args) {
		Debug.Log("広告のクリックイベントを受け取りました。");
	}
	// 広告が表示されたときに通知されます。
	public void OnShowInterstitialAd(object sender, NendAdInterstitialShowEventArgs args) {
		Debug.Log("広告の表示イベントを受け取りました。");
	}
	
	
}
