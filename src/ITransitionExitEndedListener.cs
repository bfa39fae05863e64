/// <summary>
/// Callback that receives the framework entity the TransitionExitEnded event concerns.
/// </summary>
public interface ITransitionExitEndedListener {
    void OnTransitionExitEnded(FrameworkEntity entity);
}
