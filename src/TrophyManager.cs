/*
 * Tracks twelve trophies, each with a level that climbs through per-level thresholds, and decides
 * when a trophy can be claimed, what it pays in gold horns, and when a trophy-count ad break is
 * due. For each trophy, GetNowTrophyAchievementNum and GetIsBuy read progress from the other
 * manager scripts and compare it with CalcTrophyCost for the current level; the caller then raises
 * the level with AddLevel. GetTrophyNum sums all levels, and both the TROPHY_NUM trophy and the
 * ad-timing checks read that sum. Save and Load keep levels, menu-open flags, the ad thresholds
 * and the ad cursor in PlayerPrefs.
 */
using UnityEngine;

public class TrophyManager : MonoBehaviour {

    public buildManager buildManagerScript;
    public handManager handManagerScript;
    public sheepManager sheepManagerScript;
    public createSheep createSheepScript;
    public skillManager skillManagerScript;
    public AdsManager adsManagerScript;
    /// <summary>
    /// Not serialized; Start fills it by looking up the object named "gameManager", so SNS progress
    /// reads fail before Start has run.
    /// </summary>
    gameManager gameManagerScript;

    public GameObject goldHornPrefab;

    /// <summary>
    /// One row per trophy index, set in the inspector: needNum holds the per-level thresholds as
    /// strings, needNumText the display names, and GetGoldHorn the reward for each level.
    /// </summary>
    public TrophyNeedData[] trophyNeedData = new TrophyNeedData[TROPHY_INFO_MAX];

    public TrophyInfo[] trophyInfo = new TrophyInfo[TROPHY_INFO_MAX];

    /// <summary>
    /// One flag per menu icon, indexed by the value buildButton passes to OnIsFirstOpenMenu. For
    /// OPEN_MENU, level n is earned once flag n is set.
    /// </summary>
    bool[] isFirstOpenMenu = new bool[5];

    //最大Lv10
    public const int TROPHY_LEVEL_MAX = 10;

    //最大情報数
    public const int TROPHY_INFO_MAX = 12;

    [System.Serializable]
    public class TrophyNeedData {
        /// <summary>
        /// Stored as strings and turned into decimal by CalcTrophyCost. Its Length, not
        /// TROPHY_LEVEL_MAX, is what GetTrophyLevelMax reports, so an inspector edit to this array
        /// changes how many levels a trophy has.
        /// </summary>
        public string[] needNum = new string[TROPHY_LEVEL_MAX];
        [SerializeField]
        [TextArea(1,2)]
        public string[] needNumText = new string[TROPHY_LEVEL_MAX];
        public int[] GetGoldHorn = new int[TROPHY_LEVEL_MAX];
    }

    [System.Serializable]
    public class TrophyInfo {
        /// <summary>
        /// Counts claimed levels, and it also serves as the index into this trophy's per-level
        /// arrays, so it is only a valid index while it is below GetTrophyLevelMax.
        /// </summary>
        public ulong level;
        public ACHIEVEMENT_CONDITION achievementCondition;
    }

    /// <summary>
    /// Selects which statistic GetNowTrophyAchievementNum and GetIsBuy read for a trophy. The first
    /// three values are per-level yes/no flags, and the rest are counters compared against needNum.
    /// </summary>
    public enum ACHIEVEMENT_CONDITION {
        OPEN_MENU,
        BUILD_NUM,
        HAND_NUM,
        SKILL_NUM,
        SECOND_SHEEP_NUM,
        TAP_SHEEP_NUM,
        TAP_COUNT,//タップ
        ADS_NUM,
        FEVER_NUM,
        SNS_NUM,
        TENSEI_NUM,
        TROPHY_NUM,
    }

    void Start () {
        gameManagerScript = GameObject.Find("gameManager").GetComponent<gameManager>();
    }

    void Update () {
	
	}

    public ulong GetLevel(int trophyIndex) {
        return trophyInfo[trophyIndex].level;
    }

    //必要ゴールデンホーン数を返す(生成用)
    public int GetGoldHoen(int trophyIndex) {
        if (trophyInfo[trophyIndex].level < (ulong)GetTrophyLevelMax(trophyIndex)) {
            return trophyNeedData[trophyIndex].GetGoldHorn[trophyInfo[trophyIndex].level];
        } else {
            return trophyNeedData[trophyIndex].GetGoldHorn[GetTrophyLevelMax(trophyIndex) - 1];
        }
    }

