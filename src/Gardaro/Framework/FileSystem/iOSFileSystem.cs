namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// Saves on iOS as files under the root folder, as BaseFileSystem keeps them; on iOS the Personal
    /// folder is the app's Documents folder.
    /// </summary>
    public sealed class iOSFileSystem : BaseFileSystem, IFileSystem
    {
        public iOSFileSystem(ISerializer serializer) : base(serializer)
        {
        }
    }
}
