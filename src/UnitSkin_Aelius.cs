/*
 * Applies an Aelius skin by copying its body and eye sprites onto two renderers; editing the data
 * field in the inspector applies it again.
 */
using CatQuest.Data;
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.Serialization;

public class UnitSkin_Aelius : UnitSkin
{
    public SpriteRenderer body;
    public SpriteRenderer eye;
    
    [OnValueChanged("OnSkinChanged")]
    [InlineEditor(InlineEditorModes.FullEditor, Expanded = true)]
    public UnitSkinData_Aelius data;
    
    public override void ChangeSkin(UnitSkinData data)
    {
        // Skin data of another type casts to null, and the renderers then keep their current
        // sprites.
        this.data = data as UnitSkinData_Aelius;
        OnSkinChanged();
    }
    
    protected override void OnSkinChanged()
    {
        base.OnSkinChanged();

        if (data != null)
        {
            body.sprite = data.body;
            eye.sprite = data.eye;
        }
    }
}
