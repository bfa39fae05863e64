/// <summary>
/// Runs the HUD-visible event system and then the UI-input event system together.
/// </summary>
public sealed class GUIEventSystems : Feature {

    public GUIEventSystems(Contexts contexts) {
        Add(new HUDVisibleEventSystem(contexts));
        Add(new UIInputEventSystem(contexts));
    }
}
