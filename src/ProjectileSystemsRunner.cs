/*
 * Start creates both system groups on the shared Contexts and initialises them. Physics systems
 * then execute and clean up in FixedUpdate, and projectile test systems do so in Update.
 */
using UnityEngine;

public class ProjectileSystemsRunner : MonoBehaviour
{
    ProjectilePhysicsSystems projectilePhysicsSystems;
    ProjectileTestSystems projectilesSystems;

    public ProjectileSystemsRunner()
    {

    }

    private void Start()
    {
        projectilePhysicsSystems = new ProjectilePhysicsSystems(Contexts.sharedInstance);
        projectilesSystems = new ProjectileTestSystems(Contexts.sharedInstance);

        projectilePhysicsSystems.Initialize();
        projectilesSystems.Initialize();
    }

    private void FixedUpdate()
    {
        projectilePhysicsSystems.Execute();
        projectilePhysicsSystems.Cleanup();
    }

    void Update()
    {
        projectilesSystems.Execute();
        projectilesSystems.Cleanup();
    }
}
