using System;
using System.IO;

namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// Holds the serializer, and keeps files under a root folder in the user's Personal folder,
    /// written through a temp file with a backup of the previous contents. Standalone, Xbox and
    /// tvOS bring their own members; the other file systems use these or override the ones that
    /// differ.
    /// </summary>
    public abstract class BaseFileSystem
    {
        private static readonly string TempExtensionFormat = "{0}.tmp";
        private static readonly string BackupExtensionFormat = "{0}.bak";

        protected ISerializer serializer;
        /// <summary>
        /// Set by Initialize; every relative path is combined with it.
        /// </summary>
        protected string rootDirPath;

        protected BaseFileSystem(ISerializer serializer)
        {
            this.serializer = serializer;
        }

        public virtual bool Initialize(string rootDirName)
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);

            rootDirPath = Path.Combine(path, rootDirName);
            Directory.CreateDirectory(rootDirPath);

            return true;
        }

        public virtual string GetFilePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path cannot be null or empty!");
            }

            return Path.Combine(rootDirPath, path);
        }

        public virtual byte[] Read(string path)
        {
            return File.ReadAllBytes(GetFilePath(path));
        }

        public virtual void Write(string path, byte[] bytes)
        {
            path = GetFilePath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            // File.Replace needs the destination to exist, so a first write goes straight to the
            // target.
            if (!File.Exists(path))
            {
                File.WriteAllBytes(path, bytes);
                return;
            }

            string tmpPath = string.Format(TempExtensionFormat, path);
            string bakPath = string.Format(BackupExtensionFormat, path);

            File.WriteAllBytes(tmpPath, bytes);
            File.Replace(tmpPath, path, bakPath);
        }

        public virtual T Deserialize<T>(string path)
        {
            using (var stream = new MemoryStream(Read(path)))
            {
                return serializer.Deserialize<T>(stream);
            }
        }

        public virtual void Serialize(string path, object obj)
        {
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                Write(path, stream.ToArray());
            }
        }

        public virtual void Delete(string path)
        {
            path = GetFilePath(path);

            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public virtual bool Exists(string path)
        {
            return File.Exists(GetFilePath(path));
        }
    }
}
