/*
 * Applies a basic skin by copying six sprites from the data onto matching renderers: front and
 * back body, front and back tail, shockwave and shadow. ChangeSkin and inspector edits both go
 * through OnSkinChanged.
 */
using CatQuest.Data;
using UnityEngine;
using Sirenix.OdinInspector;

public class UnitSkin_Basic : UnitSkin
{
    public SpriteRenderer bodyFront;
    public SpriteRenderer bodyBack;
    public SpriteRenderer tailFront;
    public SpriteRenderer tailBack;
    public SpriteRenderer shockwave;
    public SpriteRenderer shadow;

    /// <summary>
    /// Odin calls OnSkinChanged when this field is edited in the inspector, so the renderers update
    /// at once.
    /// </summary>
    [OnValueChanged("OnSkinChanged")]
    [InlineEditor(InlineEditorModes.FullEditor, Expanded = true)]
    public UnitSkinData_Basic data;

    public override void ChangeSkin(UnitSkinData data)
    {
        // Data of another skin type casts to null, which leaves every renderer's sprite unchanged.
        this.data = data as UnitSkinData_Basic;
        OnSkinChanged();
    }
    
    protected override void OnSkinChanged()
    {
        base.OnSkinChanged();

        if (data != null)
        {
            bodyFront.sprite = data.bodyFront;
            bodyBack.sprite = data.bodyBack;
            tailFront.sprite = data.tailFront;
            tailBack.sprite = data.tailBack;
            shockwave.sprite = data.shockwave;
            shadow.sprite = data.shadow;
        }
    }
}