    public void CreateGoldHorn(int trophyIndex) {
        // Spawns one gold horn under Canvas for each unit of the current level's reward. It reads
        // GetGoldHorn by the unclamped level, so it must be called before AddLevel moves past the
        // last index.
        for (int i = 0; i < trophyNeedData[trophyIndex].GetGoldHorn[trophyInfo[trophyIndex].level]; i++) {
            GameObject gh = Instantiate(goldHornPrefab);
            gh.transform.SetParent(GameObject.Find("Canvas").transform, false);
        }
    }

    public void AddLevel(int trophyIndex) {
        trophyInfo[trophyIndex].level++;
    }

    //トロフィー名取得
    public string GetName(int trophyIndex) {
        // Clamps the level so that a maxed trophy keeps showing its last name. The text row is
        // chosen by achievementCondition cast to an int, while the level range comes from
        // trophyIndex.
        ulong level = trophyInfo[trophyIndex].level;
        if (level >= (ulong)GetTrophyLevelMax(trophyIndex)) {
            level = (ulong)GetTrophyLevelMax(trophyIndex) - 1;
        }
        return trophyNeedData[(int)trophyInfo[trophyIndex].achievementCondition].needNumText[level];
    }

    //トロフィー必要数取得
    public decimal CalcTrophyCost(int trophyIndex) {
        // Uses the same clamping as GetName, so a maxed trophy reports its final threshold.
        // Convert.ToDecimal parses the needNum string and throws if the string is not a number.
        ulong level = trophyInfo[trophyIndex].level;
        if (level >= (ulong)GetTrophyLevelMax(trophyIndex)) {
            level = (ulong)GetTrophyLevelMax(trophyIndex) - 1;
        }
        return System.Convert.ToDecimal(trophyNeedData[trophyIndex].needNum[level]);
    }

    //現在の達成数を返す
    public decimal GetNowTrophyAchievementNum(int trophyIndex) {
        // Returns 0 or 1 for the flag conditions and a running count for the others. The -1 in the
        // default branch marks a condition that is not handled here.
        switch (trophyInfo[trophyIndex].achievementCondition) {
            case ACHIEVEMENT_CONDITION.OPEN_MENU:
                // A maxed trophy reports 0 here, which also keeps the flag lookup below from
                // indexing past its array.
                if ((int)GetLevel(trophyIndex) >= GetTrophyLevelMax(trophyIndex)) {
                    return 0;
                } else if (isFirstOpenMenu[GetLevel(trophyIndex)] == true) {
                    return 1;
                } else {
                    return 0;
                }
            case ACHIEVEMENT_CONDITION.BUILD_NUM:
                if ((int)GetLevel(trophyIndex) >= GetTrophyLevelMax(trophyIndex)) {
                    return 0;
                } else if (buildManagerScript.GetIsFirstBuild((int)GetLevel(trophyIndex))) {
                    return 1;
                } else {
                    return 0;
                }
            case ACHIEVEMENT_CONDITION.HAND_NUM:
                if ((int)GetLevel(trophyIndex) >= GetTrophyLevelMax(trophyIndex)) {
                    return 0;
                } else if (handManagerScript.GetIsFirstHand((int)GetLevel(trophyIndex)) == true) {
                    return 1;
                } else {
                    return 0;
                }
            case ACHIEVEMENT_CONDITION.SKILL_NUM:
                if ((int)GetLevel(trophyIndex) >= GetTrophyLevelMax(trophyIndex)) {
                    return 0;
                } else {
                    // Progress is the number of skills whose level is above zero, not the sum of
                    // their levels.
                    int skillNum = 0;
                    for (int i = 0; i < skillManager.SKILL_INFO_MAX; i++) {
                        if (skillManagerScript.GetLevel(i) > 0) {
                            skillNum++;
                        }
                    }
                    return skillNum;
                }
            case ACHIEVEMENT_CONDITION.SECOND_SHEEP_NUM:
                // The -1 argument is passed through unchanged to buildManager and handManager to
                // get their totals.
                return buildManagerScript.GetTotalAddPerSec(-1);
            case ACHIEVEMENT_CONDITION.TAP_SHEEP_NUM:
                return handManagerScript.GetTotalAddPerTap(-1);
            case ACHIEVEMENT_CONDITION.TAP_COUNT:
                return createSheepScript.GetTapNum();
            case ACHIEVEMENT_CONDITION.ADS_NUM:
                return sheepManagerScript.GetAdsSheepTapNum();
            case ACHIEVEMENT_CONDITION.FEVER_NUM:
                return adsManagerScript.GetFeverNum();
            case ACHIEVEMENT_CONDITION.SNS_NUM:
                return gameManagerScript.GetSnsNum();
            case ACHIEVEMENT_CONDITION.TENSEI_NUM:
                return createSheepScript.GetTenseiNum();
            case ACHIEVEMENT_CONDITION.TROPHY_NUM:
                return GetTrophyNum();
            default:
                return -1;
        }
    }

