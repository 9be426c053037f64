/*
 * Load must run before the getters are used: it restores levels, unlocks and tensei level when a
 * save exists, then reads the cost table from PlayerPrefs or, the first time, builds it from each
 * skill's base cost and gameManager's two gold-horn rates and stores it. Save writes levels,
 * unlocks and tensei level but never the cost table. Skill and tensei multipliers both grow
 * linearly from 1.
 */
using UnityEngine;

/// <summary>
/// Holds skill levels, unlocks, gold-horn cost tables and the tensei (rebirth) level, and writes
/// them to PlayerPrefs. Skills are indexed from 0 to SKILL_INFO_MAX - 1.
/// </summary>
public class skillManager : MonoBehaviour
{
	public const int SKILL_INFO_MAX = 23;		// スキル情報最大数
	public const int SKILL_LEVEL_MAX = 100;		// スキルレベル最大値

	// 解放条件と効果の種類
	public enum SkillType
	{
		SHEEP_CREATE,	// ビルド
		HAND,			// ハンド
		TENSEI,			// 転生
		TV,				// 広告羊
		GOLD_HORN,		// ゴールドホーン
		OFF_CREATE,		// オフライン生成
	}

	[System.Serializable]
	public class SkillInfo
	{
		public SkillType type;			// 効果の種類
		public SkillType limitType;		// 解放条件の種類
		public int targetId;			// 解放条件のビルド・ハンド番号
		public int limitNum;			// 解放に必要なレベル（TENSEIなら転生レベル）
		public int adNum;				// 解放に必要な広告羊タップ数
		public ulong level;				// 現在のレベル
		public int levelMax;			// 最大レベル
		public bool isUnLock;			// 解放済みかどうか
		public ulong cost;				// レベル0のゴールドホーンコスト
		public float multiValue;		// 1レベルあたりの倍率増加量
		[TextAreaAttribute(1, 2)]
		public string limitNameText;	// 説明文
		public Sprite menuIconSprite;	// メニューに表示するアイコン
		public decimal[] costList = new decimal[SKILL_LEVEL_MAX];	// コスト格納リスト
	}
	/// <summary>
	/// Every loop below runs to skillInfo.Length, not SKILL_INFO_MAX, so the length set for this
	/// array decides how many skills are priced, saved and loaded.
	/// </summary>
	public SkillInfo[] skillInfo = new SkillInfo[SKILL_INFO_MAX];

	public gameManager gameManagerScript;	// ゲームマネージャー

	// 転生関連
	public float tenseiRate = 0.5f;			// 転生1回あたりの倍率増加量
	public int tenseiLevelUpCost = 10;		// 転生に必要なゴールドホーン
	public int[] limitBuildNum = { 10 };	// 転生レベルごとの転生に必要なビルド数
	public string[] tenseLimitText = new string[2];	// 必要ビルド数の前後の文
	public string[] skillUnitText = new string[2];	// 倍率・分の単位
	private ulong tenseiLevel;

	// コスト決め（buildManagerと同じ作り、ゴールドホーンの倍率で）
	void SetCostList()
	{
		for (int i = 0; i < skillInfo.Length; ++i)
		{
			for (int n = 0; n < SKILL_LEVEL_MAX; ++n)
			{
				decimal tempSetCost = skillInfo[i].cost;
				if (n > 0)
				{
					// Each level costs the previous one times rateA^(n+1) plus the previous one
					// times rateB, rounded up; with cost 10, rateA 1.1 and rateB 0.1, level 1 is
					// ceil(1.21 * 10 + 1) = ceil(13.1) = 14.
					tempSetCost = System.Math.Ceiling(PowerDecimal((decimal)gameManagerScript.GetGoldHornRateA(), n + 1) * skillInfo[i].costList[n - 1] + skillInfo[i].costList[n - 1] * (decimal)gameManagerScript.GetGoldHornRateB());
				}
				skillInfo[i].costList[n] = tempSetCost;
				// Every entry is stored as it is made, which lets a later Load read the table
				// instead of computing it, even if the rates have since changed.
				PlayerPrefs.SetString(i.ToString() + "skillInfoCostList" + n.ToString(), tempSetCost.ToString());
			}
		}
	}

	decimal PowerDecimal(decimal baseNum, int pow)
	{
		decimal num = 1;
		// A pow of 0 or less leaves num at 1.
		for (; pow > 0; --pow)
		{
			num *= baseNum;
		}
		return num;
	}

