/// <summary>
/// Callback that receives the framework entity the TransitionEnterStarted event concerns.
/// </summary>
public interface ITransitionEnterStartedListener {
    void OnTransitionEnterStarted(FrameworkEntity entity);
}
