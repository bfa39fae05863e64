/// <summary>
/// Groups the four transition event systems so that they run together, enter-ended first and
/// exit-started last.
/// </summary>
public sealed class FrameworkEventSystems : Feature {

    public FrameworkEventSystems(Contexts contexts) {
        Add(new TransitionEnterEndedEventSystem(contexts));
        Add(new TransitionEnterStartedEventSystem(contexts));
        Add(new TransitionExitEndedEventSystem(contexts));
        Add(new TransitionExitStartedEventSystem(contexts));
    }
}
