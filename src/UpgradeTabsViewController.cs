/*
 * Switches the upgrade tab header between the equipment group, used for every non-spell tab, and
 * the spell group.
 */
using UnityEngine;

public class UpgradeTabsViewController : MonoBehaviour
{
	[SerializeField]
	private GameObject equipmentGroup;

	[SerializeField]
	private GameObject spellGroup;

	public void ShowTab(TabType type)
	{
		equipmentGroup.SetActive(type != TabType.Spell);
		if (type != TabType.Spell)
		{
			equipmentGroup.SetActive(true);
			spellGroup.SetActive(false);
		}
		else
		{
			equipmentGroup.SetActive(false);
			spellGroup.SetActive(true);
		}
	}
}
