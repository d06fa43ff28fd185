/*
 * Fills a detail panel for RoomItemInfo.DisplayItemID by combining the static item data with that
 * item's entry in the current room's itemsState. ItemDetailDisplay is true while the panel is
 * enabled. If the item has no state entry, the panel logs an error and leaves every label
 * unchanged.
 */
using UnityEngine;

public class UpdateRoomItemDetail : MonoBehaviour
{
	public UILabel		ItemName;
	public UILabel		ItemFever;
	public UILabel		ItemAmount;
	public UILabel		ItemDesc;
	public Transform	ItemRare;
	public GameObject	ItemRareDesc;
	public UILabel[]	ItemSkillLabel;
	public GameObject[]	ItemSkillGO;
	public UILabel[]	ItemSkillName;
	public UISprite[]	ItemSkillStar;
	public TweenScale	ItemIconTS;
	
	/// <summary>
	/// LockColor marks skills whose item count has not reached their unlock threshold; UnLockColor
	/// marks the rest.
	/// </summary>
	private static Color32	LockColor = new Color32(181, 177, 151, 255);
	private static Color32	UnLockColor = new Color32(217, 192, 104, 255);
	/// <summary>
	/// Index 0 marks a locked skill. For an unlocked skill, index 1 shows a level below 10 and
	/// index 2 shows level 10.
	/// </summary>
	private static string[] SkillStarName =
	{
		"suo",
		"Middle",
		"Max",
	};
	public static bool	ItemDetailDisplay = false;

	void OnEnable()
	{
		ItemDetailDisplay = true;
		
		// Reset before Play restarts the icon's scale tween each time the panel opens.
		ItemIconTS.Reset();
		ItemIconTS.Play();
		
		int		itemid = RoomItemInfo.DisplayItemID;
		SItem	item = DataManager.Instance.GetItemData(itemid);
		int		itemStateIndex = -1;
		SAItem[]	itemState = DataManager.Instance.GetRoomInfoNow().itemsState;
		for (int i = 0; i < itemState.Length; ++i)
		{
			if (itemState[i].id == itemid)
			{
				itemStateIndex = i;
				break;
			}
		}
		if (itemStateIndex == -1)
		{
			Debug.LogError("UpdateRoomItemDetail : Con't find ItemState, Item ID=" + itemid);
			return;
		}
		
		ItemName.text = ExternalTextManager.Instance.EGetStringByStr(TextForEmuType.Item, item.name);
		ItemDesc.text = ExternalTextManager.Instance.EGetStringByStr(TextForEmuType.Item, item.desc);
		// With no skills the fever is 0.
		if (itemState[itemStateIndex].skillId != null)
		{
			float	fever = 0.0f;
			for (int i = 0; i < itemState[itemStateIndex].skillId.Length; ++i)
			{
				// Each skill adds its factor times 10 plus its level, and the sum is then
				// multiplied by 20. For example, one skill with factor 1.5 at level 3 gives (15 +
				// 3) * 20 = 360. Skill ids are reduced by 1 to index the factor table.
				fever += GameDefine.ITEM_FEVER_LV_FACTOR[itemState[itemStateIndex].skillId[i] - 1] * 10.0f;
				fever += (float)itemState[itemStateIndex].skilllv[i];
			}
			fever *= 20.0f;
			ItemFever.text = "" + fever;
		}
		else
		{
			ItemFever.text = "0";
		}
		
		for (int i = 0; i < ItemRare.childCount; ++i)
		{
			Transform	child = ItemRare.GetChild(i);
			if (child.name.CompareTo("Label") == 0)
			{
				child.GetComponent<UILabel>().text = item.isRare ? "稀有" : "普通";
			}
			else if (child.name.CompareTo("Sign") == 0)
			{
				child.GetComponent<UISprite>().spriteName = item.isRare ? "Item_info_8" : "Item_info_5";
			}
		}
		ItemRareDesc.SetActive(item.isRare);

		for (int i = 0; i < ItemSkillGO.Length; ++i)
		{
			ItemSkillGO[i].SetActive(false);
		}
		
		int		maxCount = 0;
		// Stars are cleared first so that only locked skills get the lock sprite below. The later
		// loop relies on that to tell locked stars apart.
		for (int i = 0; i < ItemSkillStar.Length; ++i)
		{
			ItemSkillStar[i].spriteName = string.Empty;
		}
		for (int i = 0; i < item.skill_item_id.Length; ++i)
		{
			// Each skill_item_id minus 1 indexes the skill widgets, and skill_item_count is the
			// item count needed to unlock that skill. maxCount keeps the highest count for the
			// amount label. For example, thresholds 1, 5 and 10 with num 5 unlock the first two
			// and show 5/10.
			int	index = item.skill_item_id[i] - 1;
			if (maxCount < item.skill_item_count[i])
				maxCount = item.skill_item_count[i];
			
			if (itemState[itemStateIndex].num >= item.skill_item_count[i])
			{
				ItemSkillLabel[index].color = UnLockColor;
				ItemSkillName[index].color = UnLockColor;
			}
			else
			{
				ItemSkillLabel[index].color = LockColor;
				ItemSkillName[index].color = LockColor;
				ItemSkillStar[index].spriteName = SkillStarName[0];
			}
		}
		
		if (itemState[itemStateIndex].skillId != null && itemState[itemStateIndex].skillId.Length > 0)
		{
			for (int i = 0; i < itemState[itemStateIndex].skillId.Length; ++i)
			{
				int	index = itemState[itemStateIndex].skillId[i] - 1;
				ItemSkillGO[index].SetActive(true);
				// Slot index 1 shows the raw value. Every other slot uses the "P" format, so 0.15
				// displays as a percentage near 15.
				if (index != 1)
					ItemSkillLabel[index].text = "+" + itemState[itemStateIndex].skillValue[i].ToString("P");
				else
					ItemSkillLabel[index].text = "+" + itemState[itemStateIndex].skillValue[i].ToString();
				
				// A locked star keeps its lock sprite. An unlocked one shows the Max sprite at
				// level 10 and the Middle sprite below that.
				if (ItemSkillStar[index].spriteName.CompareTo(SkillStarName[0]) != 0)
				{
					if (itemState[itemStateIndex].skilllv[i] == 10)
						ItemSkillStar[index].spriteName = SkillStarName[2];
					else
						ItemSkillStar[index].spriteName = SkillStarName[1];
				}
				ItemSkillGO[index].SetActive(true);
			}
		}
		
		ItemAmount.text = "获得数: " + itemState[itemStateIndex].num + "/" + maxCount;
	}
	
	/// <summary>
	/// Clearing the flag on disable keeps ItemDetailDisplay true only while the panel is shown.
	/// </summary>
	void OnDisable()
	{
		ItemDetailDisplay = false;
	}
}
