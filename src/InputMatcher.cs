/// <summary>
/// Hands out matchers that pick Input-context entities by component. On its first read, each named
/// property builds an all-of matcher for one index from InputComponentsLookup, gives it that
/// lookup's component names and caches it in a static field, so later reads return the same
/// instance. The AllOf and AnyOf helpers pass straight through to
/// Entitas.Matcher&lt;InputEntity&gt; so callers can combine indices or matchers, and they cache
/// nothing. Because the cache fields are static, every caller in the process shares one instance
/// per component.
/// </summary>
public sealed class InputMatcher {

    /// <summary>
    /// One cache slot per property below. It stays null until that property is first read and then
    /// keeps the built matcher; nothing here resets it.
    /// </summary>
    static Entitas.IMatcher<InputEntity> _matcherActiveInputSystem;
    static Entitas.IMatcher<InputEntity> _matcherAnyInputSystemTypeListener;
    static Entitas.IMatcher<InputEntity> _matcherCursor;
    static Entitas.IMatcher<InputEntity> _matcherInputAction;
    static Entitas.IMatcher<InputEntity> _matcherInputActionData;
    static Entitas.IMatcher<InputEntity> _matcherInputAxis;
    static Entitas.IMatcher<InputEntity> _matcherInputMoveTarget;
    static Entitas.IMatcher<InputEntity> _matcherInputPlayerId;
    static Entitas.IMatcher<InputEntity> _matcherInputSelectedGameEntity;
    static Entitas.IMatcher<InputEntity> _matcherInputStateCommand;
    static Entitas.IMatcher<InputEntity> _matcherInputState;
    static Entitas.IMatcher<InputEntity> _matcherInputStateListener;
    static Entitas.IMatcher<InputEntity> _matcherInputSystem;
    static Entitas.IMatcher<InputEntity> _matcherInputSystemType;
    static Entitas.IMatcher<InputEntity> _matcherTouchKitBridge;

    /// <summary>
    /// Builds a new matcher on every call. An entity matches when it has every listed component
    /// index. Unlike the properties, this wrapper neither caches the result nor sets componentNames
    /// on it.
    /// </summary>
    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<InputEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers. For example, AllOf(Cursor, InputPlayerId) picks entities that
    /// have both components.
    /// </summary>
    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params Entitas.IMatcher<InputEntity>[] matchers) {
        return Entitas.Matcher<InputEntity>.AllOf(matchers);
    }

    /// <summary>
    /// An entity matches when it has at least one of the listed indices. The matcher is new on
    /// every call and is not cached.
    /// </summary>
    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<InputEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Any-of over the given matchers. For example, AnyOf(InputAxis, InputAction) picks entities
    /// that have either component.
    /// </summary>
    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params Entitas.IMatcher<InputEntity>[] matchers) {
        return Entitas.Matcher<InputEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Matches entities holding ActiveInputSystem. Every property below repeats this lazy
    /// build-once pattern, and only the component index changes.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> ActiveInputSystem {
        get {
            // Null means the matcher is not yet built. After the first read this branch is skipped
            // and the cached instance is returned.
            if (_matcherActiveInputSystem == null) {
                // The cast to the concrete Matcher class gives access to componentNames, which is
                // set on the next line.
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.ActiveInputSystem);
                // With the names attached, the matcher can print component names instead of bare
                // indices, for example in its ToString output.
                matcher.componentNames = InputComponentsLookup.componentNames;
                // The field is stored only after the names are set, so any later read gets a
                // finished matcher.
                _matcherActiveInputSystem = matcher;
            }

            return _matcherActiveInputSystem;
        }
    }

    /// <summary>
    /// Matches entities carrying an AnyInputSystemTypeListener component, built and cached the same
    /// way.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> AnyInputSystemTypeListener {
        get {
            if (_matcherAnyInputSystemTypeListener == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.AnyInputSystemTypeListener);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherAnyInputSystemTypeListener = matcher;
            }

            return _matcherAnyInputSystemTypeListener;
        }
    }

    /// <summary>
    /// Matches entities with a Cursor component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> Cursor {
        get {
            if (_matcherCursor == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.Cursor);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherCursor = matcher;
            }

            return _matcherCursor;
        }
    }

    /// <summary>
    /// Matches entities with an InputAction component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputAction {
        get {
            if (_matcherInputAction == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputAction);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputAction = matcher;
            }

            return _matcherInputAction;
        }
    }

    /// <summary>
    /// Matches entities with an InputActionData component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputActionData {
        get {
            if (_matcherInputActionData == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputActionData);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputActionData = matcher;
            }

            return _matcherInputActionData;
        }
    }

    /// <summary>
    /// Matches entities with an InputAxis component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputAxis {
        get {
            if (_matcherInputAxis == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputAxis);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputAxis = matcher;
            }

            return _matcherInputAxis;
        }
    }

    /// <summary>
    /// Matches entities with an InputMoveTarget component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputMoveTarget {
        get {
            if (_matcherInputMoveTarget == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputMoveTarget);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputMoveTarget = matcher;
            }

            return _matcherInputMoveTarget;
        }
    }

    /// <summary>
    /// Matches entities with an InputPlayerId component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputPlayerId {
        get {
            if (_matcherInputPlayerId == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputPlayerId);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputPlayerId = matcher;
            }

            return _matcherInputPlayerId;
        }
    }

    /// <summary>
    /// Matches entities with an InputSelectedGameEntity component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputSelectedGameEntity {
        get {
            if (_matcherInputSelectedGameEntity == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputSelectedGameEntity);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputSelectedGameEntity = matcher;
            }

            return _matcherInputSelectedGameEntity;
        }
    }

    /// <summary>
    /// Matches entities with an InputStateCommand component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputStateCommand {
        get {
            if (_matcherInputStateCommand == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputStateCommand);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputStateCommand = matcher;
            }

            return _matcherInputStateCommand;
        }
    }

    /// <summary>
    /// Matches entities with an InputState component. This is a separate cache slot from
    /// InputStateListener and InputStateCommand.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputState {
        get {
            if (_matcherInputState == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputState);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputState = matcher;
            }

            return _matcherInputState;
        }
    }

    /// <summary>
    /// Matches entities with an InputStateListener component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputStateListener {
        get {
            if (_matcherInputStateListener == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputStateListener);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputStateListener = matcher;
            }

            return _matcherInputStateListener;
        }
    }

    /// <summary>
    /// Matches entities with an InputSystem component. ActiveInputSystem has its own index and
    /// cache slot.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputSystem {
        get {
            if (_matcherInputSystem == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputSystem);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputSystem = matcher;
            }

            return _matcherInputSystem;
        }
    }

    /// <summary>
    /// Matches entities with an InputSystemType component.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputSystemType {
        get {
            if (_matcherInputSystemType == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputSystemType);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputSystemType = matcher;
            }

            return _matcherInputSystemType;
        }
    }

    /// <summary>
    /// The last cached matcher, built with TouchKitBridge's index in the same way as the others.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> TouchKitBridge {
        get {
            if (_matcherTouchKitBridge == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.TouchKitBridge);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherTouchKitBridge = matcher;
            }

            return _matcherTouchKitBridge;
        }
    }
}
