/*
 * Drives the sprites of a dragon-shaped unit rig from a skin data asset, filling each renderer
 * field from the data field with the same name. ChangeSkin is the runtime entry point. Editing
 * data in the inspector triggers the same refresh through OnSkinChanged, so both paths end in one
 * copy of every sprite.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;
public class UnitSkin_Dragon : UnitSkin {

	/// <summary>
	/// Body-part renderers come in pairs of a part and its Back counterpart. They cover upper and
	/// lower arms and legs on both sides, five wing segments per side, the body and the head.
	/// </summary>
	public SpriteRenderer	backLowerArm;
	public SpriteRenderer	backLowerArmBack;
	public SpriteRenderer	backLowerLeg;
	public SpriteRenderer	backLowerLegBack;
	public SpriteRenderer	backUpperArm;
	public SpriteRenderer	backUpperArmBack;
	public SpriteRenderer	backUpperLeg;
	public SpriteRenderer	backUpperLegBack;
	public SpriteRenderer	backWing;
	public SpriteRenderer	backWing2;
	public SpriteRenderer	backWing2Back;
	public SpriteRenderer	backWing3;
	public SpriteRenderer	backWing3Back;
	public SpriteRenderer	backWing4;
	public SpriteRenderer	backWing4Back;
	public SpriteRenderer	backWing5;
	public SpriteRenderer	backWing5Back;
	public SpriteRenderer	backWingBack;
	public SpriteRenderer	body;
	public SpriteRenderer	bodyBack;
	public SpriteRenderer	frontLowerArm;
	public SpriteRenderer	frontLowerArmBack;
	public SpriteRenderer	frontLowerLeg;
	public SpriteRenderer	frontLowerLegBack;
	public SpriteRenderer	frontUpperArm;
	public SpriteRenderer	frontUpperArmBack;
	public SpriteRenderer	frontUpperLeg;
	public SpriteRenderer	frontUpperLegBack;
	public SpriteRenderer	frontWing;
	public SpriteRenderer	frontWing2;
	public SpriteRenderer	frontWing2Back;
	public SpriteRenderer	frontWing3;
	public SpriteRenderer	frontWing3Back;
	public SpriteRenderer	frontWing4;
	public SpriteRenderer	frontWing4Back;
	public SpriteRenderer	frontWing5;
	public SpriteRenderer	frontWing5Back;
	public SpriteRenderer	frontWingBack;
	public SpriteRenderer	head;
	public SpriteRenderer	headBack;

	/// <summary>
	/// Slash effect renderers that also take their sprites from the skin data, so a skin change
	/// restyles attack effects along with the body.
	/// </summary>
	public SpriteRenderer	vfxSlash1;
	public SpriteRenderer	vfxSlash2;
	public SpriteRenderer	vfxSlash3;
	public SpriteRenderer	vfxSlash4;

	/// <summary>
	/// Weapon renderers, where the two Back entries pair with weapon and weapon2.
	/// </summary>
	public SpriteRenderer	weapon;
	public SpriteRenderer	weapon2;
	public SpriteRenderer	weaponBack;
	public SpriteRenderer	weaponBack2;

	public SpriteRenderer	shadow;
	
	/// <summary>
	/// The inspector calls OnSkinChanged whenever this field is edited, so swapping the asset there
	/// refreshes the rig.
	/// </summary>
	[OnValueChanged("OnSkinChanged", includeChildren: false)]
	public UnitSkinData_Dragon		data;

	public override void ChangeSkin(UnitSkinData data)
	{
		// The as cast yields null for skin data of any other subtype. That leaves the current
		// sprites in place, while the base refresh still runs.
		this.data = data as UnitSkinData_Dragon;
		this.OnSkinChanged();
	}

	protected override void OnSkinChanged()
	{
		// The base refresh runs first, and it runs even when data is null.
		base.OnSkinChanged();

		// When data is set, every renderer field below must be assigned, because each line writes
		// to its sprite. A sprite left empty in the data leaves that renderer showing nothing.
		if (this.data != null)
		{
			this.backLowerArm.sprite = data.backLowerArm;
			this.backLowerArmBack.sprite = data.backLowerArmBack;
			this.backLowerLeg.sprite = data.backLowerLeg;
			this.backLowerLegBack.sprite = data.backLowerLegBack;
			this.backUpperArm.sprite = data.backUpperArm;
			this.backUpperArmBack.sprite = data.backUpperArmBack;
			this.backUpperLeg.sprite = data.backUpperLeg;
			this.backUpperLegBack.sprite = data.backUpperLegBack;
			this.backWing.sprite = data.backWing;
			this.backWing2.sprite = data.backWing2;
			this.backWing2Back.sprite = data.backWing2Back;
			this.backWing3.sprite = data.backWing3;
			this.backWing3Back.sprite = data.backWing3Back;
			this.backWing4.sprite = data.backWing4;
			this.backWing4Back.sprite = data.backWing4Back;
			this.backWing5.sprite = data.backWing5;
			this.backWing5Back.sprite = data.backWing5Back;
			this.backWingBack.sprite = data.backWingBack;
			this.body.sprite = data.body;
			this.bodyBack.sprite = data.bodyBack;
			this.frontLowerArm.sprite = data.frontLowerArm;
			this.frontLowerArmBack.sprite = data.frontLowerArmBack;
			this.frontLowerLeg.sprite = data.frontLowerLeg;
			this.frontLowerLegBack.sprite = data.frontLowerLegBack;
			this.frontUpperArm.sprite = data.frontUpperArm;
			this.frontUpperArmBack.sprite = data.frontUpperArmBack;
			this.frontUpperLeg.sprite = data.frontUpperLeg;
			this.frontUpperLegBack.sprite = data.frontUpperLegBack;
			this.frontWing.sprite = data.frontWing;
			this.frontWing2.sprite = data.frontWing2;
			this.frontWing2Back.sprite = data.frontWing2Back;
			this.frontWing3.sprite = data.frontWing3;
			this.frontWing3Back.sprite = data.frontWing3Back;
			this.frontWing4.sprite = data.frontWing4;
			this.frontWing4Back.sprite = data.frontWing4Back;
			this.frontWing5.sprite = data.frontWing5;
			this.frontWing5Back.sprite = data.frontWing5Back;
			this.frontWingBack.sprite = data.frontWingBack;
			this.head.sprite = data.head;
			this.headBack.sprite = data.headBack;

			// Slash, weapon and shadow sprites are swapped in the same pass as the body, so one
			// skin change covers attacks and the ground shadow too.
			this.vfxSlash1.sprite = data.vfxSlash1;
			this.vfxSlash2.sprite = data.vfxSlash2;
			this.vfxSlash3.sprite = data.vfxSlash3;
			this.vfxSlash4.sprite = data.vfxSlash4;
			
			this.weapon.sprite = data.weapon;
			this.weapon2.sprite = data.weapon2;
			this.weaponBack.sprite = data.weaponBack;
			this.weaponBack2.sprite = data.weaponBack2;
			
			this.shadow.sprite = data.shadow;
		}
	}
}
