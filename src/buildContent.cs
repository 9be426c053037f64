/*
 * Fills a menu's scroll content with one row per entry of buildInfo, choosing the row setup by
 * which menu object exists in the scene. Each row is an instantiated prefab set up through
 * SendMessage, so the prefab's scripts must have methods with exactly these names.
 */
using UnityEngine;

public class buildContent : MonoBehaviour {
	public const int BUILD_INFO_MAX = 10;

	[System.Serializable]
	public class BuildInfo {
		public string name;//名前を書いて
		public string info;//情報記述
	}

	[SerializeField]
	RectTransform prefab;
	[SerializeField]
	RectTransform tenseiPrefab;
	public GameObject skillHelpPrefab;

	/// <summary>
	/// Row count follows this array's length, while the owned-building count in Start loops over
	/// BUILD_INFO_MAX.
	/// </summary>
	public BuildInfo[] buildInfo = new BuildInfo[BUILD_INFO_MAX];

    void Start()
    {

        //スキルメニューだったら
        if (GameObject.Find("SkillMenu(Clone)"))
        {
            
			// The skill help popup appears once, when the number of buildings with a level above
			// zero reaches skillManager's GetLimitBuildNum(0). Saving the "SkillHelp" key keeps it
			// from appearing again.
			if(!PlayerPrefs.HasKey("SkillHelp")){
				int hasBuildNum = 0;
				buildManager bm = GameObject.Find("buildManager").GetComponent<buildManager>();
				for(int i = 0; i < BUILD_INFO_MAX; i++){
					if(bm.GetLevel(i) > 0){
						hasBuildNum++;
					}
				}
				if(hasBuildNum >= GameObject.Find("skillManager").GetComponent<skillManager>().GetLimitBuildNum(0)){
					GameObject skillHelp = Instantiate(skillHelpPrefab);
					skillHelp.transform.SetParent(GameObject.Find("Canvas").transform, false);
					PlayerPrefs.SetInt("SkillHelp",1);
				} 

			}

            //天性知らずを生成する
            RectTransform tenseiObj;
            // The tensei row is created before the building rows, so it sits at the top of the
            // skill menu.
            tenseiObj = Instantiate(tenseiPrefab);
            tenseiObj.SetParent(transform, false);
            tenseiObj.SendMessage("SetCost");
            tenseiObj.SendMessage("SetLevelText");

            for (int i = 0; i < buildInfo.Length; i++)
			{
				RectTransform structure;
				structure = Instantiate(prefab);
				structure.SetParent(transform, false);
				structure.SendMessage("SetID", i);
                structure.SendMessage("SetNameText", buildInfo[i].name);
				structure.SendMessage("SetCost");
				structure.SendMessage("SetLevelText");
				structure.SendMessage("SetMenuIcon");
                //スキルボタンを設置
                structure.SendMessage("SetSkillButton");
			}
        }


        //ビルドメニューだったら
        for (int i = 0; i < buildInfo.Length; i++)
        {
            // The menu check runs again for every row, and skill-menu rows are created in the
            // block above. Build and hand menus get level text and an icon, while the trophy menu
            // gets a completion image instead.
            if (GameObject.Find("BuildMenu(Clone)") ||
            GameObject.Find("HandMenu(Clone)"))
            {
                RectTransform structure;
                structure = Instantiate(prefab);
                structure.SetParent(transform, false);
                structure.SendMessage("SetID", i);
                structure.SendMessage("SetNameText", buildInfo[i].name);
                structure.SendMessage("SetCost");
                structure.SendMessage("SetLevelText");
                structure.SendMessage("SetMenuIcon");
            }
            else if (GameObject.Find("TrophyMenu(Clone)"))
            {
                RectTransform structure;
                structure = Instantiate(prefab);
                structure.SetParent(transform, false);
                structure.SendMessage("SetID", i);
                structure.SendMessage("SetNameText", buildInfo[i].name);
                structure.SendMessage("SetCost");
                structure.SendMessage("SetCompleteImage");
            }

        }
    }

    public string GetName (int index) {
		return buildInfo[index].name;
	}

}
