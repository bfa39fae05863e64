/*
 * Drives the Options tab of the in-game inventory with UI input and checks the effect in the
 * running game and in the saved settings file. The second test uses the last row to go back to the
 * title. Both tests wait up to 60 frames for the UI input state before navigating.
 */
using Gardaro.Framework.FileSystem;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void OptionsChangedInTheInventorysSettingsTakeEffectAndAreSavedWhenTheInventoryCloses()
    {
        using var game = new GameFixture();
        game.Start();

        // The Options tab, once the inventory has faded in; its rows on the desktop: window mode,
        // resolution, game mode, rumble, music, sounds, button bindings, apply changes, title screen.
        GameFixture.Press(PlayerAction.Options);
        Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.UI, 60));
        BootFixture.UIInput(UIInputActions.Right);
        // Three Downs from the first row reach rumble, which Select toggles; rumble is expected to
        // be false on disk.
        for (int i = 0; i < 3; i++) BootFixture.UIInput(UIInputActions.Down);
        GameFixture.Press(PlayerAction.Select);
        BootFixture.UIInput(UIInputActions.Down);
        // Three Lefts on the music row bring it to 0.7, which is checked both live and on disk,
        // while sounds stays at 1.
        for (int i = 0; i < 3; i++) BootFixture.UIInput(UIInputActions.Left);
        // Moves past sounds and button bindings to apply changes, which Select then presses.
        for (int i = 0; i < 3; i++) BootFixture.UIInput(UIInputActions.Down);
        GameFixture.Press(PlayerAction.Select);
        Assert.False(Screen.fullScreen);
        Assert.Equal(0.7f, Contexts.sharedInstance.audio.bGMVolume.value, 3);
        // Back closes the inventory, and the file is read only after this.
        GameFixture.Press(PlayerAction.Back);

        var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
        fileSystem.Initialize(Constants.Paths.BasePath);
        var settings = fileSystem.Deserialize<SavedSettings>(Constants.Paths.SavedSettings);
        Assert.Equal((false, false, 1f), (settings.isFullScreen, settings.rumble, settings.sfxVolume));
        Assert.Equal(0.7f, settings.bgmVolume, 3);
        Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.World, 60));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void TitleScreenInTheSettingsStopsTheGameAndChangesToTheTitle()
    {
        using var game = new GameFixture();
        game.Boot.AddTitleScene();
        // Points the settings menu at the added Title scene and the boot's transition, so Title
        // Screen has somewhere to go.
        InventoryConfig.Instance.settingsMenu.titleSceneData = BootFixture.Scene("Title");
        InventoryConfig.Instance.settingsMenu.cameraTransitionData = game.Boot.Transition;
        game.Start();
        GameFixture.Press(PlayerAction.Options);
        Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.UI, 60));

        // Down past the last row (navigation stops there, it does not wrap), then Title Screen.
        for (int i = 0; i < 10; i++) BootFixture.UIInput(UIInputActions.Down);
        GameFixture.Press(PlayerAction.Select);

        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        // The game systems are stopped and the overworld scene is no longer loaded.
        Assert.False(Bootstrap.AreGameSystemsStarted());
        Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("MainOverworld").IsValid());
        Assert.Empty(BootFixture.Exceptions);
    }
}
