namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// Where the game keeps its saves and settings. Paths are relative to the root set by
    /// Initialize; Bootstrap picks the implementation by platform.
    /// </summary>
    public interface IFileSystem
    {
        bool Initialize(string rootDirName);

        string GetFilePath(string path);

        byte[] Read(string path);

        void Write(string path, byte[] bytes);

        T Deserialize<T>(string path);

        void Serialize(string path, object obj);

        void Delete(string path);

        bool Exists(string path);
    }
}
