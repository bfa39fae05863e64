/*
 * Provides the same file operations as the standalone version. Paths are joined to a static root,
 * and new files are written directly. Existing files are replaced through a .tmp file, with the
 * old content kept as .bak. The binary and JSON forms both go through Read and Write. Initialize
 * takes no action and always reports success.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
    public sealed class XboxFileSystem : BaseFileSystem, IFileSystem
    {
        private static string _rootDirPath;
        private StringBuilder stringBuilder;
        private static readonly string TempExtensionFormat = "{0}.tmp";
        private static readonly string BackupExtensionFormat = "{0}.bak";

        public XboxFileSystem(ISerializer serializer) : base(serializer)
        {
            // This buffer is reset before each temp or backup name is built in Write.
            stringBuilder = new StringBuilder(255);
        }

        public string GetRootDirectoryPath()
        {
            return _rootDirPath;
        }

        public string GetFilePath(string path)
        {
            // Null or "" throws before any file access.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path cannot be null or empty!");
            }

            return Path.Combine(_rootDirPath, path);
        }

        public bool Initialize(string rootDirName)
        {
            return true;
        }

        public byte[] Read(string path)
        {
            path = GetFilePath(path);

            return File.ReadAllBytes(path);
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
            // Parent folders are created so that nested relative paths can be written.
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            if (!File.Exists(path))
            {
                File.WriteAllBytes(path, bytes);
            }
            else
            {
                // Clearing the builder before each name keeps the two names from running together.
                stringBuilder.Length = 0;
                string tmpPath = stringBuilder.AppendFormat(TempExtensionFormat, path).ToString();
                stringBuilder.Length = 0;
                string bakPath = stringBuilder.AppendFormat(BackupExtensionFormat, path).ToString();

                File.WriteAllBytes(tmpPath, bytes);
                // The old file becomes path.bak, and the new bytes take its place.
                File.Replace(tmpPath, path, bakPath);
            }
        }

        public void Serialize(string path, object obj)
        {
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                // The whole serialized stream is handed to Write as a single array.
                Write(path, stream.ToArray());
            }
        }

        public void Delete(string path)
        {
            path = GetFilePath(path);

            // Deleting a missing file does nothing.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public bool Exists(string path)
        {
            path = GetFilePath(path);

            return File.Exists(path);
        }

        public void JsonSerialize(string path, object obj)
        {
            // Unity's JsonUtility produces the text, and it is stored as UTF-8 bytes.
            Write(path, System.Text.Encoding.UTF8.GetBytes(JsonUtility.ToJson(obj)));
        }

        public T JsonDeserialize<T>(string path)
        {
            var bytes = Read(path);

            // The bytes are decoded as UTF-8 to match JsonSerialize.
            return JsonUtility.FromJson<T>(System.Text.Encoding.UTF8.GetString(bytes));
        }
    }
}
