namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// Saves on the Switch as files under the root folder, as BaseFileSystem keeps them.
    /// </summary>
    public sealed class NXFileSystem : BaseFileSystem, IFileSystem
    {
        public NXFileSystem(ISerializer serializer) : base(serializer)
        {
        }
    }
}