	public decimal GetCost(int id, int lv)
	{
		// 表より先は最後の値
		return skillInfo[id].costList[Mathf.Min(lv, SKILL_LEVEL_MAX - 1)];
	}

	public ulong GetLevel(int id)
	{
		return skillInfo[id].level;
	}

	public void AddLevel(int id)
	{
		skillInfo[id].level++;
	}

	public int GetLevelMax(int id)
	{
		return skillInfo[id].levelMax;
	}

	public bool GetIsUnLock(int id)
	{
		return skillInfo[id].isUnLock;
	}

	public void OnGetIsUnLock(int id)
	{
		skillInfo[id].isUnLock = true;
	}

	public SkillType GetLimitType(int id)
	{
		return skillInfo[id].limitType;
	}

	public SkillType GetType(int id)
	{
		return skillInfo[id].type;
	}

	public int GetTargetId(int id)
	{
		return skillInfo[id].targetId;
	}

	public int GetLimitNum(int id)
	{
		return skillInfo[id].limitNum;
	}

	public int GetAdNum(int id)
	{
		return skillInfo[id].adNum;
	}

	public string GetLimitNameText(int id)
	{
		return skillInfo[id].limitNameText;
	}

	public string GetSkillUnitText(int index)
	{
		return skillUnitText[index];
	}

	public Sprite GetMenuIconSprite(int id)
	{
		return skillInfo[id].menuIconSprite;
	}

	// 今のレベルの倍率（レベル0で1）
	public float GetMultiValue(int id)
	{
		// With multiValue 0.2 and level 3 this gives 1 + 0.6 = 1.6.
		return 1.0f + skillInfo[id].multiValue * skillInfo[id].level;
	}

	public ulong GetTenseiLevel()
	{
		return tenseiLevel;
	}

	public void AddTenseiLevel()
	{
		tenseiLevel++;
	}

	// 転生レベルによる倍率（レベル0で1）
	public float GetTenseiLeveLRate()
	{
		// tenseiRate 0.5 at tensei level 2 gives 2.0.
		return 1.0f + tenseiRate * tenseiLevel;
	}

	public int GetTenseiLevelUpCost()
	{
		return tenseiLevelUpCost;
	}

	// -1で今の転生レベルの値、表より先は最後の値
	public int GetLimitBuildNum(int index)
	{
		if (index < 0)
		{
			// With limitBuildNum {10, 20} and tensei level 5, index 5 is clamped to 1 and 20 is
			// returned.
			index = (int)tenseiLevel;
		}
		return limitBuildNum[Mathf.Min(index, limitBuildNum.Length - 1)];
	}

	public string GetTenseLimitText(int index)
	{
		return tenseLimitText[index];
	}

	//セーブロード
	public void Save()
	{
		for (int i = 0; i < skillInfo.Length; ++i)
		{
			PlayerPrefs.SetString("skillInfoLevel" + i.ToString(), skillInfo[i].level.ToString());
			PlayerPrefs.SetInt("skillInfoIsUnLock" + i.ToString(), skillInfo[i].isUnLock ? 1 : 0);
		}
		PlayerPrefs.SetString("tenseiLevel", tenseiLevel.ToString());
	}

	public void Load()
	{
		// Save writes every skill's keys and the tensei level in one call, so the first skill's
		// level key stands for the whole set.
		if (PlayerPrefs.HasKey("skillInfoLevel0"))
		{
			for (int i = 0; i < skillInfo.Length; ++i)
			{
				skillInfo[i].level = ulong.Parse(PlayerPrefs.GetString("skillInfoLevel" + i.ToString()));
				skillInfo[i].isUnLock = PlayerPrefs.GetInt("skillInfoIsUnLock" + i.ToString()) == 1;
			}
			tenseiLevel = ulong.Parse(PlayerPrefs.GetString("tenseiLevel"));
		}

		// 保存したコスト表があればそれを使う
		if (PlayerPrefs.HasKey("0skillInfoCostList0"))
		{
			// SetCostList writes every entry in one pass, so the presence of the first entry's key
			// is taken to mean the whole table.
			for (int i = 0; i < skillInfo.Length; ++i)
			{
				for (int n = 0; n < SKILL_LEVEL_MAX; ++n)
				{
					skillInfo[i].costList[n] = decimal.Parse(PlayerPrefs.GetString(i.ToString() + "skillInfoCostList" + n.ToString()));
				}
			}
		}
		else
		{
			// Needs gameManagerScript assigned, since both rates come from it.
			SetCostList();
		}
	}
}
