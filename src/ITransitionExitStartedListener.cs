/// <summary>
/// Callback that receives the framework entity the TransitionExitStarted event concerns.
/// </summary>
public interface ITransitionExitStartedListener {
    void OnTransitionExitStarted(FrameworkEntity entity);
}
