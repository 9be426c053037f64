using UnityEngine;

/// <summary>
/// Sends "Exec" to its exec object every GetTime(level) seconds once StartExec has run. The time
/// left is saved under this object's name.
/// </summary>
public class ExecManager : MonoBehaviour
{
	public float[] timeList = { 1.0f };	// レベルごとの実行間隔（秒）

	private GameObject execObject;	// Execを送る相手
	private int level;
	private float time;				// 次の実行までの残り秒
	private bool isExec;
	private bool isLoad;			// ロードした残り秒を最初の待ちに使う

	void Update()
	{
		if (!isExec)
		{
			return;
		}
		time -= Time.deltaTime;
		if (time <= 0)
		{
			// 先に次の待ちを入れる（Exec側からStartExecされてもいいように）
			time = GetTime(level);
			execObject.SendMessage("Exec");
		}
	}

	public void SetExecObject(GameObject obj)
	{
		execObject = obj;
	}

	public void StartExec(int lv)
	{
		level = lv;
		if (!isLoad)
		{
			time = GetTime(level);
		}
		isLoad = false;
		isExec = true;
	}

	// 表の範囲に収めて返す
	public float GetTime(int lv)
	{
		return timeList[Mathf.Clamp(lv, 0, timeList.Length - 1)];
	}

	public void Save()
	{
		PlayerPrefs.SetFloat(gameObject.name + "ExecTime", time);
	}

	public void Load()
	{
		if (PlayerPrefs.HasKey(gameObject.name + "ExecTime"))
		{
			time = PlayerPrefs.GetFloat(gameObject.name + "ExecTime");
			// もう動いていればそのまま続きを数える
			isLoad = !isExec && time > 0;
		}
	}
}
