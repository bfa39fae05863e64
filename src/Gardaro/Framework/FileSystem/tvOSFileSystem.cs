/*
 * Stores each "file" as a base64 string in Unity's PlayerPrefs, keyed by the root-combined path,
 * so nothing touches a real directory. Initialize only builds the key prefix and must run before
 * any other call. Write saves PlayerPrefs immediately, and Serialize and Deserialize run through
 * Write and Read. There are no JSON helpers here.
 */
using System;
using System.IO;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
    public sealed class tvOSFileSystem : BaseFileSystem, IFileSystem
    {
        private static string _rootDirPath;

        public tvOSFileSystem(ISerializer serializer) : base(serializer)
        {
        }

        public string GetRootDirectoryPath()
        {
            return _rootDirPath;
        }

        public string GetFilePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path cannot be null or empty!");
            }

            return Path.Combine(_rootDirPath, path);
        }

        public bool Initialize(string rootDirName)
        {
            var path = "tvOS:";
            // The result is used only as a key prefix; no folder is created.
            _rootDirPath = Path.Combine(path, rootDirName);

            return true;
        }

        public byte[] Read(string path)
        {
            path = GetFilePath(path);
            var text = PlayerPrefs.GetString(path, null);
            // For a missing key the text is null and Convert.FromBase64String throws, so check
            // Exists first.
            var bytes = Convert.FromBase64String(text);

            return bytes;
        }

        public T Deserialize<T>(string path)
        {
            var bytes = Read(path);

            using (var stream = new MemoryStream(bytes))
            {
                return serializer.Deserialize<T>(stream);
            }
        }

        public void Write(string path, byte[] bytes)
        {
            path = GetFilePath(path);
            // Base64 lets arbitrary bytes fit a string pref; for example, bytes {1, 2, 3} become
            // "AQID".
            var text = Convert.ToBase64String(bytes);
            PlayerPrefs.SetString(path, text);
            // Flushing after every write keeps the data even if the app stops later.
            PlayerPrefs.Save();
        }

        public void Serialize(string path, object obj)
        {
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                Write(path, stream.ToArray());
            }
        }

        public void Delete(string path)
        {
            path = GetFilePath(path);

            // The HasKey guard makes deleting a missing key a no-op and skips the Save.
            if (PlayerPrefs.HasKey(path))
            {
                PlayerPrefs.DeleteKey(path);
                PlayerPrefs.Save();
            }
        }

        public bool Exists(string path)
        {
            path = GetFilePath(path);

            return PlayerPrefs.HasKey(path);
        }
    }
}
