/*
 * Maps a humanoid skin asset onto the unit's layered renderers for head and face, body, arms,
 * legs, hair, ears, headgear, weapon and shadow. ChangeSkin assigns data at runtime, and the
 * inspector's change hook calls the same OnSkinChanged, which copies each sprite across.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;
public class UnitSkin_Humanoid : UnitSkin {

	public SpriteRenderer		headFront;
	public SpriteRenderer		headBack;
	/// <summary>
	/// Eyes and eyesClosed are separate renderers, so both states carry sprites from the skin.
	/// Which of them is visible is not decided here.
	/// </summary>
	public SpriteRenderer		eyes;
	public SpriteRenderer		eyesClosed;
	public SpriteRenderer		mouth;
	
	public SpriteRenderer		bodyFront;
	public SpriteRenderer		bodyBack;

	public SpriteRenderer		upperArmFront;
	public SpriteRenderer		upperArmFront2;
	public SpriteRenderer		lowerArmFront;
	public SpriteRenderer       lowerArmFront2;
	
	public SpriteRenderer		upperArmBack;
	public SpriteRenderer		lowerArmBack;

	public SpriteRenderer		legs1;
	public SpriteRenderer		legs2;
	public SpriteRenderer		legs3;
	public SpriteRenderer		legs4;

	public SpriteRenderer		hair1;
	public SpriteRenderer		hair2;
	public SpriteRenderer		hair3;
	public SpriteRenderer		hair4;

	public SpriteRenderer		earLeftFront;
	public SpriteRenderer		earRightFront;
	public SpriteRenderer		earLeftBack;
	public SpriteRenderer		earRightBack;

	public SpriteRenderer		headgearFront;
	public SpriteRenderer		headgearBack;

	public SpriteRenderer		weapon;
	public SpriteRenderer		weaponBack;
	public SpriteRenderer		weaponHand;
	public SpriteRenderer		weaponHandBack;

	public SpriteRenderer		shadow;

	/// <summary>
	/// Long variants of the weapon pieces, filled from their own data fields alongside the regular
	/// weapon renderers.
	/// </summary>
	public SpriteRenderer		weaponLong;
	public SpriteRenderer		weaponBackLong;
	public SpriteRenderer		weaponHandLong;

	[OnValueChanged("OnSkinChanged", includeChildren: false)]
	public UnitSkinData_Humanoid		data;

	public override void ChangeSkin(UnitSkinData data)
	{
		// Data of another subtype becomes null through the as cast, and the refresh then keeps the
		// old sprites.
		this.data = data as UnitSkinData_Humanoid;
		this.OnSkinChanged();
	}

	protected override void OnSkinChanged()
	{
		// The base refresh runs before the null check, so it happens on every call.
		base.OnSkinChanged();

		// All renderer fields must be assigned when data is set, since each line below
		// dereferences one.
		if (this.data != null)
		{
			this.headFront.sprite = data.headFront;
			this.headBack.sprite = data.headBack;
			this.eyes.sprite = data.eyes;
			this.eyesClosed.sprite = data.eyesClosed;
			this.mouth.sprite = data.mouth;
			this.bodyFront.sprite = data.bodyFront;
			this.bodyBack.sprite = data.bodyBack;
			this.upperArmFront.sprite = data.upperArmFront;
			this.upperArmFront2.sprite = data.upperArmFront;
			this.lowerArmFront.sprite = data.lowerArmFront;
			this.lowerArmFront2.sprite = data.lowerArmFront;
			this.upperArmBack.sprite = data.upperArmBack;
			this.lowerArmBack.sprite = data.lowerArmBack;
			this.legs1.sprite = data.legs1;
			this.legs2.sprite = data.legs2;
			this.legs3.sprite = data.legs3;
			this.legs4.sprite = data.legs4;
			this.hair1.sprite = data.hair1;
			this.hair2.sprite = data.hair2;
			this.hair3.sprite = data.hair3;
			this.hair4.sprite = data.hair4;
			this.earLeftFront.sprite = data.earLeftFront;
			this.earLeftBack.sprite = data.earLeftBack;
			this.earRightFront.sprite = data.earRightFront;
			this.earRightBack.sprite = data.earRightBack;
			this.headgearFront.sprite = data.headgearFront;
			this.headgearBack.sprite = data.headgearBack;
			this.weapon.sprite = data.weapon;
			this.weaponBack.sprite = data.weaponBack;
			this.weaponHand.sprite = data.weaponHand;
			this.weaponHandBack.sprite = data.weaponHandBack;
			this.shadow.sprite = data.shadow;
			this.weaponLong.sprite = data.weaponLong;
			this.weaponBackLong.sprite = data.weaponBackLong;
			this.weaponHandLong.sprite = data.weaponHandLong;
		}
	}
}
