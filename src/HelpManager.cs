using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First-run help: the first tap starts it on page 0, each later tap turns a page, and after the
/// last page "Help" is recorded and the help removes itself.
/// </summary>
public class HelpManager : MonoBehaviour {

	public string[] pageText;	// ページごとの説明
	public Text helpText;

	bool isStartHelp;
	int page;

	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			if (!isStartHelp) {
				isStartHelp = true;
				page = 0;
			} else {
				page++;
			}
			if (page >= pageText.Length) {
				PlayerPrefs.SetInt("Help", 1);
				GameObject.Find("gameManager").GetComponent<gameManager>().SetIsHelp(false);
				Destroy(gameObject);
				return;
			}
			helpText.text = pageText[page];
		}
	}

	public bool GetStartHelp() {
		return isStartHelp;
	}
}
