using System;
using System.IO;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using Xunit;

public class CloudSaveTests
{
    [Fact]
    public void SignedOutAtStartTheSharedCloudCopyOfASlotMissingLocallyIsWrittenToDisk()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var previousHome = Environment.GetEnvironmentVariable("HOME");
        Environment.SetEnvironmentVariable("HOME", Path.Combine(Path.GetTempPath(), "CloudSaveTests-" + Guid.NewGuid().ToString("N")));
        CloudServiceManager cloud = null;
        var cloudCopy = new SavedGame(Constants.Paths.SavedGame2) { level = 12, gold = 345 };
        cloudCopy.metadata.modificationDate = new DateTime(2026, 12, 1, 8, 0, 0);
        try
        {
            var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
            fileSystem.Initialize(Constants.Paths.BasePath);
            new RegisterFileSystemServiceSystem(Contexts.sharedInstance, fileSystem).Initialize();
            SavedGameHelper.FetchLocalSavedGames();
            cloud = CloudServiceManager.Instance;
            // Saved to the cloud on another device by a player who was not signed in either.
            cloud.SaveGame(cloudCopy);

            // Bootstrap.DoAwake: sign in, then fetch the saved games whatever the answer.
            bool? signedIn = null;
            GameServiceManager.Instance.Authenticate(success =>
            {
                signedIn = success;
                CloudServiceManager.Instance.FetchSavedGames();
            });

            Assert.False(signedIn);
            Assert.Null(SavedGameHelper.localSavedGames[0]);
            Assert.Equal((12, 345), (SavedGameHelper.localSavedGames[1].level, SavedGameHelper.localSavedGames[1].gold));
            var onDisk = fileSystem.Deserialize<SavedGame>(Constants.Paths.SavedGame2);
            Assert.Equal(cloudCopy.metadata.modificationDate, onDisk.metadata.modificationDate);

            // Both copies now agree, so there is nothing to reconcile.
            bool done = false;
            cloud.CheckForConflicts(() => done = true);
            Assert.True(done);
        }
        finally
        {
            cloud?.DeleteSavedGame(cloudCopy.path);
            SavedGameHelper.localSavedGames[1] = null;
            Environment.SetEnvironmentVariable("HOME", previousHome);
        }
    }
}
