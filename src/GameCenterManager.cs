using UnityEngine;

/// <summary>
/// Reports achievement index once the total of sheep reaches its threshold, then moves the index on.
/// </summary>
public class GameCenterManager : MonoBehaviour {

	public string[] achievementSheepNum;	// 実績ごとの累積羊数(decimal文字列)
	public AchievementManager achievementManagerScript;
	public createSheep createSheepScript;

	public bool GetIsCheck() {
		return Social.localUser.authenticated;
	}

	public void CheckUpdate(int index, decimal sumSheepCount) {
		if (index < achievementSheepNum.Length && sumSheepCount >= decimal.Parse(achievementSheepNum[index])) {
			achievementManagerScript.SetAchievement(index);
			createSheepScript.AddGameCenterIndex();
		}
	}
}
