using UnityEngine;

/// <summary>
/// Real-clock time for the offline gain: a stamp now and the seconds passed since one.
/// </summary>
public class TimeManager : MonoBehaviour
{
	public long GetNowTime()
	{
		return System.DateTime.Now.Ticks;
	}

	// 引数の時刻から今までの秒
	public double GetElapseSec(long since)
	{
		return new System.TimeSpan(GetNowTime() - since).TotalSeconds;
	}
}