    public bool GetIsBuy(int trophyIndex) {
        // A maxed trophy can never be bought again. Returning early also keeps every branch below
        // inside the per-level arrays.
        if ((int)GetLevel(trophyIndex) >= GetTrophyLevelMax(trophyIndex)) {
            return false;
        } else {
            switch (trophyInfo[trophyIndex].achievementCondition) {
                case ACHIEVEMENT_CONDITION.OPEN_MENU:
                    // The flag conditions ignore needNum and only ask whether the flag at the
                    // current level is set. For example, at level 2 the trophy needs
                    // isFirstOpenMenu[2].
                    return isFirstOpenMenu[GetLevel(trophyIndex)];
                case ACHIEVEMENT_CONDITION.BUILD_NUM:
                    return buildManagerScript.GetIsFirstBuild((int)GetLevel(trophyIndex));
                case ACHIEVEMENT_CONDITION.HAND_NUM:
                    return handManagerScript.GetIsFirstHand((int)GetLevel(trophyIndex));
                case ACHIEVEMENT_CONDITION.SKILL_NUM:
                    int skillNum = 0;
                    for (int i = 0; i < skillManager.SKILL_INFO_MAX; i++) {
                        if (skillManagerScript.GetLevel(i) > 0) {
                            skillNum++;
                        }
                    }
                    // Same skill count as in GetNowTrophyAchievementNum, compared against the
                    // threshold for the current level.
                    if (skillNum >= CalcTrophyCost(trophyIndex)) {
                        return true;
                    } else {
                        return false;
                    }
                case ACHIEVEMENT_CONDITION.SECOND_SHEEP_NUM:
                    if(buildManagerScript.GetTotalAddPerSec(-1) >= CalcTrophyCost(trophyIndex)) {
                        return true;
                    } else {
                        return false;
                    }
                case ACHIEVEMENT_CONDITION.TAP_SHEEP_NUM:
                    if(handManagerScript.GetTotalAddPerTap(-1) >= CalcTrophyCost(trophyIndex)) {
                        return true;
                    } else {
                        return false;
                    }
                case ACHIEVEMENT_CONDITION.TAP_COUNT:
                    if (createSheepScript.GetTapNum() >= CalcTrophyCost(trophyIndex)) {
                        return true;
                    } else {
                        return false;
                    }
                case ACHIEVEMENT_CONDITION.ADS_NUM:
                    if (sheepManagerScript.GetAdsSheepTapNum() >= CalcTrophyCost(trophyIndex)) {
                        return true;
                    } else {
                        return false;
                    }
                case ACHIEVEMENT_CONDITION.FEVER_NUM:
                    if (adsManagerScript.GetFeverNum() >= CalcTrophyCost(trophyIndex)) {
                        return true;
                    } else {
                        return false;
                    }
                case ACHIEVEMENT_CONDITION.SNS_NUM:
                    if (gameManagerScript.GetSnsNum() >= CalcTrophyCost(trophyIndex)) {
                        return true;
                    } else {
                        return false;
                    }
                case ACHIEVEMENT_CONDITION.TENSEI_NUM:
                    if (createSheepScript.GetTenseiNum() >= CalcTrophyCost(trophyIndex)) {
                        return true;
                    } else {
                        return false;
                    }
                case ACHIEVEMENT_CONDITION.TROPHY_NUM:
                    // Counts this trophy's own levels too, so claiming any trophy moves this one
                    // closer.
                    if (GetTrophyNum() >= CalcTrophyCost(trophyIndex)) {
                        return true;
                    } else {
                        return false;
                    }
                default:
                    return false;
            }
        }
    }

