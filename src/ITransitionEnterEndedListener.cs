/// <summary>
/// Callback that receives the framework entity the TransitionEnterEnded event concerns.
/// </summary>
public interface ITransitionEnterEndedListener {
    void OnTransitionEnterEnded(FrameworkEntity entity);
}
