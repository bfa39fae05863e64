namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// Saves on Android as files under the root folder, as BaseFileSystem keeps them; on Android
    /// the Personal folder is the app's own files folder.
    /// </summary>
    public sealed class AndroidFileSystem : BaseFileSystem, IFileSystem
    {
        public AndroidFileSystem(ISerializer serializer) : base(serializer)
        {
        }
    }
}
