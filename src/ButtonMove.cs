using UnityEngine;

/// <summary>
/// Short press animation: the button shrinks and comes back.
/// </summary>
public class ButtonMove : MonoBehaviour {

	public float moveTime = 0.2f;	// アニメーション時間
	public float scaleDown = 0.1f;	// 一番縮んだ時の縮小率

	Vector3 baseScale;
	float time;
	bool isMove;

	void Awake() {
		baseScale = transform.localScale;
	}

	void Update() {
		if (!isMove) {
			return;
		}
		time += Time.deltaTime;
		if (time >= moveTime) {
			isMove = false;
			transform.localScale = baseScale;
			return;
		}
		transform.localScale = baseScale * (1 - scaleDown * Mathf.Sin(Mathf.PI * time / moveTime));
	}

	public void SetISMove() {
		isMove = true;
		time = 0;
	}
}
