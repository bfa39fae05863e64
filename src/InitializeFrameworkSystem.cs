/*
 * At startup, loads stored settings if any exist or else uses new default settings, applies their
 * language to the I2 localization manager, and stores them as the unique framework settings
 * component.
 */
using Entitas;
using I2.Loc;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

public class InitializeFrameworkSystem : IInitializeSystem
{
  private FrameworkContext frameworkContext;

    public InitializeFrameworkSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
    }

    public void Initialize()
    {
        var savedSettings = SavedSettings.HasSavedSettings() ? SavedSettings.Load() : new SavedSettings();
        LocalizationManager.CurrentLanguage = savedSettings.language;
        frameworkContext.SetSavedSettings(savedSettings);
    }
}
