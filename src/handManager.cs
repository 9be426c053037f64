/*
 * Keeps each hand's upgrade data (level, first-build flag, a precomputed cost per level and fever
 * level thresholds) and computes how much a tap is worth. The cost and fever tables are built
 * once, written to PlayerPrefs and read back on later loads. Save stores levels, first-build flags
 * and fever check indexes, and gameManager decides when Save and Load run. GetTotalAddPerTap
 * multiplies each hand's add and level by skillManager's multiplier and tensei rate and, during
 * fever, by an AdsManager fever rate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class handManager : MonoBehaviour {
	/// <summary>
	/// Cost tables and fever timing tables both have this many entries per hand.
	/// </summary>
	public const int HAND_LEVEL_MAX = 100;
	public const int HAND_INFO_MAX = 10;
	//クラスを扱えんのか。

	//ゲームマネージャー
	public gameManager gameManagerScript;
	//フィーバータイミング、フィーバータイミング用のリスト
	public HandInfo[] handInfo = new HandInfo[HAND_INFO_MAX];
	/// <summary>
	/// Entries match handInfo by index.
	/// </summary>
	public FeverTimingInfo[] feverTimingInfo = new FeverTimingInfo[HAND_INFO_MAX];

	//フィーバー画像を切り替えるよ。
	bool isChangeFeverIcon;


	//メニューのアイコンを格納するシリアライズな構造体。
	public Sprite[] menuIconSprite = new Sprite[HAND_INFO_MAX];
	
	/// <summary>
	/// Found in Start, so GetTotalAddPerTap depends on Start having run.
	/// </summary>
	skillManager skillManagerScript;

	public AdsManager adsManagerScript;


	void Start() {
		skillManagerScript = GameObject.Find("skillManager").GetComponent<skillManager>();
	}

	/// <summary>
	/// costList[0] is the hand's base cost, and each later entry is ceil(rateA^(j+1) * prev + prev
	/// * rateB). With cost 100, rate A 1.002 and rate B 0.45, level 1 is 100 * 1.004004 + 45 =
	/// 145.4004, which rounds up to 146. Every entry is also stored as a string.
	/// </summary>
	void SetCostList() {
		for (int i = 0; i < handInfo.Length; i++) {
			for (int j = 0; j < HAND_LEVEL_MAX; j++) {
				decimal repCost = 0m;

				if (j == 0) {
					repCost = handInfo[i].cost;
				}else {
					repCost = Math.Ceiling(PowerDecimal((decimal)gameManagerScript.GetSheepRateA(), j + 1) * handInfo[i].costList[j - 1] + handInfo[i].costList[j - 1] * (decimal)gameManagerScript.GetSheepRateB());
				}

				handInfo[i].costList[j] = repCost;
				PlayerPrefs.SetString(i.ToString() + "handInfoCostList" + j.ToString(), repCost.ToString());
			}
		}
	}

	/// <summary>
	/// Multiplies baseNum by itself pow times, so a pow of zero or below returns 1.
	/// </summary>
	decimal PowerDecimal(decimal baseNum, decimal pow) {

		decimal num = 1;
		for (; pow > 0; pow--) {
			num *= baseNum;			
		}
		return num;
	}

	public decimal GetCost(int index, int lv) {
		// Levels at or past the maximum use the last table entry.
		if(lv >= HAND_LEVEL_MAX) {
			return handInfo[index].costList[99];
		}
		return handInfo[index].costList[lv];
	}

	void Update() {

	}


	public ulong GetLevel(int handIndex) {
		return handInfo[handIndex].level;
	}

	public void AddLevel(int handIndex) {
		handInfo[handIndex].level++;
	}

	//要するに、1個1個の積算ではなくて、鉄の剣とか、の複数の積算ですかな

	//とりあえず、HPに関しては積算だ。
	public decimal GetTotalAddPerTap(int id = -1) {
		// An id of -1 sums every hand, and any other id gives that single hand. For example, add
		// 2, level 3, skill multiplier 1.5 and tensei rate 1 give 9. During a fever with a tap
		// fever rate of 2, that becomes 18.
		decimal value = 0;
		if (id == -1) {
			for (int i = 0; i < HAND_INFO_MAX; i++) {

				// Hands at level 0 add nothing.
				decimal baseAdd = (decimal)handInfo[i].add * handInfo[i].level;
				decimal mul = (decimal)skillManagerScript.GetMultiValue(handInfo[i].skillID);

				if (!adsManagerScript.GetIsFever()) {
					value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate();
				}else if (adsManagerScript.GetIsLoadingFever()) {		//フィーバーコストを払っていたら
					value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate() * (decimal)adsManagerScript.GetTapLoadingFeverRate();
				}else {
					value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate() * (decimal)adsManagerScript.GetTapFeverRate();
				}
			}
		}else {

			decimal baseAdd = (decimal)handInfo[id].add * handInfo[id].level;
			decimal mul = (decimal)skillManagerScript.GetMultiValue(handInfo[id].skillID);

			if (!adsManagerScript.GetIsFever()) {
				value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate();
			}else if (adsManagerScript.GetIsLoadingFever()) {		//フィーバーコストを払っていたら
				value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate() * (decimal)adsManagerScript.GetTapLoadingFeverRate();
			}else {
				value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate() * (decimal)adsManagerScript.GetTapFeverRate();
			}
		}

		return value;
	}

	public bool GetIsFirstHand(int index) {
		return handInfo[index].isFirstBuild;
	}
	
	public void OnIsFirstHand(int index) {
		handInfo[index].isFirstBuild = true;
	}

	public Sprite GetMenuIconSprite(int handIndex) {
		return menuIconSprite[handIndex];
	}

	/// <summary>
	/// Hand 0 goes back to level 1 and the rest to 0, and fever progress is cleared. Costs and
	/// first-build flags are left as they are.
	/// </summary>
	public void TenseiReset() {
		//これ逆効果か？
		handInfo[0].level = 1;
		for (int i = 1; i < handInfo.Length; i++) {
			handInfo[i].level = 0;
		}

		//フィーバーチェックも初期化。
		for (int i = 0; i < HAND_INFO_MAX; i++) {
			feverTimingInfo[i].checkIndex = 0;
			isChangeFeverIcon = false;
		}
	}

	void CreateFeverTimingList() {
		for (int j = 0; j < HAND_INFO_MAX; j++) {
			for (int i = 0; i < HAND_LEVEL_MAX; i++) {
				// Each entry is startTiming * (i + 1). A start of 10 gives thresholds of 10, 20,
				// 30 and so on.
				feverTimingInfo[j].timingList[i] = feverTimingInfo[j].startTiming + (feverTimingInfo[j].startTiming * i);
				PlayerPrefs.SetInt(j.ToString() + "handFeverList" + i.ToString(), feverTimingInfo[j].timingList[i]);
			}
		}
	}

	public void CheckFeverTiming(int handIndex) {

		// Below timingChangeLv, the icon flag is raised only when the level reaches the current
		// threshold, and checkIndex moves forward by one. For example, level 10 with a start of 10
		// moves the index from 0 to 1, so the next threshold is 20. At or above timingChangeLv,
		// every call raises the flag.
		if ((int)GetLevel(handIndex) < feverTimingInfo[handIndex].timingChangeLv) {
			if ((int)GetLevel(handIndex) >= feverTimingInfo[handIndex].timingList[feverTimingInfo[handIndex].checkIndex]) {
				feverTimingInfo[handIndex].checkIndex ++;
				isChangeFeverIcon = true;
			}
		}else {
			isChangeFeverIcon = true;
		}
	}

	public bool GetIsChangeFeverIcon() {
		return isChangeFeverIcon;
	}

	public void ResetIsChangeFeverIcon() {
		// Callers read the flag with GetIsChangeFeverIcon and then clear it here.
		isChangeFeverIcon = false;
	}
	
	public void Save() {
		//ハンドのレベルをセーブしまーす
		for (int i = 0; i < handInfo.Length; i++) {
			// Levels are ulong, so they are stored as strings and parsed back in Load.
			PlayerPrefs.SetString("handInfoLevel" + i.ToString(), handInfo[i].level.ToString());
			if (handInfo[i].isFirstBuild) {
				PlayerPrefs.SetInt("handInfoIsFirstBuild" + i.ToString(), 1);
			}else {
				PlayerPrefs.SetInt("handInfoIsFirstBuild" + i.ToString(), 0);
			}
		}

		for (int i = 0; i < HAND_INFO_MAX; i++) {
			PlayerPrefs.SetInt("handFeverCheck" + i.ToString(), feverTimingInfo[i].checkIndex);
		}
	}

	public void Load() {
		//データが存在していたら、掘り出してくる
		if (PlayerPrefs.HasKey("handInfoLevel0")) {
			for (int i = 0; i < handInfo.Length; i++) {
				handInfo[i].level = ulong.Parse(PlayerPrefs.GetString("handInfoLevel" + i.ToString()));
				if (PlayerPrefs.GetInt("handInfoIsFirstBuild" + i.ToString()) == 1) {
					handInfo[i].isFirstBuild = true;
				}else {
					handInfo[i].isFirstBuild = false;
				}
			}
		}

		// Once cost tables are saved they are read back rather than rebuilt, so later changes to
		// the sheep rates do not reach existing saves.
		if(PlayerPrefs.HasKey("0handInfoCostList0")) {
			for (int i = 0; i < handInfo.Length; i++) {
				for (int j = 0; j < HAND_LEVEL_MAX; j++) {
					handInfo[i].costList[j] = decimal.Parse(PlayerPrefs.GetString(i.ToString() + "handInfoCostList" + j.ToString()));
				} 
			}
		}else{
			SetCostList();
		}

		//フィーバータイミングリストをロード
		if (PlayerPrefs.HasKey("0handFeverList0")) {
			for (int i = 0; i < HAND_INFO_MAX; i++) {
				for (int j = 0; j < HAND_LEVEL_MAX; j++) {
					feverTimingInfo[i].timingList[j] = PlayerPrefs.GetInt(i.ToString() + "handFeverList" + j.ToString());
				}
			}

			// Check indexes are read only together with the saved fever tables.
			for (int i = 0; i < HAND_INFO_MAX; i++) {
				feverTimingInfo[i].checkIndex = PlayerPrefs.GetInt("handFeverCheck" + i.ToString());
			}
		}else{
			CreateFeverTimingList();
		}
	}

	[Serializable]
	public class HandInfo {
		public ulong add;
		public ulong level;
		public int skillID;
		public bool isFirstBuild;

		//コスト。羊交配システムの採用によって、更に扱いが難しくなったのでリスト化して見えるとしよう
		public ulong cost;
		/// <summary>
		/// One precomputed cost per level, filled by SetCostList or by Load.
		/// </summary>
		public decimal[] costList = new decimal[HAND_LEVEL_MAX];
	}

	[Serializable]
	public class FeverTimingInfo {
		public int startTiming;
		public int timingChangeLv;
		public int checkIndex;

		public int[] timingList = new int[HAND_LEVEL_MAX];
	}
}
