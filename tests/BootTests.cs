/*
 * Two boot tests build the PreBootstrap scene asleep: the Bootstrap object, a scene object holding
 * the splash, and PreBootStrap, which points to both. Activating PreBootStrap starts the chain,
 * and RunUntil then drives frames until a scene is shown. With no saved settings, the splash ends
 * at LanguageSelect; with a language saved on disk beforehand, it ends at Title in that language.
 */
using CatQuest.Data;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
    /// <summary>
    /// The PreBootstrap scene as the editor holds it: PreBootStrap, its asleep scene object with the
    /// splash, and the asleep Bootstrap object that the splash wakes. Returns PreBootStrap's object.
    /// </summary>
    static GameObject PreBootstrapScene(BootFixture boot)
    {
        // Built first so the splash can hold it; false bootstrap mode, with PreBootstrap as both
        // its first and assumed scene.
        GameObject bootstrap = boot.BootstrapObject(false, BootFixture.Scene("PreBootstrap"));
        var sceneObject = BootFixture.Child(null, "Scene");
        sceneObject.SetActive(false);
        var splash = sceneObject.AddComponent<SplashScene>();
        BootFixture.Set(splash, "bootstrapGameObject", bootstrap);
        BootFixture.Set(splash, "sceneData", BootFixture.Scene("Title"));
        BootFixture.Set(splash, "languageSelectSceneData", BootFixture.Scene("LanguageSelect"));
        BootFixture.Set(splash, "transitionData", boot.Transition);
        // Wired runs after the Set calls because it fills only fields still unset, so the set ones
        // stay.
        BootFixture.Wired(splash);

        var pre = new GameObject("PreBootStrap");
        pre.SetActive(false);
        var preBootStrap = pre.AddComponent<PreBootStrap>();
        preBootStrap.scene = sceneObject;
        preBootStrap.splashScene = splash;
        return pre;
    }

    [Fact]
    public void OnAFirstRunTheSplashWakesBootstrapAndGoesToTheLanguageSelectScene()
    {
        using var boot = new BootFixture();
        GameObject pre = PreBootstrapScene(boot);

        pre.SetActive(true);

        // RunUntil gives up after its default of 600 frames and returns false, failing the test.
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("LanguageSelect")));
        Assert.True(Contexts.sharedInstance.framework.hasSavedSettings);
        Assert.False(SceneManager.GetSceneByName("Untitled").IsValid());
        // The splash took its time: fade in, hold, fade out, then the scene change.
        Assert.InRange(Time.time, 4f, 10f);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void WithALanguageSavedTheSplashGoesToTheTitleInThatLanguage()
    {
        using var boot = new BootFixture();
        var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
        fileSystem.Initialize(Constants.Paths.BasePath);
        // Written before anything is activated, as an earlier run would leave it.
        fileSystem.Serialize(Constants.Paths.SavedSettings, new SavedSettings { language = "Japanese" });
        GameObject pre = PreBootstrapScene(boot);

        pre.SetActive(true);

        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        Assert.Equal("Japanese", Contexts.sharedInstance.framework.savedSettings.value.language);
        Assert.Equal("Japanese", I2.Loc.LocalizationManager.CurrentLanguage);
        Assert.Empty(BootFixture.Exceptions);
    }
}
