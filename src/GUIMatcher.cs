/*
 * Builds Entitas matchers for GUI entities. Four wrappers forward to the generic Matcher
 * factories, and one cached matcher per component selects the entities holding that component.
 * Each cached matcher is built on its first read and kept in a static field, so later reads return
 * the same instance. The context and systems pass these matchers to GetGroup, as GUIContext does
 * to find its unique-component holders.
 */
using Entitas;

public sealed class GUIMatcher {

    /// <summary>
    /// Matches entities that hold every listed index; for example,
    /// AllOf(GUIComponentsLookup.UIInput, GUIComponentsLookup.Cleanup) needs both 6 and 1 present.
    /// </summary>
    public static IAllOfMatcher<GUIEntity> AllOf(params int[] indices) {
        return Matcher<GUIEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines matchers rather than raw indices, and the result requires all of them.
    /// </summary>
    public static IAllOfMatcher<GUIEntity> AllOf(params IMatcher<GUIEntity>[] matchers) {
        return Matcher<GUIEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities holding at least one of the listed indices.
    /// </summary>
    public static IAnyOfMatcher<GUIEntity> AnyOf(params int[] indices) {
        return Matcher<GUIEntity>.AnyOf(indices);
    }

    public static IAnyOfMatcher<GUIEntity> AnyOf(params IMatcher<GUIEntity>[] matchers) {
        return Matcher<GUIEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Null until CameraZoomCommand is first read; after that it holds the built matcher for the
    /// rest of the run.
    /// </summary>
    static IMatcher<GUIEntity> _matcherCameraZoomCommand;

    public static IMatcher<GUIEntity> CameraZoomCommand {
        get {
            // Builds only on the first read; the cast to Matcher exposes componentNames, which the
            // interface does not.
            if (_matcherCameraZoomCommand == null) {
                var matcher = (Matcher<GUIEntity>) Matcher<GUIEntity>.AllOf(GUIComponentsLookup.CameraZoomCommand);
                // Lets the matcher print component names instead of bare indices, for example
                // CameraZoomCommand rather than 0.
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherCameraZoomCommand = matcher;
            }

            return _matcherCameraZoomCommand;
        }
    }

    static IMatcher<GUIEntity> _matcherCleanup;

    /// <summary>
    /// Selects the entities flagged through markedForCleanup.
    /// </summary>
    public static IMatcher<GUIEntity> Cleanup {
        get {
            if (_matcherCleanup == null) {
                var matcher = (Matcher<GUIEntity>) Matcher<GUIEntity>.AllOf(GUIComponentsLookup.Cleanup);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherCleanup = matcher;
            }

            return _matcherCleanup;
        }
    }

    static IMatcher<GUIEntity> _matcherGUIBase;

    /// <summary>
    /// GUIContext reads its single GUIBase holder through the group built from this matcher.
    /// </summary>
    public static IMatcher<GUIEntity> GUIBase {
        get {
            if (_matcherGUIBase == null) {
                var matcher = (Matcher<GUIEntity>) Matcher<GUIEntity>.AllOf(GUIComponentsLookup.GUIBase);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherGUIBase = matcher;
            }

            return _matcherGUIBase;
        }
    }

    static IMatcher<GUIEntity> _matcherHUDVisible;

    /// <summary>
    /// Backs GUIContext's hUDVisibleEntity lookup, which expects at most one match.
    /// </summary>
    public static IMatcher<GUIEntity> HUDVisible {
        get {
            if (_matcherHUDVisible == null) {
                var matcher = (Matcher<GUIEntity>) Matcher<GUIEntity>.AllOf(GUIComponentsLookup.HUDVisible);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherHUDVisible = matcher;
            }

            return _matcherHUDVisible;
        }
    }

    static IMatcher<GUIEntity> _matcherHUDVisibleListener;

    /// <summary>
    /// Selects the entities carrying a list of HUD visibility listeners.
    /// </summary>
    public static IMatcher<GUIEntity> HUDVisibleListener {
        get {
            if (_matcherHUDVisibleListener == null) {
                var matcher = (Matcher<GUIEntity>) Matcher<GUIEntity>.AllOf(GUIComponentsLookup.HUDVisibleListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherHUDVisibleListener = matcher;
            }

            return _matcherHUDVisibleListener;
        }
    }

    static IMatcher<GUIEntity> _matcherTargetTracker;

    public static IMatcher<GUIEntity> TargetTracker {
        get {
            if (_matcherTargetTracker == null) {
                var matcher = (Matcher<GUIEntity>) Matcher<GUIEntity>.AllOf(GUIComponentsLookup.TargetTracker);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherTargetTracker = matcher;
            }

            return _matcherTargetTracker;
        }
    }

    static IMatcher<GUIEntity> _matcherUIInput;

    /// <summary>
    /// Uses index 6; the matched entities carry a player ID and an action.
    /// </summary>
    public static IMatcher<GUIEntity> UIInput {
        get {
            if (_matcherUIInput == null) {
                var matcher = (Matcher<GUIEntity>) Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIInput);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIInput = matcher;
            }

            return _matcherUIInput;
        }
    }

    static IMatcher<GUIEntity> _matcherUIInputListener;

    public static IMatcher<GUIEntity> UIInputListener {
        get {
            if (_matcherUIInputListener == null) {
                var matcher = (Matcher<GUIEntity>) Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIInputListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIInputListener = matcher;
            }

            return _matcherUIInputListener;
        }
    }

    static IMatcher<GUIEntity> _matcherWorldUIViewController;

    /// <summary>
    /// Backs GUIContext's worldUIViewControllerEntity lookup, which expects at most one match.
    /// </summary>
    public static IMatcher<GUIEntity> WorldUIViewController {
        get {
            if (_matcherWorldUIViewController == null) {
                var matcher = (Matcher<GUIEntity>) Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldUIViewController);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldUIViewController = matcher;
            }

            return _matcherWorldUIViewController;
        }
    }
}
