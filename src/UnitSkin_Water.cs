/*
 * Skins a water unit from its data asset, copying sprites for the top and bottom halves of the
 * front and back body and two ripple layers. ChangeSkin sets data at runtime, and inspector edits
 * trigger the same refresh.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;
public class UnitSkin_Water : UnitSkin {
	
	public SpriteRenderer		bodyFrontTop;
	public SpriteRenderer		bodyFrontBottom;
	public SpriteRenderer		bodyBackTop;
	public SpriteRenderer		bodyBackBottom;
	public SpriteRenderer		ripple1;
	public SpriteRenderer		ripple2;
	
	[OnValueChanged("OnSkinChanged", includeChildren: false)]
	public UnitSkinData_Water		data;

	public override void ChangeSkin(UnitSkinData data)
	{
		// Any other skin subtype casts to null, so the sprites stay as they are.
		this.data = data as UnitSkinData_Water;
		this.OnSkinChanged();
	}

	protected override void OnSkinChanged()
	{
		base.OnSkinChanged();

		if (this.data != null)
		{
			this.bodyFrontTop.sprite = data.bodyFrontTop;
			this.bodyFrontBottom.sprite = data.bodyFrontBottom;
			this.bodyBackTop.sprite = data.bodyBackTop;
			this.bodyBackBottom.sprite = data.bodyBackBottom;
			this.ripple1.sprite = data.ripple1;
			this.ripple2.sprite = data.ripple2;
		}
	}
}
