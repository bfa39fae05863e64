using System.IO;

namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// Turns objects into bytes and back for the file systems; CQ2Serializer is the game's.
    /// </summary>
    public interface ISerializer
    {
        void Serialize(Stream stream, object obj);

        T Deserialize<T>(Stream stream);
    }
}
