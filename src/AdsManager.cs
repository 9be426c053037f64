using UnityEngine;

/// <summary>
/// Runs the fever: StartFever multiplies income by the fever rates for feverTime seconds, and
/// SetLoadingFever (the fever's video was watched) switches the rest of it to the loading rates.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public float tapFeverRate = 2.0f;			// フィーバー中のタップ倍率
	public float tapLoadingFeverRate = 3.0f;	// コストを払ったフィーバー中のタップ倍率
	public float timeFeverRate = 2.0f;			// フィーバー中の秒間倍率
	public float timeLoadingFeverRate = 3.0f;	// コストを払ったフィーバー中の秒間倍率
	public float feverTime = 30.0f;				// フィーバーの長さ（秒）

	private bool isFever;
	private bool isLoadingFever;
	private float feverTimeLeft;	// フィーバー残り時間
	private int feverNum;			// フィーバー回数

	void Update()
	{
		if (!isFever)
		{
			return;
		}
		feverTimeLeft -= Time.deltaTime;
		// 時間切れでフィーバー終了
		if (feverTimeLeft <= 0)
		{
			isFever = false;
			isLoadingFever = false;
			Debug.Log("Fever end");
		}
	}

	// フィーバー開始
	public void StartFever()
	{
		isFever = true;
		isLoadingFever = false;
		feverTimeLeft = feverTime;
		feverNum++;
		Debug.Log("Fever start " + feverTime + "s");
	}

	// 動画を見たら残り時間をコストを払ったフィーバーにする
	public void SetLoadingFever()
	{
		isLoadingFever = isFever;
	}

	public bool GetIsFever()
	{
		return isFever;
	}

	public bool GetIsLoadingFever()
	{
		return isLoadingFever;
	}

	public float GetTapFeverRate()
	{
		return tapFeverRate;
	}

	public float GetTapLoadingFeverRate()
	{
		return tapLoadingFeverRate;
	}

	public float GetTimeFeverRate()
	{
		return timeFeverRate;
	}

	public float GetTimeLoadingFeverRate()
	{
		return timeLoadingFeverRate;
	}

	public int GetFeverNum()
	{
		return feverNum;
	}

	public void Save()
	{
		PlayerPrefs.SetInt("feverNum", feverNum);
	}

	public void Load()
	{
		feverNum = PlayerPrefs.GetInt("feverNum");
	}
}
