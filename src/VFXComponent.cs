/*
 * Game-context component pairing VFXData with its VFX view instance.
 */
using Entitas;
using CatQuest.Data;

[Game]
public sealed class VFXComponent : IComponent {
    public VFXData data;
    public VFX view;
}
