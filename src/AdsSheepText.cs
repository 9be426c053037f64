/*
 * Holds one Text whose content SetText replaces with the given string.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsSheepText : MonoBehaviour {

	public Text text;

	public void SetText(string setText) {
		text.text = setText;
	}
}
