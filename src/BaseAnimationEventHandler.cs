/*
 * Base class whose protected helpers are called from animation events to play sounds and visual
 * effects, set or clear unit flags, and shake the camera. Each helper works by creating commands
 * or entities in the shared contexts. Null sound or effect data is skipped. Flag changes go to the
 * entity of the Unit found at or above this object's Animator.
 */
using UnityEngine;
using CatQuest.Data;

public class BaseAnimationEventHandler : MonoBehaviour
{
    protected void PlaySound(SoundData sound)
    {
        if (sound != null)
        {
            Contexts.sharedInstance.audio.CreateSFX(sound);
        }
    }

    protected void PlayVFX(VFXData vfx)
    {
        if (vfx != null)
        {
            Contexts.sharedInstance.game.CreateVFX(vfx, transform.position);
        }
    }

    protected void PlayVFXSFX(VFXSFXData data)
    {
        PlayVFX(data.vfx);
        PlaySound(data.sfx);
    }

    protected void SetFlag(UnitFlags flags)
    {
        var entity = GetComponent<Animator>().GetComponentInParent<Unit>().entity;
        entity.unitFlags.value = Utils.SetUnitFlag(entity.unitFlags.value, flags);
    }

    protected void UnsetFlag(UnitFlags flags)
    {
        var entity = GetComponent<Animator>().GetComponentInParent<Unit>().entity;
        entity.unitFlags.value = Utils.UnsetUnitFlag(entity.unitFlags.value, flags);
    }

	protected void ShakeCamera(int intensityLevel)
	{
		// Levels 1, 2 and 3 pick the light, medium or strong shake from the game config, and any
		// other value does nothing.
		switch (intensityLevel)
		{
			case 1:
				Contexts.sharedInstance.framework.CreateCameraShakeCommand(Contexts.sharedInstance.config.gameConfig.value.lightCameraShake);
				break;

			case 2:
				Contexts.sharedInstance.framework.CreateCameraShakeCommand(Contexts.sharedInstance.config.gameConfig.value.mediumCameraShake);

				break;

			case 3:
				Contexts.sharedInstance.framework.CreateCameraShakeCommand(Contexts.sharedInstance.config.gameConfig.value.strongCameraShake);

				break;

			default:
				break;
		}
	}
}
