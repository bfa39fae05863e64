/*
 * Creates framework-context command entities, one per request, each holding a single component.
 * The component is one of these: a scene command with its scene data and camera transition, a
 * particle-system preset to play, a one-shot camera shake preset, or the start or stop of a
 * constant shake. Consumers of these commands live elsewhere; these methods only create the
 * entities.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest.Data;
// Context extensions are not code generated, but maintain the same syntax.
// This way we can maintain all context extensions in once place.

public static class FrameworkContextExtensions
{
    public static FrameworkEntity CreateSceneCommand(this FrameworkContext context, SceneCommand command, SceneData data, CameraTransitionData transition)
    {
        var entity = context.CreateEntity();
        entity.AddSceneCommand(command, data, transition);
        return entity;
    }

    public static FrameworkEntity CreatePlayParticleSystemPresetCommand(this FrameworkContext context, ParticleSystemPreset preset)
    {
        var entity = context.CreateEntity();
        entity.AddPlayParticleSystemPresetCommand(preset);
        return entity;
    }

    public static FrameworkEntity CreateCameraShakeCommand(this FrameworkContext context, ShakePreset preset)
    {
        var entity = context.CreateEntity();
        entity.AddCameraShakeCommand(preset);
        return entity;
    }

    public static FrameworkEntity CreateCameraConstantShakeCommand(this FrameworkContext context, ConstantShakePreset preset)
    {
        var entity = context.CreateEntity();
        entity.AddCameraStartConstantShakeCommmand(preset);
        return entity;
    }

    /// <summary>
    /// The stop command carries only a duration, not the preset that started the constant shake.
    /// </summary>
    public static FrameworkEntity CreateCameraStopConstantShakeCommand(this FrameworkContext context, float duration)
    {
        var entity = context.CreateEntity();
        entity.AddCameraStopConstantShakeCommmand(duration);
        return entity;
    }
}
