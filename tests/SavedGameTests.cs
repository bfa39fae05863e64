using System;
using System.IO;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using Xunit;

public class SavedGameTests
{
    [Fact]
    public void ASavedGameWrittenByTheDesktopFileSystemReadsBackEqual()
    {
        // StandaloneFileSystem roots its saves in the user's Personal folder, which is HOME here.
        var home = Path.Combine(Path.GetTempPath(), "saved-game-" + Guid.NewGuid().ToString("N"));
        var previousHome = Environment.GetEnvironmentVariable("HOME");
        Environment.SetEnvironmentVariable("HOME", home);
        try
        {
            var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
            fileSystem.Initialize(Constants.Paths.BasePath);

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
            saved.metadata.deviceName = "test";
            saved.metadata.playTime = TimeSpan.FromMinutes(95);
            saved.metadata.modificationDate = new DateTime(2026, 12, 14, 3, 0, 0);

            fileSystem.Serialize(saved.path, saved);
            // A second save replaces the first and keeps it as the backup.
            saved.gold = 78;
            fileSystem.Serialize(saved.path, saved);

            Assert.True(File.Exists(Path.Combine(home, Constants.Paths.BasePath, Constants.Paths.SavedGame1)));
            Assert.True(File.Exists(Path.Combine(home, Constants.Paths.BasePath, Constants.Paths.SavedGame1 + ".bak")));

            var read = fileSystem.Deserialize<SavedGame>(Constants.Paths.SavedGame1);
            Assert.Equal(saved.path, read.path);
            Assert.Equal(saved.metadata, read.metadata);
            Assert.Equal((saved.level, saved.exp, saved.gold, saved.isSaveStone, saved.dungeonsCleared),
                (read.level, read.exp, read.gold, read.isSaveStone, read.dungeonsCleared));
            Assert.Equal(saved.p1position, read.p1position);
            Assert.Equal(saved.p2position, read.p2position);
            Assert.Equal(saved.catEquipment.Count, read.catEquipment.Count);
            Assert.Equal(saved.dogSpells.Count, read.dogSpells.Count);
            Assert.Empty(read.questsInProgress);
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOME", previousHome);
            if (Directory.Exists(home))
            {
                Directory.Delete(home, true);
            }
        }
    }
}
