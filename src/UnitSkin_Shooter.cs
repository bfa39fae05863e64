/*
 * Applies a shooter skin's glow layers, outer glow and shadow from a data asset. The refresh runs
 * through ChangeSkin or when data is edited in the inspector.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;
public class UnitSkin_Shooter : UnitSkin {

	public SpriteRenderer	body;
	public SpriteRenderer	glow1;
	public SpriteRenderer	glow2;
	public SpriteRenderer	glow3;
	public SpriteRenderer	glow4;
	public SpriteRenderer	glow4b;
	public SpriteRenderer	outerGlow;
	public SpriteRenderer	shadow;

	[OnValueChanged("OnSkinChanged", includeChildren: false)]
	[InlineEditor(InlineEditorModes.GUIAndPreview, Expanded = true)]
	public UnitSkinData_Shooter		data;

	public override void ChangeSkin(UnitSkinData data)
	{
		// A non-shooter skin casts to null and leaves the current sprites unchanged.
		this.data = data as UnitSkinData_Shooter;
		this.OnSkinChanged();
	}

	protected override void OnSkinChanged()
	{
		base.OnSkinChanged();

		if (this.data != null)
		{
			this.glow1.sprite = data.glow1;
			this.glow2.sprite = data.glow2;
			this.glow3.sprite = data.glow3;
			this.glow4.sprite = data.glow4;
			this.glow4b.sprite = data.glow4b;
			this.outerGlow.sprite = data.outerGlow;
			this.shadow.sprite = data.shadow;
		}
	}
}
