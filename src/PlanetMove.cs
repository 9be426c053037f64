using UnityEngine;

/// <summary>
/// Turns the planet slowly about z.
/// </summary>
public class PlanetMove : MonoBehaviour {

	public float rotateSpeed = 2.0f;	// 1秒あたりの回転角度

	Quaternion startRotation;

	void Awake() {
		startRotation = transform.localRotation;
	}

	void Update() {
		transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
	}

	// 転生時に最初の向きに戻す
	public void InitRotation() {
		transform.localRotation = startRotation;
	}
}
