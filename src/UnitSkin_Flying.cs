/*
 * Applies a flying unit's skin data to its renderers, matching each by field name. These are a
 * front and back body, four wing segments on each side both in front and behind, a shadow and a
 * wave. ChangeSkin sets data at runtime, and editing data in the inspector triggers the same
 * OnSkinChanged refresh.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;
public class UnitSkin_Flying : UnitSkin {
	public SpriteRenderer   bodyFront;
	public SpriteRenderer   bodyBack;
	
	public SpriteRenderer   leftWingFront;
	public SpriteRenderer   leftWingFront2;
	public SpriteRenderer   leftWingFront3;
	public SpriteRenderer   leftWingFront4;
	
	public SpriteRenderer   rightWingFront;
	public SpriteRenderer   rightWingFront2;
	public SpriteRenderer   rightWingFront3;
	public SpriteRenderer   rightWingFront4;
	
	public SpriteRenderer   leftWingBack;
	public SpriteRenderer   leftWingBack2;
	public SpriteRenderer   leftWingBack3;
	public SpriteRenderer   leftWingBack4;
	
	public SpriteRenderer   rightWingBack;
	public SpriteRenderer   rightWingBack2;
	public SpriteRenderer   rightWingBack3;
	public SpriteRenderer   rightWingBack4;
	
	public SpriteRenderer   shadow;
	public SpriteRenderer   wave;
	
	[OnValueChanged("OnSkinChanged", includeChildren: false)]
	public UnitSkinData_Flying		data;

	public override void ChangeSkin(UnitSkinData data)
	{
		// Data of another skin subtype becomes null here, so the sprites stay as they were.
		this.data = data as UnitSkinData_Flying;
		this.OnSkinChanged();
	}

	protected override void OnSkinChanged()
	{
		// The base refresh runs first, whether or not data is null.
		base.OnSkinChanged();

		if (this.data != null)
		{
			// Every renderer field must be assigned for this block not to throw. Sprites left
			// empty in the data blank their renderer.
			this.bodyFront.sprite = data.bodyFront;
			this.bodyBack.sprite = data.bodyBack;
			
			this.leftWingFront.sprite = data.leftWingFront;
			this.leftWingFront2.sprite = data.leftWingFront2;
			this.leftWingFront3.sprite = data.leftWingFront3;
			this.leftWingFront4.sprite = data.leftWingFront4;
			
			this.rightWingFront.sprite = data.rightWingFront;
			this.rightWingFront2.sprite = data.rightWingFront2;
			this.rightWingFront3.sprite = data.rightWingFront3;
			this.rightWingFront4.sprite = data.rightWingFront4;
			
			this.leftWingBack.sprite = data.leftWingBack;
			this.leftWingBack2.sprite = data.leftWingBack2;
			this.leftWingBack3.sprite = data.leftWingBack3;
			this.leftWingBack4.sprite = data.leftWingBack4;
			
			this.rightWingBack.sprite = data.rightWingBack;
			this.rightWingBack2.sprite = data.rightWingBack2;
			this.rightWingBack3.sprite = data.rightWingBack3;
			this.rightWingBack4.sprite = data.rightWingBack4;
			
			this.shadow.sprite = data.shadow;
			this.wave.sprite = data.wave;
		}
	}
}
