namespace Tayx.Graphy.UI
{
    /// <summary>
    ///     This interface should be implemented by classes that are able to change
    ///     the state of Graph.
    /// </summary>
    public interface IModifiableState
    {
        /// <summary>
        ///     Function called when we want to change the state of the Graph.
        /// </summary>
        void SetState( GraphyManager.ModuleState newState, bool silentUpdate );
    }
}
