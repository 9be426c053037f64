using UnityEngine;

/// <summary>
/// The web-view ad: only a shown/hidden state on an object that stays active.
/// </summary>
public class nendWebView : MonoBehaviour {

	bool isShow;

	public void Show() {
		isShow = true;
		Debug.Log("nendWebView: Show");
	}

	public void Hide() {
		isShow = false;
		Debug.Log("nendWebView: Hide");
	}
}
