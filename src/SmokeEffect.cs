using UnityEngine;

/// <summary>
/// The smoke of a newly bought building: hidden until buildManager's SetActive message, then shown
/// and removed after playTime seconds (buildManager.TenseiReset puts a new one in its place).
/// </summary>
public class SmokeEffect : MonoBehaviour {

	public float playTime = 1.0f;	// 再生時間

	// buildManagerのBroadcastMessageから
	public void SetActive() {
		GetComponent<Renderer>().enabled = true;
		Destroy(gameObject, playTime);
	}
}
