/*
 * Drives one row of a shop or trophy list. Each frame it fills a 0–1 progress slider with the
 * player's sheep, gold horns or achievement count over the row's next price, and it toggles a gray
 * overlay and a ! mark to show whether the row can be bought now. The type field picks which
 * cached manager backs the row, and ID picks the entry inside that manager; Start reads both once
 * to fill the first texts. Buy, run from the buy button, checks the level cap, spends through the
 * managers, raises the level, then refreshes the cost and level texts. TENSEI rows only open the
 * TenseiPanel from Buy, while SetRemoval spends the price and resets hands, buildings, sheep and
 * the planet.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildListNode : MonoBehaviour {

    public Text nameText;               // 名前を表示するText
    public Text costText;               // Costを表示するText
    public Text explanationText;        // 説明を表示するText
    public Text levelText;              // レベルを表示するText
    public Text buttonText;             // ボタンに表示するText

    public Slider sliderObj;            // プレイヤーが持つお金 / Costに利用するスライダー
    public Image consumeImageObj;       // プレイヤーが持つお金 > Costなら出る画像
    
    public Image IconImageObj;          // 効果のアイコン
    public Image completeImageObj;      // 購入回数達成の画像
    public Image buttonGray;            // ボタン上の画像
    public Image markImageObj;          // ボタン上の!マークの画像
    public Sprite[] consumeImageSprite; // 消耗する画像の画像データ

    public Image buttonImage;                 // トロフィー用
    public Sprite[] buttonImageSprite;        // スキル"SP"解除時のボタン,角なしボタン
    public Text grayText;                     // スキル"SP"解除時の文字

    /// <summary>
    /// Taken from sliderObj in Start and written by UpdateSlider every frame; Unity runs Start
    /// before the first Update, so the reference is set before it is used.
    /// </summary>
    private Slider  slider;             // sliderObjから取得したSlider

    public ulong cost;                  // Buildの値段(スクリプトに保管できない・・・)

    /// <summary>
    /// Every manager call in this class reads this field at call time, so a change through SetID
    /// shows on the next frame's slider and gray state. TENSEI rows ignore it and pass -1 to
    /// GetLimitBuildNum instead.
    /// </summary>
    public int ID;              // どのBuildか判別するID（初期値はScriptInporterから）

    private buildManager buildManagerScript;
    private handManager handManagerScript;
    private skillManager skillManagerScript;
    private TrophyManager trophyManagerScript;
    private createSheep createSheepScript;
    private gameManager gameManagerScript;
    private sheepManager sheepManagerScript;
    private SoundManager soundManagerScript;

    public string[] buttonSetText;      // ボタン上の初期、解禁時の文字
    /// <summary>
    /// Chooses the manager behind every switch below. SetMenuIcon has no TROPHY or TENSEI case, and
    /// SetLevelText has no TROPHY case, so those rows keep their defaults there.
    /// </summary>
    public ShopType type;               // どのショップのものなのかを判別させる
    public enum ShopType                // 分かりやすいように列挙型で対応させる
    {
        SHOP_BUILD,
        SHOP_HAND,
        SHOP_SKILL,
        TROPHY,
        TENSEI
    };
    public GameObject notTextPrefab;    // ボタンを押せない時の言葉
    public Sprite skill_BuyButtonSprite;// スキルボタンを解禁させた時の画像
    public string lvText;               // Lv.の文字

    /// <summary>
    /// The managers are looked up by GameObject name and cached here so that Start, Update and the
    /// Buy paths can use them. If a named object is missing, Find returns null and the GetComponent
    /// call throws.
    /// </summary>
    void Awake()
    {
        //スクリプトの引用
        buildManagerScript = GameObject.Find("buildManager").GetComponent<buildManager>();
        handManagerScript = GameObject.Find("handManager").GetComponent<handManager>();
        skillManagerScript = GameObject.Find("skillManager").GetComponent<skillManager>();
        trophyManagerScript = GameObject.Find("TrophyManager").GetComponent<TrophyManager>();
        // createSheep and gameManager are two components on the same "gameManager" object.
        createSheepScript = GameObject.Find("gameManager").GetComponent<createSheep>();
        gameManagerScript = GameObject.Find("gameManager").GetComponent<gameManager>();
        sheepManagerScript = GameObject.Find("sheepManager").GetComponent<sheepManager>();
        soundManagerScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    // Use this for initialization
    void Start ()
    {
        // Sliderコンポーネントの取得
        slider = sliderObj.GetComponent<Slider>();

        // 初期値、最大値のセット
        slider.minValue = 0f;
        // The slider shows a ratio of held to needed. Unity clamps Slider.value into [minValue,
        // maxValue], so any ratio above 1 simply shows a full bar.
        slider.maxValue = 1f;

        // Sets the first explanation text from the row's type. SHOP_BUILD and SHOP_HAND show a
        // per-second or per-tap total, SHOP_SKILL goes through SetSkillEexplanationText, TROPHY
        // sets the name instead, and TENSEI wraps the required building count between two text
        // pieces.
        switch(type)
        {
            case ShopType.SHOP_BUILD:
                 // N0 gives a whole number with group separators, for example 1234567 becomes
                 // "1,234,567" under a culture that uses commas.
                 SetEexplanationText(buildManagerScript.GetTotalAddPerSec(ID).ToString("N0"));
             
                 break;
            case ShopType.SHOP_HAND:
                 SetEexplanationText(handManagerScript.GetTotalAddPerTap(ID).ToString("N0"));
                 break;
            case ShopType.SHOP_SKILL:
                SetSkillEexplanationText();
                break;
            case ShopType.TROPHY:
                SetNameText(trophyManagerScript.GetName(ID));
                break;
            case ShopType.TENSEI:
                SetEexplanationText(skillManagerScript.GetTenseLimitText(0) + skillManagerScript.GetLimitBuildNum(-1) + skillManagerScript.GetTenseLimitText(1));
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so the bar and the overlay follow the player's money without any event
        // from the managers.
        UpdateSlider();
        UpdateButtonGray();
    }

    // Note:スライダーの値更新
    void UpdateSlider()
    {
        // Costの値取得
        decimal currentCost = createSheepScript.sheepCount;
        // targetCost starts at 1 and sliderValue at 0, and each case replaces them. The decimal
        // ratio is cast to float only when it is written to the slider.
        decimal targetCost = 1;
        decimal sliderValue = 0;

        // Costの値更新
        switch (type)
        {
            case ShopType.SHOP_BUILD:
                // The price is for the current level, the same value Buy_Build spends. Decimal
                // division by zero throws DivideByZeroException, so GetCost must return a nonzero
                // value here.
                targetCost = buildManagerScript.GetCost(ID, (int)buildManagerScript.GetLevel(ID));
                // For example, 250 sheep against a cost of 1000 gives 0.25, and 1500 sheep gives
                // 1.5, which the slider clamps to a full bar.
                sliderValue = currentCost / targetCost;
                break;
            case ShopType.SHOP_HAND:
                targetCost = handManagerScript.GetCost(ID, (int)handManagerScript.GetLevel(ID));
                sliderValue = currentCost / targetCost;
                break;
            case ShopType.SHOP_SKILL:
                targetCost = skillManagerScript.GetCost(ID, (int)skillManagerScript.GetLevel(ID));
                // Skills are paid in gold horns, not sheep, so the numerator comes from
                // gameManager.
                sliderValue = gameManagerScript.GetGoldHornNum() / targetCost;
                break;
            case ShopType.TROPHY:
                targetCost = trophyManagerScript.CalcTrophyCost(ID);
                // Trophies measure progress, not money: the current achievement count over the
                // amount CalcTrophyCost gives for this ID.
                sliderValue = trophyManagerScript.GetNowTrophyAchievementNum(ID) / targetCost;
                break;
            case ShopType.TENSEI:
                // The target is the number of buildings that must have a level above 0. The loop
                // counts those buildings across all BUILD_INFO_MAX entries, the same way
                // UpdateButtonGray_Tensei and Buy_Tensei count them.
                targetCost = skillManagerScript.GetLimitBuildNum(-1);
                int buildNum = 0;
                for (int i = 0; i < buildManager.BUILD_INFO_MAX; i++)
                {
                    if (buildManagerScript.GetLevel(i) > 0)
                    {
                        buildNum++;
                    }
                }
                // For example, 3 active buildings of 5 required gives 0.6.
                sliderValue += buildNum / targetCost;
                break;
        }

        // スライダーの値に反映
        slider.value = (float)sliderValue;
    }

    // Note:ボタンの上に灰色がかっているか更新
    void UpdateButtonGray()
    {
        // Build and hand rows only refresh while GetIsShopGray is true; otherwise their overlay
        // and mark keep whatever state they last had. Skill, trophy and TENSEI rows refresh every
        // frame.
        switch(type)
        {
            case ShopType.SHOP_BUILD:
                if (!gameManagerScript.GetIsShopGray()) break;
                UpdateButtonGray_Build();
                break;
            case ShopType.SHOP_HAND:
                if (!gameManagerScript.GetIsShopGray()) break;
                UpdateButtonGray_Hand();
                break;
            case ShopType.SHOP_SKILL:
                UpdateButtonGray_Skill();
                break;
            case ShopType.TROPHY:
                UpdateButtonGray_Trophy();
                break;
            case ShopType.TENSEI:
                UpdateButtonGray_Tensei();
                break;
        }
    }

    /// <summary>
    /// Grays the row at the level cap and hides the mark there. Below the cap, the row is clear
    /// when the sheep count covers the current level's price, and gray otherwise.
    /// </summary>
    void UpdateButtonGray_Build()
    {
        // BUILD_LEVEL_MAX is the cap, as in Buy, SetCost and CreateTarineText.
        if (buildManagerScript.GetLevel(ID) >= buildManager.BUILD_LEVEL_MAX)
        {
            buttonGray.enabled = true;
            markImageObj.enabled = false;
            return;
        }
        // 購入できる値段の時
        if (buildManagerScript.GetCost(ID, (int)buildManagerScript.GetLevel(ID)) <= createSheepScript.GetSheepCount())
        {
            // The ! mark appears only when the row is affordable and still at level 0, that is,
            // before its first purchase.
            if(buildManagerScript.GetLevel(ID) == 0)
            {
                markImageObj.enabled = true;
            }
            else
            {
                markImageObj.enabled = false;
            }
            // 灰色がかったものを空ける
            buttonGray.enabled = false;
        }
        // 購入できない時
        else
        {
            // Whenever the row can't be afforded, the mark is hidden, even at level 0.
            markImageObj.enabled = false;
            // 灰色がかったものを開ける
            buttonGray.enabled = true;
        }
    }

    /// <summary>
    /// Same rules as UpdateButtonGray_Build, checked against handManager and HAND_LEVEL_MAX.
    /// </summary>
    void UpdateButtonGray_Hand()
    {
        if (handManagerScript.GetLevel(ID) >= handManager.HAND_LEVEL_MAX)
        {
            buttonGray.enabled = true;
            markImageObj.enabled = false;
            return;
        }
        // 購入できる値段の時
        if (handManagerScript.GetCost(ID, (int)handManagerScript.GetLevel(ID)) <= createSheepScript.GetSheepCount())
        {
            if (handManagerScript.GetLevel(ID) == 0)
            {
                markImageObj.enabled = true;
            }
            else
            {
                markImageObj.enabled = false;
            }
            // 灰色がかったものを空ける
            buttonGray.enabled = false;
        }
        // 購入できない時
        else
        {
            markImageObj.enabled = false;
            // 灰色がかったものを開ける
            buttonGray.enabled = true;
        }
    }

    /// <summary>
    /// A skill row has three states. At max level it is gray and has no texts. While locked, each
    /// limit type has its own unlock condition, and the cost text sits on the gray overlay. Once
    /// unlocked, the cost text moves to the button text object and only the gold-horn balance
    /// decides the gray state.
    /// </summary>
    void UpdateButtonGray_Skill()
    {
        // The level is cast to int to compare with GetLevelMax; SetCost, Buy and CreateTarineText
        // use the same check.
        if ((int)skillManagerScript.GetLevel(ID) >= skillManagerScript.GetLevelMax(ID))
        {
            buttonGray.enabled = true;
            markImageObj.enabled = false;
            grayText.enabled = false;
            return;
        }
        // 未解放の時
        if(!skillManagerScript.GetIsUnLock(ID))
        {
            // Each locked branch first checks gold horns against the current level's price, then
            // checks that limit type's unlock condition. The condition checks are the same ones
            // Buy_Skill uses before it calls SetUnlock.
            if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.SHEEP_CREATE)
            {
                // 購買ライン以下の時
                if(gameManagerScript.GetGoldHornNum() < skillManagerScript.GetCost(ID, (int)skillManagerScript.GetLevel(ID)))
                {
                    // When the row can't be afforded, it switches to sprite 1 and puts the cost
                    // text on the overlay before it returns early, so the price stays visible on
                    // the gray face.
                    buttonGray.enabled = true;
                    grayText.enabled = true;                    
                    markImageObj.enabled = false;
                    buttonGray.sprite = buttonImageSprite[1];
                    costText.transform.SetParent(buttonGray.transform);
                    return;
                }
                // 解放条件のボタンを押したら
                if ((int)GameObject.Find("buildManager").GetComponent<buildManager>().GetLevel(skillManagerScript.GetTargetId(ID)) >= skillManagerScript.GetLimitNum(ID)
                    && skillManagerScript.GetAdNum(ID) <= sheepManagerScript.GetAdsSheepTapNum())                    
                {
                    // Unlocked when the target building's level has reached GetLimitNum and the
                    // ad-sheep tap count has reached GetAdNum. Both must hold. For example, a
                    // limit of 10 with the building at level 10 and enough taps clears the
                    // overlay.
                    buttonGray.enabled = false;
                    grayText.enabled = false;
                    if (skillManagerScript.GetLevel(ID) == 0)
                    {
                        markImageObj.enabled = true;
                    }
                    else
                    {
                        markImageObj.enabled = false;
                    }
                }
                else
                {
                    buttonGray.enabled = true;
                    grayText.enabled = true;                    
                    markImageObj.enabled = false;
                }
            }
            else if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.HAND)
            {
                // 購買ライン以下の時
                if (gameManagerScript.GetGoldHornNum() < skillManagerScript.GetCost(ID, (int)skillManagerScript.GetLevel(ID)))
                {
                    buttonGray.enabled = true;
                    grayText.enabled = true;
                    markImageObj.enabled = false;
                    buttonGray.sprite = buttonImageSprite[1];
                    costText.transform.SetParent(buttonGray.transform);
                    return;
                }
                // The HAND branch checks the target hand's level instead of a building's level,
                // together with the same ad-tap condition.
                if ((int)GameObject.Find("handManager").GetComponent<handManager>().GetLevel(skillManagerScript.GetTargetId(ID)) >= skillManagerScript.GetLimitNum(ID)
                    && skillManagerScript.GetAdNum(ID) <= sheepManagerScript.GetAdsSheepTapNum())
                {
                    buttonGray.enabled = false;
                    grayText.enabled = false;
                    if (skillManagerScript.GetLevel(ID) == 0)
                    {
                        markImageObj.enabled = true;
                    }
                    else
                    {
                        markImageObj.enabled = false;
                    }
                }
                else
                {
                    buttonGray.enabled = true;
                    grayText.enabled = true;
                    markImageObj.enabled = false;
                }
            }
            else if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.TENSEI)
            {
                // 購買ライン以下の時
                if (gameManagerScript.GetGoldHornNum() < skillManagerScript.GetCost(ID, (int)skillManagerScript.GetLevel(ID)))
                {
                    buttonGray.enabled = true;
                    grayText.enabled = true;
                    markImageObj.enabled = false;
                    buttonGray.sprite = buttonImageSprite[1];
                    costText.transform.SetParent(buttonGray.transform);
                    return;
                }
                // The TENSEI branch has no ad-tap condition; only the TENSEI level against
                // GetLimitNum counts.
                if ((int)skillManagerScript.GetTenseiLevel() >= skillManagerScript.GetLimitNum(ID))
                {
                    buttonGray.enabled = false;
                    grayText.enabled = false;
                    if (skillManagerScript.GetLevel(ID) == 0)
                    {
                        markImageObj.enabled = true;
                    }
                    else
                    {
                        markImageObj.enabled = false;
                    }
                }
                else
                {
                    buttonGray.enabled = true;
                    grayText.enabled = true;
                    markImageObj.enabled = false;
                }
            }
            else if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.TV)
            {
                // 購買ライン以下の時
                if (gameManagerScript.GetGoldHornNum() < skillManagerScript.GetCost(ID, (int)skillManagerScript.GetLevel(ID)))
                {
                    buttonGray.enabled = true;
                    grayText.enabled = true;
                    markImageObj.enabled = false;
                    buttonGray.sprite = buttonImageSprite[1];
                    costText.transform.SetParent(buttonGray.transform);
                    return;
                }
                // The TV branch depends only on the ad-sheep tap count.
                if (skillManagerScript.GetAdNum(ID) <= sheepManagerScript.GetAdsSheepTapNum())
                {
                    buttonGray.enabled = false;
                    grayText.enabled = false;
                    if (skillManagerScript.GetLevel(ID) == 0)
                    {
                        markImageObj.enabled = true;
                    }
                    else
                    {
                        markImageObj.enabled = false;
                    }
                }
                else
                {
                    buttonGray.enabled = true;
                    grayText.enabled = true;
                    markImageObj.enabled = false;
                }
            }
            // Reached by every locked skill that did not return early, including limit types
            // matched by none of the branches above. Such rows still get sprite 1 and the cost
            // text on the overlay, but their gray state is not changed.
            buttonGray.sprite = buttonImageSprite[1];
            costText.transform.SetParent(buttonGray.transform);
        }
        else
        {
            // The unlocked state hides the mark and grayText. The cost text is re-parented to the
            // sibling "BuildListNodeBtnText", the same place SetUnlock moves it, because the
            // locked branches may have put it on the overlay.
            markImageObj.enabled = false;
            buttonGray.sprite = buttonImageSprite[0];
            costText.transform.SetParent(buttonGray.transform.parent.FindChild("BuildListNodeBtnText").transform);
            grayText.enabled = false;
            // The row is clear when gold horns are at least the current level's price. Equal
            // counts as affordable.
            if (gameManagerScript.GetGoldHornNum() >= skillManagerScript.GetCost(ID, (int)skillManagerScript.GetLevel(ID)))
            {
                buttonGray.enabled = false;
            }
            else
            {
                buttonGray.enabled = true;
            }
        }
    }

    /// <summary>
    /// Trophies use buttonImage's sprite as well as the overlay: sprite 0 while the trophy can't be
    /// bought or is capped, and sprite 1 with the ! mark while GetIsBuy reports true.
    /// </summary>
    void UpdateButtonGray_Trophy()
    {
        // レベルが達成量を超えている時
        if (trophyManagerScript.GetLevel(ID) >= (ulong)trophyManagerScript.GetTrophyLevelMax(ID))
        {
            buttonGray.enabled = true;
            markImageObj.enabled = false;
            buttonImage.sprite = buttonImageSprite[0];
            return;
        }
        // 購入できる時
        if (trophyManagerScript.GetIsBuy(ID))
        {
            // Unlike the shop rows, the mark here doesn't depend on level 0; it follows GetIsBuy
            // alone.
            buttonGray.enabled = false;
            markImageObj.enabled = true;
            buttonImage.sprite = buttonImageSprite[1];
        }
        // 購入できない時
        else
        {
            buttonGray.enabled = true;
            markImageObj.enabled = false;
            buttonImage.sprite = buttonImageSprite[0];
        }
    }



    /// <summary>
    /// The row is clear only when enough buildings are active and GetTenseiLevelUpCost is covered
    /// by gold horns. These are the same two checks Buy_Tensei makes before it opens the panel.
    /// </summary>
    void UpdateButtonGray_Tensei()
    {
        // レベル上限の時
        if(skillManagerScript.GetTenseiLevel() >= 999)
        {
            // 999 is the same TENSEI cap used in SetCost and CreateTarineText. The mark is not
            // touched on this row.
            buttonGray.enabled = true;
            return;
        }

        // 鍛えているBuildの数
        int activeBuild = 0;
        // Counts buildings with a level above 0. For example, levels {3, 0, 1, 0} give 2.
        for (int i = 0; i < buildManager.BUILD_INFO_MAX; i++)
        {
            if (buildManagerScript.GetLevel(i) > 0)
            {
                activeBuild++;
            }
        }
        // 天正への条件を満たしている時
        if (skillManagerScript.GetLimitBuildNum(-1) <= activeBuild)
        {
            // 所持金がコストより多い時
            if (skillManagerScript.GetTenseiLevelUpCost() <= gameManagerScript.GetGoldHornNum())
            {
                // Equal cost and balance counts as affordable.
                buttonGray.enabled = false;
            }
            else
            {
                buttonGray.enabled = true;
            }
        }
        else
        {
            buttonGray.enabled = true;
        }
    }

    // Note:IDからメニューのアイコンを取ってきてセットする
    public void SetMenuIcon()
    {
        // TROPHY and TENSEI rows have no case here and keep whatever sprite IconImageObj already
        // has.
        switch (type)
        {
            case ShopType.SHOP_BUILD:
                IconImageObj.sprite = buildManagerScript.GetMenuIconSprite(ID);
                break;
            case ShopType.SHOP_HAND:
                IconImageObj.sprite = handManagerScript.GetMenuIconSprite(ID);
                break;
            case ShopType.SHOP_SKILL:
                IconImageObj.sprite = skillManagerScript.GetMenuIconSprite(ID);
                break;
        }
    }

    public void SetSkillButton()
    {
        // Unlocked skills get the buy sprite on the child "Button" and buttonSetText[1]; locked
        // ones get buttonSetText[0]. buttonSetText therefore needs at least two entries.
        if(skillManagerScript.GetIsUnLock(ID))
        {
            transform.Find("Button").GetComponent<Image>().sprite = skill_BuyButtonSprite;
            buttonText.text = buttonSetText[1];
        }
        else
        {
            buttonText.text = buttonSetText[0];
        }
    }

    /// <summary>
    /// Shows the completion image once the trophy level reaches GetTrophyLevelMax. Buy_Trophy calls
    /// this after each level-up.
    /// </summary>
    public void SetCompleteImage()
    {
        // 最大値より下の時
        if (trophyManagerScript.GetLevel(ID) < (ulong)trophyManagerScript.GetTrophyLevelMax(ID))
        {
            completeImageObj.enabled = false;
        }
        else
        {
            completeImageObj.enabled = true;
        }
    }

    // Note:名前を変更する時用のメソッド
    public void SetNameText(string name)
    {
        nameText.text = name;
    }

    // Note:説明文を変更する時用のメソッド
    public void SetEexplanationText(string text)
    {
        explanationText.text = text;
    }

    // Note:Levelを変更する時用のメソッド
    public void SetLevelText()
    {
        // TROPHY has no case, so a trophy row would show lvText followed by 1.
        ulong level = 1;
        switch (type)
        {
            case ShopType.SHOP_BUILD:
                level = buildManagerScript.GetLevel(ID);
                break;
            case ShopType.SHOP_HAND:
                level = handManagerScript.GetLevel(ID);
                break;
            case ShopType.SHOP_SKILL:
                level = skillManagerScript.GetLevel(ID);
                break;
            case ShopType.TENSEI:
                // At TENSEI level 0 the method returns before writing, so levelText keeps its
                // existing text.
                if (skillManagerScript.GetTenseiLevel() == 0)
                {
                    return;
                }
                level = skillManagerScript.GetTenseiLevel();
                break;
        }
        // String concatenation, for example lvText "Lv." and level 12 give "Lv.12".
        levelText.text = lvText + level;
    }

    // Note:Coseを変更する時用のメソッド・いろんなスクリプトから引っ張ってきて奴出しているので使わない方がいいかも
    public void SetCost()
    {
        // Each case either writes "ー" and returns at its cap, or sets cost for the final N0
        // format. The caps are the same as in Buy and CreateTarineText.
        decimal cost = 0;
        switch (type)
        {
            case ShopType.SHOP_BUILD:
                if (buildManagerScript.GetLevel(ID) >= buildManager.BUILD_LEVEL_MAX)
                {
                    costText.text = "ー";
                    return;
                }
                cost = buildManagerScript.GetCost(ID, (int)buildManagerScript.GetLevel(ID));
                break;
            case ShopType.SHOP_HAND:
                if (handManagerScript.GetLevel(ID) >= handManager.HAND_LEVEL_MAX)
                {
                    costText.text = "ー";
                    return;
                }
                cost = handManagerScript.GetCost(ID, (int)handManagerScript.GetLevel(ID));
                break;
            case ShopType.SHOP_SKILL:
                if ((int)skillManagerScript.GetLevel(ID) >= skillManagerScript.GetLevelMax(ID))
                {
                    costText.text = "ー";
                    return;
                }
                cost = skillManagerScript.GetCost(ID, (int)skillManagerScript.GetLevel(ID));
                break;
            case ShopType.TENSEI:
                if (skillManagerScript.GetTenseiLevel() >= 999)
                {
                    costText.text = "ー";
                    return;
                }
                cost = skillManagerScript.GetTenseiLevelUpCost();
                break;
            case ShopType.TROPHY:
                // Trophies have no cap check here. The shown amount is GetGoldHoen rather than a
                // purchase price.
                cost = trophyManagerScript.GetGoldHoen(ID);
                break;
        }
        // N0 rounds to a whole number and adds group separators, for example 12345 becomes
        // "12,345" under a comma culture.
        costText.text = cost.ToString("N0");
    }

    // Note:クラスごとにIDを変更するメソッド
    public void SetID(int _ID)
    {
        // Changes only the field. No text is refreshed, so the caller has to call the Set… methods
        // for the new entry.
        ID = _ID;
    }

    // Note:クラスごとにIDを返すメソッド
    public int GetId()
    {
        return ID;
    }
    // Note:BuyButtonから実行するBuy（スクリプトから呼び出すとエラーになるのでセットするメソッドが必要）
    public void Buy()
    {
        // Sets the move on the "Button" child first, so it runs even when a capped row returns
        // early below.
        transform.FindChild("Button").GetComponent<ButtonMove>().SetISMove();
        switch (type)
        {
            case ShopType.SHOP_BUILD:
                if (buildManagerScript.GetLevel(ID) >= buildManager.BUILD_LEVEL_MAX)
                {
                    return;
                }
                Buy_Build();
                break;
            // Note:メソッドNameHandとなっているが，タップのアップグレードを示すと前提で書くので注意
            case ShopType.SHOP_HAND:
                if (handManagerScript.GetLevel(ID) >= handManager.HAND_LEVEL_MAX)
                {
                    return;
                }
                Buy_Hand();
                break;
            case ShopType.SHOP_SKILL:
                if ((int)skillManagerScript.GetLevel(ID) >= skillManagerScript.GetLevelMax(ID))
                {
                    return;
                }
                Buy_Skill();
                break;
            case ShopType.TROPHY:
                if (trophyManagerScript.GetLevel(ID) >= (ulong)trophyManagerScript.GetTrophyLevelMax(ID))
                {
                    Debug.Log(lvText + trophyManagerScript.GetLevel(ID));
                    return;
                }
                Buy_Trophy();
                break;
            case ShopType.TENSEI:
                Buy_Tensei();
                break;
        }
        // Runs only when the switch ends without an early return. Capped rows keep their current
        // cost and level texts.
        SetCost();
        SetLevelText();
    }

    // Note:建物の強化するメソッド
    void Buy_Build()
    {
        // The first purchase, at level 0, marks the building as first-built and plays the smoke
        // sound before the level rises.
        if (buildManagerScript.GetLevel(ID) == 0)
        {
            buildManagerScript.OnIsFirstBuild(ID);
            soundManagerScript.PlaySE(SoundManager.SE.BUILD_SMOKE);
        }
        // The price is read at the current level before AddLevel. Swapping these two lines would
        // charge the next level's price.
        createSheepScript.KillSheep(buildManagerScript.GetCost(ID, (int)buildManagerScript.GetLevel(ID)));
        buildManagerScript.AddLevel(ID);
        // CheckFeverTiming runs after AddLevel, so it sees the new level. The explanation then
        // shows the new per-second total.
        buildManagerScript.CheckFeverTiming(ID);
        SetEexplanationText(buildManagerScript.GetTotalAddPerSec(ID).ToString("N0"));
        soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
    }

    // Note:タップを強化するメソッド
    void Buy_Hand()
    {
        // 解禁したら
        if (handManagerScript.GetLevel(ID) == 0)
        {
            handManagerScript.OnIsFirstHand(ID);
        }
        // Same order as Buy_Build: spend at the current level, then raise it, then check fever
        // timing and refresh the per-tap text.
        createSheepScript.KillSheep(handManagerScript.GetCost(ID, (int)handManagerScript.GetLevel(ID)));
        handManagerScript.AddLevel(ID);
        handManagerScript.CheckFeverTiming(ID);
        SetEexplanationText(handManagerScript.GetTotalAddPerTap(ID).ToString("N0"));
        soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
    }

    // Note:スキルを強化するメソッド
    void Buy_Skill()
    {
        // 最初購入する時
        if (!skillManagerScript.GetIsUnLock(ID))
        {
            // Only the first purchase of a locked skill checks the unlock conditions, and only a
            // met condition calls SetUnlock. Limit types other than these four skip the unlock
            // step.
            if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.SHEEP_CREATE)
            {
                // 解放条件を見たしている時
                if ((int)GameObject.Find("buildManager").GetComponent<buildManager>().GetLevel(skillManagerScript.GetTargetId(ID)) >= skillManagerScript.GetLimitNum(ID)
                    && skillManagerScript.GetAdNum(ID) <= sheepManagerScript.GetAdsSheepTapNum())                    
                {
                    SetUnlock();
                }
            }
            else if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.TENSEI)
            {
                // 解放条件を見たしている時
                if ((int)skillManagerScript.GetTenseiLevel() >= skillManagerScript.GetLimitNum(ID))
                {
                    SetUnlock();
                }
            }
            else if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.HAND)
            {
                // 解放条件を見たしている時
                if ((int)GameObject.Find("handManager").GetComponent<handManager>().GetLevel(skillManagerScript.GetTargetId(ID)) >= skillManagerScript.GetLimitNum(ID)
                    && skillManagerScript.GetAdNum(ID) <= sheepManagerScript.GetAdsSheepTapNum())                    
                {
                    SetUnlock();
                }
            }
            else if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.TV)
            {
                // 解放条件を見たしている時
                if (skillManagerScript.GetAdNum(ID) <= sheepManagerScript.GetAdsSheepTapNum())
                {
                    SetUnlock();
                }
            }
        }
        // Gold horns are reduced by the current level's price, cast to int and negated, before
        // AddLevel raises the level. A later purchase therefore reads the next level's price.
        gameManagerScript.AddGoldHornNum((int)-skillManagerScript.GetCost(ID, (int)skillManagerScript.GetLevel(ID)));
        skillManagerScript.AddLevel(ID);
        // Refreshed after AddLevel, since the text reads values for the skill's current level.
        SetSkillEexplanationText();
        soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
    }

    // Note:トロフィーを購入するメソッド
    void Buy_Trophy()
    {
        // The purchase happens only while GetIsBuy is true. CreateGoldHorn runs before AddLevel,
        // then the name and completion image are refreshed for the new level, and CheckAdTiming
        // runs last.
        if (trophyManagerScript.GetIsBuy(ID))
        {
            trophyManagerScript.CreateGoldHorn(ID);
            trophyManagerScript.AddLevel(ID);
            SetNameText(trophyManagerScript.GetName(ID));
            SetCompleteImage();
            soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
            // 広告タイミングチェック
            trophyManagerScript.CheckAdTiming();
        }
    }

    // Note:天正を上げるメソッド
    void Buy_Tensei()
    {
        // 鍛えているBuildの数
        int activeBuild = 0;
        // The count and the two checks match UpdateButtonGray_Tensei, so this path is taken only
        // when the overlay is clear.
        for (int i = 0; i < buildManager.BUILD_INFO_MAX; i++)
        {
            if (buildManagerScript.GetLevel(i) > 0)
            {
                activeBuild++;
            }
        }
        if (skillManagerScript.GetLimitBuildNum(-1) <= activeBuild)
        {
            if (skillManagerScript.GetTenseiLevelUpCost() <= gameManagerScript.GetGoldHornNum())
            {
                // Only opens TenseiPanel. SetRemoval spends the price and does the reset.
                GameObject.Find("TenseiPanel").GetComponent<TenseiPanel>().SetPanel();
                soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
            }
        }
    }



    // Note:天正の実効メソッド
    public void SetRemoval()
    {
        // ゴールドホーン数を減らす
        gameManagerScript.AddGoldHornNum(-skillManagerScript.GetTenseiLevelUpCost());

        // 天正LVを上げる
        skillManagerScript.AddTenseiLevel();
        // 転生量を上げる
        createSheepScript.AddTenseiNum();
        // タップ関連を全て初期化する
        handManagerScript.TenseiReset();
        // 建物関連を全て初期化する
        buildManagerScript.TenseiReset();
        // 羊関連を全て初期化する
        createSheepScript.TenseiReset();
        // 地球を初期化する
        Camera.main.GetComponent<CameraMove>().OnisBuildMoveEnd();
        // SetRemoval spends GetTenseiLevelUpCost before AddTenseiLevel runs, then raises the
        // TENSEI level and amount, and then resets hands, buildings and sheep. The camera's build
        // move is ended and the planet's rotation is reset here, and the TENSEI text is rebuilt
        // last, the same way Start builds it.
        GameObject.Find("Planet").GetComponent<PlanetMove>().InitRotation();
        // 天正UIを更新する
        SetEexplanationText(skillManagerScript.GetTenseLimitText(0) + skillManagerScript.GetLimitBuildNum(-1) + skillManagerScript.GetTenseLimitText(1));
    }
    
    // Note:Buyメソッド用関数（スクリプトから呼び出すとエラーになるので作っておく）
    public void Buy(int ID)
    {
        // The parameter ID hides the field inside this method. Manager calls use the parameter,
        // but SetEexplanationText's arguments aside, SetSkillEexplanationText, SetUnlock,
        // SetCompleteImage, SetCost and SetLevelText still read the field. There is no TENSEI
        // case, so a TENSEI row only moves its button and refreshes its texts.
        transform.FindChild("Button").GetComponent<ButtonMove>().SetISMove();
        switch (type)
        {
            case ShopType.SHOP_BUILD:
                if (buildManagerScript.GetLevel(ID) >= buildManager.BUILD_LEVEL_MAX)
                {
                    return;
                }
                // 解禁したら
                if (buildManagerScript.GetLevel(ID) == 0)
                {
                    buildManagerScript.OnIsFirstBuild(ID);
                    soundManagerScript.PlaySE(SoundManager.SE.BUILD_SMOKE);
                }
                // Same order as Buy_Build: the price is read at the current level before AddLevel.
                createSheepScript.KillSheep(buildManagerScript.GetCost(ID, (int)buildManagerScript.GetLevel(ID)));
                buildManagerScript.AddLevel(ID);
                buildManagerScript.CheckFeverTiming(ID);
                SetEexplanationText(buildManagerScript.GetTotalAddPerSec(ID).ToString("N0"));
                soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
                break;
            // Note:メソッドNameHandとなっているが，タップを仕様する値を意味するので注意
            case ShopType.SHOP_HAND:
                if (handManagerScript.GetLevel(ID) >= handManager.HAND_LEVEL_MAX)
                {
                    return;
                }
                // 解禁したら
                if (handManagerScript.GetLevel(ID) == 0)
                {
                    handManagerScript.OnIsFirstHand(ID);
                }
                createSheepScript.KillSheep(handManagerScript.GetCost(ID, (int)handManagerScript.GetLevel(ID)));
                handManagerScript.AddLevel(ID);
                handManagerScript.CheckFeverTiming(ID);
                SetEexplanationText(handManagerScript.GetTotalAddPerTap(ID).ToString("N0"));
                soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
                break;
            case ShopType.SHOP_SKILL:
                if ((int)skillManagerScript.GetLevel(ID) >= skillManagerScript.GetLevelMax(ID))
                {
                    return;
                }
                // The unlock checks match Buy_Skill's. After them, the current level's price is
                // spent and the level is raised whether or not SetUnlock ran.
                if(!skillManagerScript.GetIsUnLock(ID))
                {
                    if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.SHEEP_CREATE)
                    {
                        // 解放条件を見たしている時
                        if ((int)GameObject.Find("buildManager").GetComponent<buildManager>().GetLevel(skillManagerScript.GetTargetId(ID)) >= skillManagerScript.GetLimitNum(ID)
                            && skillManagerScript.GetAdNum(ID) <= sheepManagerScript.GetAdsSheepTapNum())
                        {
                            SetUnlock();
                        }
                    }
                    else if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.TENSEI)
                    {
                        // 解放条件を見たしている時
                        if ((int)skillManagerScript.GetTenseiLevel() >= skillManagerScript.GetLimitNum(ID))
                        {
                            SetUnlock();
                        }
                    }
                    else if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.HAND)
                    {
                        if ((int)GameObject.Find("handManager").GetComponent<handManager>().GetLevel(skillManagerScript.GetTargetId(ID)) >= skillManagerScript.GetLimitNum(ID)
                            && skillManagerScript.GetAdNum(ID) <= sheepManagerScript.GetAdsSheepTapNum())
                        {
                            SetUnlock();
                        }
                    }
                    else if (skillManagerScript.GetLimitType(ID) == skillManager.SkillType.TV)
                    {
                        // 解放条件を見たしている時
                        if (skillManagerScript.GetAdNum(ID) <= sheepManagerScript.GetAdsSheepTapNum())
                        {
                            SetUnlock();
                        }
                    }
                }
                gameManagerScript.AddGoldHornNum((int)-skillManagerScript.GetCost(ID, (int)skillManagerScript.GetLevel(ID)));
                skillManagerScript.AddLevel(ID);
                SetSkillEexplanationText();
                soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
                break;
            case ShopType.TROPHY:
                if(trophyManagerScript.GetLevel(ID) >= (ulong)trophyManagerScript.GetTrophyLevelMax(ID))
                {
                    Debug.Log(lvText + trophyManagerScript.GetLevel(ID));
                    return;
                }
                // Same steps as Buy_Trophy, with the manager calls made for the parameter ID.
                if (trophyManagerScript.GetIsBuy(ID))
                {
                    trophyManagerScript.CreateGoldHorn(ID);
                    trophyManagerScript.AddLevel(ID);
                    SetNameText(trophyManagerScript.GetName(ID));
                    SetCompleteImage();
                    soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
                    // 広告タイミングチェック
                    trophyManagerScript.CheckAdTiming();
                }
                break;
        }
        // As in Buy, these refresh the texts only when no case returned early.
        SetCost();
        SetLevelText();
    }

    void SetSkillEexplanationText()
    {
        // GetType here is skillManager's lookup for this ID. HAND, SHEEP_CREATE and GOLD_HORN
        // build the same text: limit name, multiplier, unit text 0. Types that match no branch
        // leave the text unchanged.
        if (skillManagerScript.GetType(ID) == skillManager.SkillType.HAND || skillManagerScript.GetType(ID) == skillManager.SkillType.SHEEP_CREATE)
        {
            SetEexplanationText(skillManagerScript.GetLimitNameText(ID) + skillManagerScript.GetMultiValue(ID).ToString() + skillManagerScript.GetSkillUnitText(0));
        }
        else if (skillManagerScript.GetType(ID) == skillManager.SkillType.GOLD_HORN)
        {
            SetEexplanationText(skillManagerScript.GetLimitNameText(ID) + skillManagerScript.GetMultiValue(ID).ToString() + skillManagerScript.GetSkillUnitText(0));
        }
        else if (skillManagerScript.GetType(ID) == skillManager.SkillType.TV)
        {
            // The value comes from ExecManager for the current skill level and is divided by 60.0
            // before it is shown, so 300 shows as 5, followed by unit text 1.
            double val = GameObject.Find("AdsExecManager").GetComponent<ExecManager>().GetTime((int)skillManagerScript.GetLevel(ID));
            val /= 60.0;
            SetEexplanationText(skillManagerScript.GetLimitNameText(ID) + val.ToString() + skillManagerScript.GetSkillUnitText(1));
        }
        else if(skillManagerScript.GetType(ID) == skillManager.SkillType.OFF_CREATE)
        {
            // Shown as a ratio to the level-0 rate with one decimal. For example, rate 3 at the
            // current level and 2 at level 0 give "1.5".
            float val = sheepManagerScript.GetRestCreateSheepRate((int)skillManagerScript.GetLevel(ID));
            val         /= sheepManagerScript.GetRestCreateSheepRate(0);
            SetEexplanationText(skillManagerScript.GetLimitNameText(ID) + val.ToString("0.0") + skillManagerScript.GetSkillUnitText(0));
        }
        
    }

    // Note:解禁する時のメソッド
    void SetUnlock()
    {
        // Plays the unlock sound, records the unlock in skillManager, and destroys the "Lock"
        // child. It then gives the "Button" child the buy sprite, sets its text through
        // SetSkillButton, and moves the cost text off the overlay as in the unlocked branch of
        // UpdateButtonGray_Skill.
        soundManagerScript.PlaySE(SoundManager.SE.UN_LOCK);
        skillManagerScript.OnGetIsUnLock(ID);
        Destroy(transform.FindChild("Lock").gameObject);
        transform.Find("Button").GetComponent<Image>().sprite = skill_BuyButtonSprite;
        SetSkillButton();
        costText.transform.SetParent(buttonGray.transform.parent.FindChild("BuildListNodeBtnText").transform);
    }

    // Note:クリック不可能時のテキストを生成する
    public void CreateTarineText()
    {
        // The lock sound plays before the cap checks, so capped rows still play it but spawn no
        // popup.
        soundManagerScript.PlaySE(SoundManager.SE.BUTTON_LOCK);
        switch(type)
        {
            case ShopType.SHOP_BUILD:
                
                if (buildManagerScript.GetLevel(ID) >= buildManager.BUILD_LEVEL_MAX)
                {
                    return;
                }
                break;
            case ShopType.SHOP_HAND:
                if (handManagerScript.GetLevel(ID) >= handManager.HAND_LEVEL_MAX)
                {
                    return;
                }
                break;
            case ShopType.SHOP_SKILL:
                if ((int)skillManagerScript.GetLevel(ID) >= skillManagerScript.GetLevelMax(ID))
                {
                    return;
                }
                break;
            case ShopType.TROPHY:
                if (trophyManagerScript.GetLevel(ID) >= (ulong)trophyManagerScript.GetTrophyLevelMax(ID))
                {
                    return;
                }
                break;
            case ShopType.TENSEI:
                if (skillManagerScript.GetTenseiLevel() >= 999)
                {
                    return;
                }
                break;
        }
        // The pointer becomes a viewport point from 0 to 1, is scaled by 640 by 1136, and is
        // shifted by half of each, so the screen centre maps to (0, 0). For example, viewport
        // (0.5, 0.25) gives (0, -284).
        Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        pos.x *= 640.0f;
        pos.y *= 1136.0f;
        pos.x -= 320.0f;
        pos.y -= 568.0f;
        GameObject obj = Instantiate(notTextPrefab, pos, Quaternion.identity);
        // With worldPositionStays false, the value set at Instantiate becomes the position local
        // to Canvas, so pos is read as an offset from the Canvas origin.
        obj.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }
}
