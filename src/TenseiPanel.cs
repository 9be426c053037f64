using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tensei confirmation. Shown and hidden by its Image only; the object stays active.
/// </summary>
public class TenseiPanel : MonoBehaviour {

	Image image;

	void Awake() {
		image = GetComponent<Image>();
		image.enabled = false;
	}

	public void SetPanel() {
		image.enabled = true;
	}

	// はい: 転生を実行
	public void OnYes() {
		FindTensei(GameObject.Find("SkillMenu(Clone)").transform).SetRemoval();
		image.enabled = false;
	}

	// いいえ
	public void OnNo() {
		image.enabled = false;
	}

	// 天性の行を探す
	BuildListNode FindTensei(Transform t) {
		BuildListNode node = t.GetComponent<BuildListNode>();
		if (node != null && node.type == BuildListNode.ShopType.TENSEI) {
			return node;
		}
		for (int i = 0; i < t.childCount; i++) {
			node = FindTensei(t.GetChild(i));
			if (node != null) {
				return node;
			}
		}
		return null;
	}
}
