using System;
using System.Collections.Generic;
using System.Text;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using Xunit;

public class CrashHandlerTests
{
    /// <summary>
    /// Keeps what is written. The handler ends the process right after copying the console log,
    /// so the copy's destination is refused: the test stops there, before the crash.
    /// </summary>
    class WrittenFiles : IFileSystem
    {
        public readonly Dictionary<string, string> files = new Dictionary<string, string>();
        public bool Initialize(string rootDirName) { return true; }
        public string GetFilePath(string path) { throw new OperationCanceledException(path); }
        public byte[] Read(string path) { throw new NotSupportedException(); }
        public void Write(string path, byte[] bytes) { files[path] = Encoding.UTF8.GetString(bytes); }
        public T Deserialize<T>(string path) { throw new NotSupportedException(); }
        public void Serialize(string path, object obj) { throw new NotSupportedException(); }
        public void Delete(string path) { }
        public bool Exists(string path) { return files.ContainsKey(path); }
    }

    [Fact]
    public void AnExceptionLoggedAfterBootstrapWakesIsWrittenToACrashFolderBeforeTheProcessEnds()
    {
        using var boot = new BootFixture();
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        // Bootstrap's Awake took the engine's log; the disk it writes to keeps what is written.
        var files = new WrittenFiles();
        Contexts.sharedInstance.framework.ReplaceFileSystemService(files);

        Debug.Log("only a message");
        Debug.LogWarning("only a warning");
        Assert.Empty(files.files);

        var copied = Assert.Throws<OperationCanceledException>(() => Debug.LogException(new InvalidOperationException("boom")));

        var written = Assert.Single(files.files);
        Assert.Matches(@"^Crashes[/\\]\d{4}-\d{2}-\d{2}_\d{6}[/\\]error\.log$", written.Key);
        Assert.StartsWith("InvalidOperationException: boom\n", written.Value);
        Assert.Equal(written.Key.Replace("error.log", "output_log.txt"), copied.Message);
        // The fixture's end resets the engine, whose log then drops the handler.
    }
}
