/*
 * Handles taps on the bottom menu icons, where each tap closes every open menu and popup panel and
 * then opens this button's menu. Tapping the icon of the menu that is already open closes it
 * instead. It also shows or hides the web-view ad, puts back the fever icon when the managers
 * flagged it, reopens the SNS window after closing, and reports the opened menu to TrophyManager
 * for the open-menu trophies. Manager references come from the inspector or, if skillManagerScript
 * is unset, from scene lookups by name in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class buildButton : MonoBehaviour {

	[SerializeField]
	RectTransform prefab;

    //生成するメニューの名前
    public string menuName;

	/// <summary>
	/// The numeric values are passed to TrophyManager.OnIsFirstOpenMenu as flag indexes.
	/// </summary>
	public enum OPEN_ICON_TYPE {	
		BUILD = 0,
		HAND = 1,
		SKILL = 2,
		TROPHY = 3,
		STATUS = 4,
		ETC = 5
	};

	public OPEN_ICON_TYPE openIconType;

    //管理してるとこのスクリプト
    public TrophyManager trophyManagerScript;
    public skillManager skillManagerScript;
    public handManager handManagerScript;
    public buildManager buildManagerScript;
    public AdsSheep adsSheepScript;

    void Start () {

        // Only skillManagerScript is tested, so it assumes the five references are either all set
        // in the inspector or all left empty.
        if (skillManagerScript == null) {
            skillManagerScript = GameObject.Find("skillManager").GetComponent<skillManager>();
            handManagerScript = GameObject.Find("handManager").GetComponent<handManager>();
            buildManagerScript = GameObject.Find("buildManager").GetComponent<buildManager>();
            adsSheepScript = GameObject.Find("AdsSheep").GetComponent<AdsSheep>();
            trophyManagerScript = GameObject.Find("TrophyManager").GetComponent<TrophyManager>();
        }

	}

    public void OnClick() {
        // While a help session exists and is active but its help has not started, taps on menu
        // icons are ignored.
        if (GameObject.Find("HelpManager(Clone)") != null &&
        GameObject.Find("gameManager").GetComponent<gameManager>().GetIsHelp() &&
        GameObject.Find("HelpManager(Clone)").GetComponent<HelpManager>().GetStartHelp() == false) {

            return;

        }
		// Set when the menu being closed is this button's own. OnClick then stops after closing,
		// so a second tap on an open menu's icon closes it.
		bool isBreak = false;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySE(SoundManager.SE.BUTTON_SELECT);
        //ビルドメニューがあったら削除
        if (GameObject.Find("BuildMenu(Clone)")) {//ビルド
			if (menuName == "BuildMenu(Clone)") {
				isBreak = true;
			}
			// DestroyImmediate removes the menu at once, so later Find calls in this method no
			// longer see it.
			DestroyImmediate(GameObject.Find("BuildMenu(Clone)"));
        }

        //タップメニューがあったら削除
        if (GameObject.Find("HandMenu(Clone)")) {//タップ
			if (menuName == "HandMenu(Clone)") {
				isBreak = true;
			}
			DestroyImmediate(GameObject.Find("HandMenu(Clone)"));
        }
        
        //Skillメニューがあったら削除
        if (GameObject.Find("SkillMenu(Clone)")) {//天井知らず
			if (menuName == "SkillMenu(Clone)") {
				isBreak = true;
			}
			DestroyImmediate(GameObject.Find("SkillMenu(Clone)"));
        }

        if (GameObject.Find("TrophyMenu(Clone)")) {//トロフィー
			if (menuName == "TrophyMenu(Clone)") {
				isBreak = true;
			}
			DestroyImmediate(GameObject.Find("TrophyMenu(Clone)"));
        }

        if (GameObject.Find("OptionMenu(Clone)")) {//オプション
			if (menuName == "OptionMenu(Clone)") {
				isBreak = true;
			}
			DestroyImmediate(GameObject.Find("OptionMenu(Clone)"));
        }

        if (GameObject.Find("AdsPanel")) {
            DestroyImmediate(GameObject.Find("AdsPanel"));
            // Closing the ads panel also brings up the normal login bonus when gameManager still
            // has one to show.
            if (GameObject.Find("gameManager").GetComponent<gameManager>().GetIsCreateLoginWindow()) {
                GameObject.Find("gameManager").GetComponent<gameManager>().CreateNormalLoginBonus();
            }
        }

        if (GameObject.Find("SnsPanel")) {//SNSウィンドウ
            DestroyImmediate(GameObject.Find("SnsPanel"));
        }

        if (GameObject.Find("ReviewPanel")) {//レビューウィンドウ
            DestroyImmediate(GameObject.Find("ReviewPanel"));
        }

        if (GameObject.Find("BackKeyPanel")) {
            GameObject.Find("NendWebView").GetComponent<nendWebView>().Hide();
            DestroyImmediate(GameObject.Find("BackKeyPanel"));
        }

        if (isBreak) {
            GameObject.Find("NendWebView").GetComponent<nendWebView>().Hide();
            ChangeFeverIcon();
			buildManagerScript.CreateSnsWindow();
			return;
		}

		// The new menu goes under MenuCreateObj and, as an instantiated copy, is named with
		// "(Clone)", which is the name the checks above look for.
		RectTransform structure = Instantiate(prefab);
		structure.SetParent (GameObject.Find("MenuCreateObj").transform, false);

		// Only the status menu shows the web-view ad; opening any other menu hides it.
		if (openIconType == OPEN_ICON_TYPE.STATUS) {
            ShowAd_StatusIcon();
        } else {
			GameObject.Find("NendWebView").GetComponent<nendWebView>().Hide();
		}

        trophyManagerScript.OnIsFirstOpenMenu((int)openIconType);

    }

    public void TapCloseButton () {
        if (GameObject.Find("HelpManager(Clone)") != null &&
        GameObject.Find("gameManager").GetComponent<gameManager>().GetIsHelp() &&
        GameObject.Find("HelpManager(Clone)").GetComponent<HelpManager>().GetStartHelp() == false) {

            return;

        }

        // The close button restores the fever icon, plays the button sound, lets gameManager
        // remove the window, and then reopens the SNS window.
        ChangeFeverIcon();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySE(SoundManager.SE.BUTTON_SELECT);

        GameObject.Find("gameManager").GetComponent<gameManager>().DeleteWindow();
		buildManagerScript.CreateSnsWindow();
	}

    //アイコンフィーバーを戻す。
    public void ChangeFeverIcon() {
        // Acts when either manager has flagged a fever icon change. It tells AdsSheep and then
        // clears both flags so the restore happens only once.
        if (buildManagerScript.GetIsChangeFeverIcon() || handManagerScript.GetIsChangeFeverIcon()) {
            adsSheepScript.OnIsFeverIcon();
            buildManagerScript.ResetIsChangeFeverIcon();
            handManagerScript.ResetIsChangeFeverIcon();
        }
    }

	public void ShowAd_StatusIcon(){
		GameObject.Find("NendWebView").GetComponent<nendWebView>().Show();
	}
}
