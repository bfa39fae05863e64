/*
 * Asset pairing one VFXData with one SoundData for use together.
 */
using UnityEngine;
using CatQuest;
using CatQuest.Data;

[System.Serializable, CreateAssetMenu(menuName = "CatQuest/Data/FX/VFXSFX", fileName = C.ASSETS_DIR + "CQ2/Data/FX/VFXSFX/NewVFXSFX")]
public class VFXSFXData : ScriptableObject
{
    public VFXData vfx;
    public SoundData sfx;
}
