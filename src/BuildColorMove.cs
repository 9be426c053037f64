using UnityEngine;

/// <summary>
/// While enabled, fades the building's material alpha up to 1.
/// </summary>
public class BuildColorMove : MonoBehaviour {

	public float fadeTime = 1.0f;	// 0から1になるまでの時間

	MeshRenderer meshRenderer;

	void Awake() {
		meshRenderer = GetComponent<MeshRenderer>();
	}

	void Update() {
		Color c = meshRenderer.material.color;
		if (c.a < 1) {
			c.a = Mathf.Min(1, c.a + Time.deltaTime / fadeTime);
			meshRenderer.material.color = c;
		}
	}
}
