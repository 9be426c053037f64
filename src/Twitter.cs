using UnityEngine;

/// <summary>
/// Opens the tweet page with the message; the image is not sent.
/// </summary>
public class Twitter : MonoBehaviour {

	public void Tweet(string message, string image) {
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(message));
	}
}
