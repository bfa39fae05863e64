/// <summary>
/// Hands out Entitas matchers for quest entities. Each named property builds an AllOf matcher over
/// one component index from QuestComponentsLookup the first time it is read. It attaches the
/// lookup's component names and keeps the matcher in its own static field, so later reads return
/// that same instance. The AllOf and AnyOf helpers forward to Entitas.Matcher to combine indices or
/// existing matchers, and they build a new matcher on every call without caching it.
/// </summary>
public sealed class QuestMatcher {

    /// <summary>
    /// One cached matcher per quest component. Each is null until its property is first read, and
    /// because the fields are static, every caller shares the same instance.
    /// </summary>
    static Entitas.IMatcher<QuestEntity> _matcherFinalQuestCompleted;
    static Entitas.IMatcher<QuestEntity> _matcherMainQuest;
    static Entitas.IMatcher<QuestEntity> _matcherQuestCommand;
    static Entitas.IMatcher<QuestEntity> _matcherQuestCompleted;
    static Entitas.IMatcher<QuestEntity> _matcherQuestCompletedListener;
    static Entitas.IMatcher<QuestEntity> _matcherQuestController;
    static Entitas.IMatcher<QuestEntity> _matcherQuestControllerStarted;
    static Entitas.IMatcher<QuestEntity> _matcherQuestControllerStartedListener;
    static Entitas.IMatcher<QuestEntity> _matcherQuestControllerStartedRemovedListener;
    static Entitas.IMatcher<QuestEntity> _matcherQuestID;
    static Entitas.IMatcher<QuestEntity> _matcherQuestParent;
    static Entitas.IMatcher<QuestEntity> _matcherQuestStarted;
    static Entitas.IMatcher<QuestEntity> _matcherQuestState;
    static Entitas.IMatcher<QuestEntity> _matcherQuestUnit;
    static Entitas.IMatcher<QuestEntity> _matcherSideQuest;
    static Entitas.IMatcher<QuestEntity> _matcherSubQuest;

    /// <summary>
    /// The entity matches only if it holds every listed component index. With no indices, nothing
    /// is required.
    /// </summary>
    public static Entitas.IAllOfMatcher<QuestEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<QuestEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges the indices of the given matchers into one all-of condition, such as QuestID together
    /// with QuestState.
    /// </summary>
    public static Entitas.IAllOfMatcher<QuestEntity> AllOf(params Entitas.IMatcher<QuestEntity>[] matchers) {
        return Entitas.Matcher<QuestEntity>.AllOf(matchers);
    }

    /// <summary>
    /// The entity matches if it holds at least one of the listed component indices.
    /// </summary>
    public static Entitas.IAnyOfMatcher<QuestEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<QuestEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Combines existing matchers into an any-of condition, such as MainQuest or SideQuest.
    /// </summary>
    public static Entitas.IAnyOfMatcher<QuestEntity> AnyOf(params Entitas.IMatcher<QuestEntity>[] matchers) {
        return Entitas.Matcher<QuestEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// The lazy pattern here repeats in every property below, with only the field and index
    /// changing.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> FinalQuestCompleted {
        get {
            // For example, the first read finds the field null and builds the matcher, while the
            // second read skips this block and returns the stored object.
            if (_matcherFinalQuestCompleted == null) {
                // AllOf returns the interface type, so the result is cast to the concrete Matcher
                // to reach componentNames.
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.FinalQuestCompleted);
                // The names let the matcher's text form show component names instead of bare
                // indices.
                matcher.componentNames = QuestComponentsLookup.componentNames;
                // The matcher is stored only after its names are set, so a cached matcher always
                // carries them.
                _matcherFinalQuestCompleted = matcher;
            }

            return _matcherFinalQuestCompleted;
        }
    }

    /// <summary>
    /// Matches entities holding the MainQuest component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> MainQuest {
        get {
            if (_matcherMainQuest == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.MainQuest);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherMainQuest = matcher;
            }

            return _matcherMainQuest;
        }
    }

    /// <summary>
    /// Matches entities holding the QuestCommand component, built once like the rest.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestCommand {
        get {
            if (_matcherQuestCommand == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestCommand);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestCommand = matcher;
            }

            return _matcherQuestCommand;
        }
    }

    /// <summary>
    /// Matches entities holding QuestCompleted.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestCompleted {
        get {
            if (_matcherQuestCompleted == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestCompleted);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestCompleted = matcher;
            }

            return _matcherQuestCompleted;
        }
    }

    /// <summary>
    /// Matches entities carrying the QuestCompletedListener component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestCompletedListener {
        get {
            if (_matcherQuestCompletedListener == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestCompletedListener);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestCompletedListener = matcher;
            }

            return _matcherQuestCompletedListener;
        }
    }

    /// <summary>
    /// Matches entities holding QuestController.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestController {
        get {
            if (_matcherQuestController == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestController);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestController = matcher;
            }

            return _matcherQuestController;
        }
    }

    /// <summary>
    /// Matches entities holding QuestControllerStarted, a component separate from QuestController.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestControllerStarted {
        get {
            if (_matcherQuestControllerStarted == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestControllerStarted);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestControllerStarted = matcher;
            }

            return _matcherQuestControllerStarted;
        }
    }

    /// <summary>
    /// Matches entities carrying the listener component for QuestControllerStarted.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestControllerStartedListener {
        get {
            if (_matcherQuestControllerStartedListener == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestControllerStartedListener);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestControllerStartedListener = matcher;
            }

            return _matcherQuestControllerStartedListener;
        }
    }

    /// <summary>
    /// Matches entities carrying the removed-listener component for QuestControllerStarted, which
    /// is distinct from the plain listener above.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestControllerStartedRemovedListener {
        get {
            if (_matcherQuestControllerStartedRemovedListener == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestControllerStartedRemovedListener);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestControllerStartedRemovedListener = matcher;
            }

            return _matcherQuestControllerStartedRemovedListener;
        }
    }

    /// <summary>
    /// Matches entities holding QuestID.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestID {
        get {
            if (_matcherQuestID == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestID);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestID = matcher;
            }

            return _matcherQuestID;
        }
    }

    /// <summary>
    /// Matches entities holding QuestParent.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestParent {
        get {
            if (_matcherQuestParent == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestParent);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestParent = matcher;
            }

            return _matcherQuestParent;
        }
    }

    /// <summary>
    /// Matches entities holding QuestStarted.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestStarted {
        get {
            if (_matcherQuestStarted == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestStarted);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestStarted = matcher;
            }

            return _matcherQuestStarted;
        }
    }

    /// <summary>
    /// Matches entities holding QuestState.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestState {
        get {
            if (_matcherQuestState == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestState);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestState = matcher;
            }

            return _matcherQuestState;
        }
    }

    /// <summary>
    /// Matches entities holding QuestUnit.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestUnit {
        get {
            if (_matcherQuestUnit == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestUnit);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestUnit = matcher;
            }

            return _matcherQuestUnit;
        }
    }

    /// <summary>
    /// Matches entities holding SideQuest.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> SideQuest {
        get {
            if (_matcherSideQuest == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.SideQuest);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherSideQuest = matcher;
            }

            return _matcherSideQuest;
        }
    }

    /// <summary>
    /// Matches entities holding SubQuest, the last of the cached single-component matchers.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> SubQuest {
        get {
            if (_matcherSubQuest == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.SubQuest);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherSubQuest = matcher;
            }

            return _matcherSubQuest;
        }
    }
}
