/*
 * Base for skin components; both hooks do nothing here, and subclasses override them to apply
 * sprites.
 */
using CatQuest.Data;
using UnityEngine;

public class UnitSkin : MonoBehaviour
{
    public virtual void ChangeSkin(UnitSkinData data)
    {
        
    }
    
    protected virtual void OnSkinChanged()
    {
        
    }
}
