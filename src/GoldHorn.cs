using UnityEngine;

/// <summary>
/// One gold horn of a reward: waiting while it flies to the counter, then added to the balance.
/// </summary>
public class GoldHorn : MonoBehaviour {

	public float flyTime = 0.8f;	// カウンターまで飛ぶ時間

	gameManager gameManagerScript;
	Vector3 startPosition;
	float time;

	void Start() {
		gameManagerScript = GameObject.Find("gameManager").GetComponent<gameManager>();
		gameManagerScript.AddWaitGoldHornNum(1);
		startPosition = transform.position;
	}

	void Update() {
		time += Time.deltaTime;
		transform.position = Vector3.Lerp(startPosition, gameManagerScript.GoldHornNumText.transform.position, time / flyTime);
		if (time >= flyTime) {
			gameManagerScript.AddGoldHornNum(1);
			gameManagerScript.AddWaitGoldHornNum(-1);
			Destroy(gameObject);
		}
	}
}
