/*
 * Row of sort buttons that reports the clicked button's list index through OnSortTabClick and
 * highlights the button at the stored selection index. SetSortType casts the sort type to that
 * index, so the list order must match the EquipmentSortType values; UpdateView then applies the
 * selection.
 */
using System.Collections.Generic;
using UnityEngine;
using Sigtrap.Relays;

public class SortTabViewController : InventorySubViewController
{
    #region Fields
    public Relay<int>					OnSortTabClick			= new Relay<int>();

	[SerializeField]
	private List<SortButton>			sortButtons;

	[SerializeField] 
	private ButtonHint					buttonHint;

	private int selectionIndex;
	private int nextIndex;
    #endregion

    #region Methods

    private void Awake()
	{
		for (int i = 0; i < this.sortButtons.Count; i++)
		{
			var sortButton = this.sortButtons[i];
			// The per-iteration local keeps each lambda bound to its own button, and IndexOf finds
			// that button's position at click time.
			sortButton.OnSortButtonClick.AddListener(() => { this.OnSortTabClick.Dispatch(this.sortButtons.IndexOf(sortButton)); });
		}
	}

    public void SetSortType(EquipmentSortType sortType)
    {
	    this.selectionIndex = (int)sortType;
    }

    public void UpdateView()
    {
		for (int i = 0; i < this.sortButtons.Count; i++)
		{
			var sortButton = this.sortButtons[i];
            sortButton.SetSelected(i == selectionIndex);
			sortButton.UpdateView();
		}
		this.buttonHint.UpdateView(-1, true);
    }

	#endregion
}
