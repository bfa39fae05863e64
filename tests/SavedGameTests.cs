using System;
using System.IO;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using Xunit;

public class SavedGameTests
{
    [Fact]
    public void ASavedGameSavedThroughTheDesktopFileSystemLoadsBackEqual()
    {
        Contexts.sharedInstance = null;
        // StandaloneFileSystem roots its saves in the user's Personal folder, the Documents folder
        // of HOME on Linux: the test gives it a temporary home.
        var previousHome = Environment.GetEnvironmentVariable("HOME");
        var home = Path.Combine(Path.GetTempPath(), "SavedGameTests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HOME", home);
        try
        {
            // What Bootstrap sets up on a desktop before any save.
            var contexts = Contexts.sharedInstance;
            contexts.framework.SetFeatures(Features.All);
            var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
            fileSystem.Initialize(Constants.Paths.BasePath);
            new RegisterFileSystemServiceSystem(contexts, fileSystem).Initialize();

            var saved = new SavedGame(Constants.Paths.SavedGame1)
            {
                level = 7,
                exp = 1234,
                gold = 56,
                p1position = new Vector3(1.5f, -2f, 0f),
                p2position = new Vector3(3f, 4.25f, 0f),
                isSaveStone = true,
                dungeonsCleared = 2,
            };
            saved.metadata.version = SavedGame.Version;
            saved.metadata.startTime = new DateTime(2026, 12, 14, 1, 0, 0);
            saved.metadata.playTime = TimeSpan.FromMinutes(95);
            saved.metadata.deviceName = "test";
            saved.metadata.installGuid = Guid.NewGuid();
            saved.metadata.modificationDate = new DateTime(2026, 12, 14, 3, 0, 0);

            saved.Save();
            // A second save replaces the file and keeps the first as its backup.
            saved.gold = 78;
            saved.Save();

            var file = Path.Combine(home, "Documents", Constants.Paths.BasePath, Constants.Paths.SavedGame1);
            Assert.True(File.Exists(file));
            Assert.True(File.Exists(file + ".bak"));
            Assert.True(SavedGame.HasSavedGame(Constants.Paths.SavedGame1));

            var loaded = SavedGame.Load(Constants.Paths.SavedGame1);
            Assert.Equal(saved.path, loaded.path);
            Assert.Equal(saved.metadata, loaded.metadata);
            Assert.Equal((7, 1234, 78, true, 2),
                (loaded.level, loaded.exp, loaded.gold, loaded.isSaveStone, loaded.dungeonsCleared));
            Assert.Equal(saved.p1position, loaded.p1position);
            Assert.Equal(saved.p2position, loaded.p2position);
            Assert.Equal(3, loaded.catEquipment.Count);
            Assert.Equal(4, loaded.dogSpells.Count);
            Assert.Empty(loaded.questsInProgress);
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOME", previousHome);
            Contexts.sharedInstance = null;
            if (Directory.Exists(home))
            {
                Directory.Delete(home, true);
            }
        }
    }
}
