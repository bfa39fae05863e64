namespace Tayx.Graphy.UI
{
    /// <summary>
    ///     This interface should be implemented by all classes that can change
    ///     the position of the UI elements
    /// </summary>
    public interface IMovable
    {
        /// <summary>
        ///     Function called when we want to change the position of the UI element
        /// </summary>
        void SetPosition( GraphyManager.ModulePosition newModulePosition );
    }
}
