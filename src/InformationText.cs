using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The explanation of a newly bought building; removes itself after lifeTime seconds.
/// </summary>
public class InformationText : MonoBehaviour {

	public string[] informationText;	// ビルドごとの説明
	public Text text;
	public float lifeTime = 3.0f;

	void Start() {
		Destroy(gameObject, lifeTime);
	}

	public void SetText(int id) {
		text.text = informationText[id];
	}
}
