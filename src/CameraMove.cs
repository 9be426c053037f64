using UnityEngine;

/// <summary>
/// Frames the owned buildings: the highest owned building's camera rate scales the start size,
/// keeping the bottom edge of the view where it started.
/// </summary>
public class CameraMove : MonoBehaviour {

	public float moveSpeed = 2.0f;	// 追いつく速さ(1秒あたりの割合)
	buildManager buildManagerScript;
	Camera cam;
	Vector3 startPosition;
	float startSize;
	Vector3 targetPosition;
	float targetSize;
	bool isBuildMoveEnd;

	void Awake() {
		buildManagerScript = GameObject.Find("buildManager").GetComponent<buildManager>();
		cam = GetComponent<Camera>();
		startPosition = transform.position;
		startSize = cam.orthographicSize;
		targetPosition = startPosition;
		targetSize = startSize;
	}

	void Update() {
		// 購入ではレベルが上がる前に呼ばれるので、枠はこのフレームで決める
		if (isBuildMoveEnd) {
			isBuildMoveEnd = false;
			targetSize = startSize;
			for (int i = buildManager.BUILD_INFO_MAX - 1; i >= 0; i--) {
				if (buildManagerScript.GetLevel(i) > 0) {
					targetSize = startSize * buildManagerScript.GetCameraMoveRate(i);
					break;
				}
			}
			targetPosition = startPosition + new Vector3(0, targetSize - startSize, 0);
		}
		float rate = Mathf.Clamp01(moveSpeed * Time.deltaTime);
		cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, targetSize, rate);
		transform.position = Vector3.Lerp(transform.position, targetPosition, rate);
	}

	// ビルドが建った時に呼ばれる
	public void OnisBuildMoveEnd() {
		isBuildMoveEnd = true;
	}
}
