using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ad sheep. Hidden means its Image is off (the object stays active, others Find it by name);
/// shown, it slides in to its home position and a tap plays a video whose reward pays gold horns.
/// </summary>
public class AdsSheep : MonoBehaviour {

	public GameObject goldHornPrefab;	// 報酬の金の角
	public GameObject feverIcon;		// フィーバーアイコン(Image)
	public int rewardHornNum = 5;		// 動画報酬の角の数
	public int loginHornNumMin = 3;		// 通常ログインボーナスの角の数
	public int snsGoldHornMin = 1;		// シェア報酬の下限
	public int snsGoldHornMax = 4;		// シェア報酬の上限(含まない)
	public Vector3 moveOffset = new Vector3(-480, 0, 0);	// 登場開始位置(ホームからのずれ)
	public float moveTime = 0.5f;		// 登場にかかる時間

	AdsManager adsManagerScript;
	sheepManager sheepManagerScript;
	skillManager skillManagerScript;
	ExecManager adsExecManagerScript;
	Image image;
	Image feverIconImage;
	Vector3 homePosition;
	float moveCount;
	bool isShow;
	bool isFeverIcon;
	bool isFeverWait;	// 動画報酬をローディングフィーバーにする

	// gameManager's Start/Load may call ShowMove before this Start, so everything is set here.
	void Awake() {
		gameManager g = GameObject.Find("gameManager").GetComponent<gameManager>();
		adsManagerScript = g.adsManagerScript;
		sheepManagerScript = g.sheepManagerScript;
		skillManagerScript = g.skillManagerScript;
		adsExecManagerScript = g.adsExecManagerScript;
		image = GetComponent<Image>();
		feverIconImage = feverIcon.GetComponent<Image>();
		homePosition = transform.localPosition;
		moveCount = moveTime;
		SetShow(false);
	}

	void Start() {
		adsExecManagerScript.SetExecObject(gameObject);
	}

	void Update() {
		if (moveCount < moveTime) {
			moveCount += Time.deltaTime;
			transform.localPosition = Vector3.Lerp(homePosition + moveOffset, homePosition, moveCount / moveTime);
		}
	}

	void SetShow(bool show) {
		isShow = show;
		image.enabled = show;
		feverIconImage.enabled = show && isFeverIcon;
	}

	// 登場
	public void ShowMove() {
		if (isShow) {
			return;
		}
		SetShow(true);
		moveCount = 0;
		transform.localPosition = homePosition + moveOffset;
	}

	// AdsExecManagerのタイマー
	public void Exec() {
		ShowMove();
	}

	// ボタンから
	public void TapAdsSheep() {
		if (!isShow) {
			return;
		}
		// The fever starts now; the video's reward then turns it into the loading fever.
		if (isFeverIcon) {
			adsManagerScript.StartFever();
			isFeverWait = true;
			isFeverIcon = false;
			feverIconImage.enabled = false;
		}
		GameObject.Find("Ad").GetComponent<AdManager>().ShowVideo();
	}

	// 動画を見終わった報酬
	public void CreateReward() {
		if (isFeverWait) {
			adsManagerScript.SetLoadingFever();
			isFeverWait = false;
		} else {
			for (int i = GetGoldHornNum(rewardHornNum); i > 0; i--) {
				GameObject sObject = Instantiate(goldHornPrefab);
				sObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
			}
		}
		sheepManagerScript.AddAdsSheepTapNum(1);
		SetShow(false);
		adsExecManagerScript.StartExec(GetTvLevel());
	}

	// 種類でスキルを探す(なければ-1)
	int FindSkill(skillManager.SkillType type) {
		for (int i = 0; i < skillManager.SKILL_INFO_MAX; i++) {
			if (skillManagerScript.GetType(i) == type) {
				return i;
			}
		}
		return -1;
	}

	// TVスキルのレベルで次の登場までの時間が決まる
	int GetTvLevel() {
		int id = FindSkill(skillManager.SkillType.TV);
		return id < 0 ? 0 : (int)skillManagerScript.GetLevel(id);
	}

	// 金の角スキルの倍率をかけた角の数(切り捨て)
	int GetGoldHornNum(int num) {
		int id = FindSkill(skillManager.SkillType.GOLD_HORN);
		return id < 0 ? num : (int)(num * skillManagerScript.GetMultiValue(id));
	}

	public void OnIsFeverIcon() {
		isFeverIcon = true;
		feverIconImage.enabled = isShow;
	}

	public int GetLoginHornNumMin() {
		return GetGoldHornNum(loginHornNumMin);
	}

	public int GetSnsGoldHornRandomNum(bool max) {
		return GetGoldHornNum(max ? snsGoldHornMax : snsGoldHornMin);
	}
}
