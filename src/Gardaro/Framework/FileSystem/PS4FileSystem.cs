namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// Saves on the PS4 as files under the root folder, as BaseFileSystem keeps them.
    /// </summary>
    public sealed class PS4FileSystem : BaseFileSystem, IFileSystem
    {
        public PS4FileSystem(ISerializer serializer) : base(serializer)
        {
        }
    }
}
