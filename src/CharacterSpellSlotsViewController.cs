/*
 * Presents four spell slots and a half-circle image, and reports slot clicks as indexes through
 * OnSpellSlotClick. Slot listeners are attached in OnBeforeShow and removed in OnAfterHide, so
 * clicks are forwarded only while the view is shown. SetValue stages sprites, and UpdateView
 * pushes them and the active state to the slots.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sigtrap.Relays;
using DG.Tweening;

public class CharacterSpellSlotsViewController : InventorySubViewController
{	
	public bool isActive;
	
	public Image halfCircle;

	[SerializeField] 
	private SpellSlot[] slots;
	public Relay<int> OnSpellSlotClick = new Relay<int>();

	public Sprite[] sprites = new Sprite[4];

	protected override void OnBeforeShow()
	{
		foreach(var slot in slots)
		{
			slot.OnSlotClick.AddListener(slots_OnSlotClick, false);
		}
	}

	protected override void OnAfterHide()
	{
		foreach(var slot in slots)
		{
			slot.OnSlotClick.RemoveListener(slots_OnSlotClick);
		}
	}

	private void slots_OnSlotClick(SpellSlot slot)
	{
		// Array.IndexOf gives the slot's position in the serialized array, or -1 for a slot that
		// is not in it.
		int index = Array.IndexOf(slots,slot);
		OnSpellSlotClick.Dispatch(index);
	}
	
	public void SetValue(int index, Sprite sprite)
	{
		sprites[index] = sprite;
	}

	public void SetEquipMode(bool equipMode)
	{
		for(int i = 0; i < 4; i++)
		{
			slots[i].SetEquipMode(equipMode);
		}
	}

	public Vector3 GetSlotPosition(int index)
	{
		// An index outside 0 to 3 returns Vector3.zero instead of throwing.
		if(index < 0 || index > 3)
		{
			return Vector3.zero;
		}
		return slots[index].transform.position;
	}
	
	public void UpdateView()
	{
		var color = isActive ? Color.white : Color.grey ;
		halfCircle.DOColor(color, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(true);
		
		var scale = isActive? 1.0f : 0.8f;
		base.transform.DOScale(scale,SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(true);

		//	Update each slot
		for(int i = 0; i < 4; i++)
		{
			SpellSlot slot = slots[i];
			slot.isActive = isActive;
			slot.SetValue(sprites[i]);
			slot.UpdateView();
		}
	}
}
