using System.IO;

namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// The fallback for platforms with no file system: it keeps nothing, so every file is missing.
    /// </summary>
    public sealed class NoOpFileSystem : BaseFileSystem, IFileSystem
    {
        public NoOpFileSystem(ISerializer serializer) : base(serializer)
        {
        }

        public override bool Initialize(string rootDirName)
        {
            // Only names the root; no folder is created.
            rootDirPath = rootDirName;

            return true;
        }

        public override byte[] Read(string path)
        {
            throw new FileNotFoundException("No file is kept on this platform.", GetFilePath(path));
        }

        public override void Write(string path, byte[] bytes)
        {
        }

        public override void Delete(string path)
        {
        }

        public override bool Exists(string path)
        {
            return false;
        }
    }
}
