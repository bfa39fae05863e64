/*
 * Maps relative paths onto a root folder under the user's Personal folder and reads or writes
 * whole files there. Data is stored as raw bytes, through the injected serializer, or as UTF-8
 * JSON via Unity's JsonUtility. Initialize must run before any other call, because it sets the
 * static root that GetFilePath joins to every path; without it Path.Combine gets a null root and
 * throws. Serialize and JsonSerialize both end in Write, which writes new files directly and
 * replaces existing ones through a temp file that leaves the old content as a .bak file.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
    public sealed class StandaloneFileSystem : BaseFileSystem, IFileSystem
    {
        /// <summary>
        /// Static, so every instance shares the root set by the last Initialize call.
        /// </summary>
        private static string _rootDirPath;
        /// <summary>
        /// Reused buffer for building the .tmp and .bak names, so Write does not allocate a new
        /// builder each time.
        /// </summary>
        private StringBuilder stringBuilder;
        /// <summary>
        /// For example, "&lt;root&gt;/saves/slot1.dat" gives "&lt;root&gt;/saves/slot1.dat.tmp".
        /// </summary>
        private static readonly string TempExtensionFormat = "{0}.tmp";
        private static readonly string BackupExtensionFormat = "{0}.bak";

        public StandaloneFileSystem(ISerializer serializer) : base(serializer)
        {
            stringBuilder = new StringBuilder(255);
        }

        public string GetRootDirectoryPath()
        {
            return _rootDirPath;
        }

        public string GetFilePath(string path)
        {
            // Only null and "" are rejected; whitespace-only names pass through.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path cannot be null or empty!");
            }

            // Path.Combine returns path unchanged when it is already rooted.
            return Path.Combine(_rootDirPath, path);
        }

        public bool Initialize(string rootDirName)
        {
            var path = string.Empty;
            // The root sits under the user's Personal folder, and both are created if absent (without
            // Create, a missing Personal folder, such as a Linux home with no Documents, gives "").
            path = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);

            _rootDirPath = Path.Combine(path, rootDirName);
            Directory.CreateDirectory(_rootDirPath);

            return true;
        }

        public byte[] Read(string path)
        {
            path = GetFilePath(path);

            // Throws if the file is missing; callers can check Exists first.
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
            // Creates any missing folders for nested paths such as "saves/slot1.dat" before
            // writing.
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            if (!File.Exists(path))
            {
                File.WriteAllBytes(path, bytes);
            }
            else
            {
                // The builder is cleared before each name; without the second reset, bakPath would
                // be the .tmp name with ".bak" appended.
                stringBuilder.Length = 0;
                string tmpPath = stringBuilder.AppendFormat(TempExtensionFormat, path).ToString();
                stringBuilder.Length = 0;
                string bakPath = stringBuilder.AppendFormat(BackupExtensionFormat, path).ToString();

                File.WriteAllBytes(tmpPath, bytes);
                // Moves the .tmp file over the target and keeps the previous content as path.bak.
                File.Replace(tmpPath, path, bakPath);
            }
        }

        public void Serialize(string path, object obj)
        {
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                // ToArray returns only the bytes written, not the stream's spare capacity.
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
