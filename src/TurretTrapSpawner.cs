/*
 * Places a pooled turret view and fires projectiles at a fixed interval. OnEnable picks the ruins
 * or tomb settings from the global config, takes the view from the pool and copies position, scale
 * and sorting onto it. Update counts remainingTime down and, each time it reaches zero, fires
 * toward a point distance units along the rotation. OnDisable destroys the view.
 * TurretTrapSettings holds the prefab, shoot effects and launch parameters for each turret type.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;

[System.Serializable]
public class TurretTrapSettings
{
    [AssetsOnly]
    public GameObject prefab;
    [AssetsOnly]
    public VFXData vfxOnShoot;
    public ProjectileLaunchParams projectileLaunchParams;
    public SoundData sfxOnShoot;
}

[ExecuteInEditMode]
public class TurretTrapSpawner : MonoBehaviour
{
    [OnValueChanged("RefreshPreview")]
    public TurretTrapType turretTrapType;
    public float rotation;
    public float distance;
    public float speed;
    public float interval;
    public bool startLive = true;

    [ReadOnly]
    public float remainingTime;

    [ReadOnly]
    public TurretViewController viewController;

    GameObject previewObject;
    /// <summary>
    /// rotation is in degrees about z, so 0 points along +x and 90 points along +y.
    /// </summary>
    public Vector3 direction { get { return Quaternion.Euler(0, 0, rotation) * Vector3.right; } }
    VFXData vfxOnShoot;
    ProjectileLaunchParams projectileLaunchParams;
    SoundData sfxOnShoot;

    void OnEnable()
    {
        var gameConfig = Contexts.sharedInstance.config.gameConfig.value;
        // Any type other than Ruins falls back to the tomb settings.
        TurretTrapSettings turretSettings = turretTrapType == TurretTrapType.Ruins ?
                                            gameConfig.globalTurretSettings.ruinsTurretSettings :
                                            gameConfig.globalTurretSettings.tombTurretSettings;

        GameObject prefab = turretSettings.prefab;

        vfxOnShoot = turretSettings.vfxOnShoot;
        projectileLaunchParams = turretSettings.projectileLaunchParams;
        sfxOnShoot = turretSettings.sfxOnShoot;

        viewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<TurretViewController>(prefab);
        viewController.transform.position = transform.position;
        viewController.transform.localScale = transform.localScale;
        viewController.sortingGroup.sortingOrder = Formula.GetSortingOrder(transform.position.y);

        // A live turret keeps its current remainingTime, so with 0 it fires on the first unpaused
        // Update. Otherwise the first shot waits one full interval.
        if (!startLive)
            remainingTime = interval;
    }

    void OnDisable()
    {
        if (viewController != null)
        {
            // Clearing the reference keeps a second disable from destroying the view again.
            viewController.GetComponent<TurretViewController>().Destroy();
            viewController = null;
        }
    }

    void Update()
    {
        // The countdown freezes while any pause flag is set or a scene exit transition has
        // started.
        if (Contexts.sharedInstance.gameState.pause.flags != 0 || Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted)
            return;

        if (remainingTime <= 0)
        {
            // The timer resets to the full interval instead of carrying the overshoot. With
            // interval 2 and 0.3 s frames, shots land 2.1 s apart.
            remainingTime = interval;

            var position = transform.position;

            // make sure the launch point is on the same projectile sorting
            // layer as the barrel
            position.z = viewController.projectileLaunchPoint.position.z;

            // The target point is measured from the spawner's own position, not from the
            // z-adjusted launch point. Both damage percentages come from the global turret
            // settings, and the element is always Arcane.
            Contexts.sharedInstance.game.CreateTurretProjectile(
                projectileLaunchParams,
                position,
                transform.position + direction * distance,
                speed,
                Contexts.sharedInstance.config.gameConfig.value.globalTurretSettings.percentageDamageToPlayer,
                Contexts.sharedInstance.config.gameConfig.value.globalTurretSettings.percentageDamageToEnemy,
                ElementalType.Arcane);

            if (vfxOnShoot != null)
            {
                Contexts.sharedInstance.game.CreateVFX(vfxOnShoot, position);
            }

            // The sound is skipped while the turret view is not visible, but the projectile and
            // VFX still spawn.
            if (sfxOnShoot != null && viewController.rendererVisibility.isVisible)
            {
                Contexts.sharedInstance.audio.CreatePositionalSFX(sfxOnShoot, transform.position);
            }
        }

        // The decrement comes after the check, so a frame that fires has already used up part of
        // the new interval.
        remainingTime -= Time.deltaTime;
    }
}
