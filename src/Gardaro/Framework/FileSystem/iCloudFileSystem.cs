using System;
using System.IO;
using Gardaro.NativePlugins;

namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// Keeps files in the cloud key-value store, one key per file holding its bytes as Base64.
    /// </summary>
    public sealed class iCloudFileSystem : BaseFileSystem, IFileSystem
    {
        public iCloudFileSystem(ISerializer serializer) : base(serializer)
        {
        }

        public override bool Initialize(string rootDirName)
        {
            // The root is only a key prefix; an empty one leaves the keys as the paths given.
            rootDirPath = rootDirName;
            NativePluginsRegistry.CloudServices.Initialise();

            return true;
        }

        public override byte[] Read(string path)
        {
            path = GetFilePath(path);
            var text = NativePluginsRegistry.CloudServices.GetString(path);
            if (text == null)
            {
                throw new FileNotFoundException("No such key in the cloud key-value store.", path);
            }

            return Convert.FromBase64String(text);
        }

        public override void Write(string path, byte[] bytes)
        {
            path = GetFilePath(path);
            NativePluginsRegistry.CloudServices.SetString(path, Convert.ToBase64String(bytes));
            NativePluginsRegistry.CloudServices.Synchronise();
        }

        public override void Delete(string path)
        {
            path = GetFilePath(path);

            if (NativePluginsRegistry.CloudServices.GetString(path) != null)
            {
                NativePluginsRegistry.CloudServices.RemoveKey(path);
                NativePluginsRegistry.CloudServices.Synchronise();
            }
        }

        public override bool Exists(string path)
        {
            return NativePluginsRegistry.CloudServices.GetString(GetFilePath(path)) != null;
        }
    }
}
