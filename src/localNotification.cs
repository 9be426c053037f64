using UnityEngine;

/// <summary>
/// The phone's reminder service: keeps the one scheduled text and delay and prints them.
/// </summary>
public class localNotification : MonoBehaviour {

	public string[] message;	// 通知の文言

	bool isNotification = true;
	string scheduleText;
	int scheduleSec;

	public void SetNotifitationMode(bool mode) {
		isNotification = mode;
	}

	public int GetMessageMax() {
		return message.Length;
	}

	public void addLocalNotification(int index, int sec) {
		if (!isNotification) {
			return;
		}
		scheduleText = message[index];
		scheduleSec = sec;
		Debug.Log("localNotification: \"" + scheduleText + "\" in " + scheduleSec + " s");
	}

	public void CancelLocalNotification() {
		scheduleText = null;
		scheduleSec = 0;
		Debug.Log("localNotification: cancel");
	}
}
