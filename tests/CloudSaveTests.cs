/*
 * Boots to the title with Japanese chosen in the saved settings and the second slot's saved game
 * held only in the cloud store. It then checks that the slot was copied to disk with its level and
 * gold, that the first slot stayed empty, and that the game menu offers Continue.
 */
using System;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using Xunit;

public class CloudSaveTests
{
    [Fact]
    public void AtStartASlotSavedOnlyInTheCloudInAnotherLanguageIsWrittenToDiskAndTheTitleOffersToContinueIt()
    {
        using var boot = new BootFixture();
        // Saved to the cloud on another device, in English, by a player who was not signed in
        // either; here the game is in Japanese.
        boot.Languages.mTerms.Add(new I2.Loc.TermData { Term = "Script/UNKNOWN", Languages = new[] { "Unknown", "不明", "مجهول" } });
        var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
        fileSystem.Initialize(Constants.Paths.BasePath);
        fileSystem.Serialize(Constants.Paths.SavedSettings, new SavedSettings { language = "Japanese" });
        var cloudCopy = new SavedGame(Constants.Paths.SavedGame2) { level = 12, gold = 345 };
        var cloud = new iCloudFileSystem(new CQ2Serializer());
        cloud.Initialize(string.Empty);
        // The key's prefix is the English text of the added term, while the game runs in Japanese.
        string key = "Unknown/" + cloudCopy.path;
        // The cloud entry wraps the saved game as serialized bytes in Base64.
        cloud.Serialize(key, new CloudSavedGame { name = cloudCopy.path, data = Convert.ToBase64String(SerializationUtils.Serialize(cloudCopy)) });
        try
        {
            boot.AddTitleScene();
            boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
            // RunUntil gives up after 600 frames, so a title that never shows fails here.
            Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));

            var onDisk = SavedGame.Load(Constants.Paths.SavedGame2);
            Assert.Equal((12, 345), (onDisk.level, onDisk.gold));
            Assert.False(SavedGame.HasSavedGame(Constants.Paths.SavedGame1));
            boot.OpenGameMenu();
            var gameMenu = BootFixture.Get<TitleSceneGameMenu>(BootFixture.Get<TitleSceneMenuViewController>(boot.Title, "menu"), "gameMenu");
            Assert.True(BootFixture.Get<TitleSceneMenuItemView>(gameMenu, "continueMenuItem").gameObject.activeSelf);
            Assert.Empty(BootFixture.Exceptions);
        }
        finally
        {
            // Runs in finally, so the cloud entry is removed even when an assertion throws.
            cloud.Delete(key);
        }
    }
}