    //取得済みトロフィー数(追加分含む)を返す
    public int GetTrophyNum() {
        int num = 0;
        for (int i = 0; i < TROPHY_INFO_MAX; i++) {
            num += (int)trophyInfo[i].level;
        }
        return num;
    }

    public int GetTrophyLevelMax(int trophyIndex) {
        return trophyNeedData[trophyIndex].needNum.Length;
    }

    /// <summary>
    /// Index is the menu's OPEN_ICON_TYPE value as sent by buildButton.OnClick. It must be below 5,
    /// the size of isFirstOpenMenu.
    /// </summary>
    public void OnIsFirstOpenMenu(int index) {
        isFirstOpenMenu[index] = true;
    }

    //広告を設けるタイミング
    public int startTiming = 5;
    public int[] adTimingList;
    bool isAdTiming;
    /// <summary>
    /// Position in adTimingList of the next threshold to check. It is saved and loaded so that
    /// passed thresholds do not fire again.
    /// </summary>
    int adCheckIndex = 0;

    /// <summary>
    /// Builds one threshold for each possible trophy level in the game. With startTiming 5 and
    /// twelve trophies of 10 levels, that gives 120 entries: 5, 10, 15, and so on up to 600. Each
    /// entry is written to PlayerPrefs, and Load reads them back in place of rebuilding, so a later
    /// change to startTiming does not affect a saved game.
    /// </summary>
    void CreateAdTimingList() {
        int allTrophyNum = 0;
        for(int i = 0; i < TROPHY_INFO_MAX; i++) {
            allTrophyNum += GetTrophyLevelMax(i);
        }
        adTimingList = new int[allTrophyNum];
        for (int i = 0; i < allTrophyNum; i++) {
            adTimingList[i] = startTiming + (startTiming*i);
            PlayerPrefs.SetInt("adTimingList"+i, adTimingList[i]);
        }
    }

    /// <summary>
    /// Moves past at most one threshold per call, so if the total jumped past several at once, the
    /// later ones fire on later calls. isAdTiming stays set until ResetIsChangeAdTiming clears it.
    /// </summary>
    public void CheckAdTiming() {
        if (GetTrophyNum() >= adTimingList[adCheckIndex]) {
            isAdTiming = true;
            adCheckIndex++;
        }
    }

    public bool GetIsChangeAdTiming() {
        return isAdTiming;
    }

    public void ResetIsChangeAdTiming() {
        isAdTiming = false;
    }

    public void Save() {
        for (int i = 0; i < trophyInfo.Length; i++) {
            // Levels are saved as strings because PlayerPrefs has no ulong setter, and Load parses
            // them back with ulong.Parse.
            PlayerPrefs.SetString("trophyLevel" + i, trophyInfo[i].level.ToString());
        }
        for(int i = 0; i < isFirstOpenMenu.Length; i++) {
            if (isFirstOpenMenu[i]) {
                PlayerPrefs.SetInt("isFirstOpenMenu" + i, 1);
            } else {
                PlayerPrefs.SetInt("isFirstOpenMenu" + i, 0);
            }
        }
        PlayerPrefs.SetInt("adCheckIndex", adCheckIndex);
    }

    public void Load() {
        //information
        if (PlayerPrefs.HasKey("trophyLevel0")) {
            for (int i = 0; i < trophyInfo.Length; i++) {
                trophyInfo[i].level = ulong.Parse(PlayerPrefs.GetString("trophyLevel" + i));
            }
            for(int i = 0; i < isFirstOpenMenu.Length; i++) {
                if (PlayerPrefs.GetInt("isFirstOpenMenu" + i) == 1) {
                    isFirstOpenMenu[i] = true;
                } else {
                    isFirstOpenMenu[i] = false;
                }
            }
            adCheckIndex = PlayerPrefs.GetInt("adCheckIndex");
        }
        // Ad thresholds are restored separately. The array length is recomputed from the current
        // needNum lengths, and CreateAdTimingList runs only when no list was ever stored.
        if (PlayerPrefs.HasKey("adTimingList0")) {
            int allTrophyNum = 0;
            for (int i = 0; i < TROPHY_INFO_MAX; i++) {
                allTrophyNum += GetTrophyLevelMax(i);
            }
            adTimingList = new int[allTrophyNum];
            for(int i = 0; i < allTrophyNum; i++) {
                adTimingList[i] = PlayerPrefs.GetInt("adTimingList" + i);
            }
        } else {
            CreateAdTimingList();
        }
    }

}
