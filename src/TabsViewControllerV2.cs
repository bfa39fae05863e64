/*
 * Keeps one selected inventory tab, stored as an InventoryTabType whose integer value is the tab's
 * list index. Clicking a tab, stepping with SelectNextTab or SelectPreviousTab, or calling
 * SetTabType changes the type. UpdateView then marks only the matching tab selected and dispatches
 * OnTabSelect, so every change is announced even when the type is unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using Sigtrap.Relays;
using Sirenix.OdinInspector;

public class TabsViewControllerV2 : MonoBehaviour
{
	#region Fields

	public Relay<InventoryTabType>				OnTabSelect				= new Relay<InventoryTabType>();

	public InventoryTabType 					tabType;

	[SerializeField]
	private List<InventoryTab>					tabs;

	#endregion

	#region Methods

	private void Awake()
	{
		foreach (var tab in this.tabs)
		{
			tab.OnTabSelect.AddListener(Tab_OnTabSelect);
		}

	}

    private void Tab_OnTabSelect(InventoryTab tab)
    {
	    this.tabType = (InventoryTabType)this.tabs.IndexOf(tab);
	    UpdateView();
    }

	[Button]
	private void UpdateView()
	{
		int index = (int)this.tabType;
		for (int i = 0; i < this.tabs.Count; i++)
		{
			var tab = this.tabs[i];
			tab.SetSelected(i == index);
		}

		this.OnTabSelect.Dispatch(tabType);
    }

	[Button]
	public void SelectNextTab()
	{
		int index 		= (int)this.tabType;
		index 			= (index + 1) % this.tabs.Count;
		this.tabType 	= (InventoryTabType)index;
		UpdateView();
	}

	[Button]
	public void SelectPreviousTab()
	{
		int index 		= (int)this.tabType;
		// Adding Count before the modulo keeps the index non-negative: with 4 tabs, index 0
		// becomes (0 - 1 + 4) % 4 = 3.
		index 			= (index - 1 + this.tabs.Count) % this.tabs.Count;
		this.tabType 	= (InventoryTabType)index;
		UpdateView();
	}

    public void SetTabType(InventoryTabType tabType)
    {
        this.tabType = tabType;
		UpdateView();
    }

    #endregion
}
