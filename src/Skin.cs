/*
 * Base for components that render a SkinData subtype. SetSkin casts the data to T, which throws on
 * a wrong type, stores it and then calls OnSkinChanged.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;

public abstract class Skin<T> : MonoBehaviour where T : SkinData
{
    [SerializeField] [InlineEditor] protected T skinData;

    public void SetSkin(SkinData skinData)
    {
        this.skinData = (T) skinData;
        OnSkinChanged();
    }

    protected abstract void OnSkinChanged();
}
