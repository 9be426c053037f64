/*
 * Signs the local user in to the social platform on Awake and reports achievements as complete by
 * array index.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour 
{

	public string[] androidAchievementID;


	void Awake() 
	{
		// ログインチェック
		Social.localUser.Authenticate((bool success) => {
			Debug.Log ("login: " + success);
		});
	}

	public void SetAchievement(int index) 
	{
		Social.ReportProgress (
			androidAchievementID[index],
			100.0f,//(double progress)

			//成功（true）／失敗（false）を戻り値とともに返す
			(bool success) => {
			}
		);
	}
	
		void Start() 
	{
	}
	
	
	void Update() 
	{
	}
}
