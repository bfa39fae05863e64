/// <summary>
/// Builds Entitas matchers for world-grid entities, used to select groups of them by component.
/// AllOf and AnyOf forward index or matcher arrays straight to Entitas's Matcher. Each component
/// property makes a single-index AllOf matcher on its first read, names its components from
/// WorldGridComponentsLookup.componentNames and caches it in a static field. Every later read
/// returns that same instance, shared process-wide. The properties can be combined through AllOf
/// and AnyOf.
/// </summary>
public sealed class WorldGridMatcher {

    /// <summary>
    /// Each field stays null until its property is first read and is never reset afterward.
    /// </summary>
    static Entitas.IMatcher<WorldGridEntity> _matcherActive;
    static Entitas.IMatcher<WorldGridEntity> _matcherCQ1GameEntityWrapperPool;
    static Entitas.IMatcher<WorldGridEntity> _matcherCQ1GridCommand;
    static Entitas.IMatcher<WorldGridEntity> _matcherCQ1Grid;
    static Entitas.IMatcher<WorldGridEntity> _matcherGridLayer;
    static Entitas.IMatcher<WorldGridEntity> _matcherPopGridStateCommand;
    static Entitas.IMatcher<WorldGridEntity> _matcherPushGridStateCommand;
    static Entitas.IMatcher<WorldGridEntity> _matcherToBeActivated;
    static Entitas.IMatcher<WorldGridEntity> _matcherToBeDeactivated;
    static Entitas.IMatcher<WorldGridEntity> _matcherWorldGridActiveListener;
    static Entitas.IMatcher<WorldGridEntity> _matcherWorldGridActivePosition;

    /// <summary>
    /// Matches entities holding every listed index; given the indices of Active and GridLayer, an
    /// entity with only Active does not match.
    /// </summary>
    public static Entitas.IAllOfMatcher<WorldGridEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<WorldGridEntity>.AllOf(indices);
    }

    /// <summary>
    /// Applies the same test over matchers; for example, AllOf(Active, CQ1Grid) selects only
    /// entities having both.
    /// </summary>
    public static Entitas.IAllOfMatcher<WorldGridEntity> AllOf(params Entitas.IMatcher<WorldGridEntity>[] matchers) {
        return Entitas.Matcher<WorldGridEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities holding at least one listed index; an entity with only GridLayer matches
    /// AnyOf over Active and GridLayer.
    /// </summary>
    public static Entitas.IAnyOfMatcher<WorldGridEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<WorldGridEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<WorldGridEntity> AnyOf(params Entitas.IMatcher<WorldGridEntity>[] matchers) {
        return Entitas.Matcher<WorldGridEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// The null check builds the matcher once; later reads skip straight to the return.
    /// </summary>
    public static Entitas.IMatcher<WorldGridEntity> Active {
        get {
            if (_matcherActive == null) {
                // The cast to the concrete Matcher is what lets the next line set componentNames.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.Active);
                // With the names set, the matcher can show component names instead of bare index
                // numbers when printed.
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherActive = matcher;
            }

            return _matcherActive;
        }
    }

    public static Entitas.IMatcher<WorldGridEntity> CQ1GameEntityWrapperPool {
        get {
            if (_matcherCQ1GameEntityWrapperPool == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.CQ1GameEntityWrapperPool);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherCQ1GameEntityWrapperPool = matcher;
            }

            return _matcherCQ1GameEntityWrapperPool;
        }
    }

    /// <summary>
    /// Each property below follows the same build-once pattern, differing only in the lookup index
    /// it matches and the field it caches in.
    /// </summary>
    public static Entitas.IMatcher<WorldGridEntity> CQ1GridCommand {
        get {
            if (_matcherCQ1GridCommand == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.CQ1GridCommand);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherCQ1GridCommand = matcher;
            }

            return _matcherCQ1GridCommand;
        }
    }

    /// <summary>
    /// Matches entities holding a grid component, whatever grid it holds.
    /// </summary>
    public static Entitas.IMatcher<WorldGridEntity> CQ1Grid {
        get {
            if (_matcherCQ1Grid == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.CQ1Grid);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherCQ1Grid = matcher;
            }

            return _matcherCQ1Grid;
        }
    }

    /// <summary>
    /// Matches any layer value; selecting one layer needs a check of gridLayer.value on the matched
    /// entities.
    /// </summary>
    public static Entitas.IMatcher<WorldGridEntity> GridLayer {
        get {
            if (_matcherGridLayer == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.GridLayer);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherGridLayer = matcher;
            }

            return _matcherGridLayer;
        }
    }

    /// <summary>
    /// An entity carrying both the pop and push flags matches this matcher and PushGridStateCommand
    /// alike.
    /// </summary>
    public static Entitas.IMatcher<WorldGridEntity> PopGridStateCommand {
        get {
            if (_matcherPopGridStateCommand == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.PopGridStateCommand);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherPopGridStateCommand = matcher;
            }

            return _matcherPopGridStateCommand;
        }
    }

    public static Entitas.IMatcher<WorldGridEntity> PushGridStateCommand {
        get {
            if (_matcherPushGridStateCommand == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.PushGridStateCommand);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherPushGridStateCommand = matcher;
            }

            return _matcherPushGridStateCommand;
        }
    }

    /// <summary>
    /// Pairs with ToBeDeactivated, and an entity carrying both flags matches both matchers.
    /// </summary>
    public static Entitas.IMatcher<WorldGridEntity> ToBeActivated {
        get {
            if (_matcherToBeActivated == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.ToBeActivated);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherToBeActivated = matcher;
            }

            return _matcherToBeActivated;
        }
    }

    public static Entitas.IMatcher<WorldGridEntity> ToBeDeactivated {
        get {
            if (_matcherToBeDeactivated == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.ToBeDeactivated);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherToBeDeactivated = matcher;
            }

            return _matcherToBeDeactivated;
        }
    }

    /// <summary>
    /// Still matches after the last listener is removed with removeComponentWhenEmpty false, since
    /// the empty list keeps the component in place.
    /// </summary>
    public static Entitas.IMatcher<WorldGridEntity> WorldGridActiveListener {
        get {
            if (_matcherWorldGridActiveListener == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.WorldGridActiveListener);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherWorldGridActiveListener = matcher;
            }

            return _matcherWorldGridActiveListener;
        }
    }

    /// <summary>
    /// Matches on presence alone, and the stored Vector3 plays no part.
    /// </summary>
    public static Entitas.IMatcher<WorldGridEntity> WorldGridActivePosition {
        get {
            if (_matcherWorldGridActivePosition == null) {
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(WorldGridComponentsLookup.WorldGridActivePosition);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherWorldGridActivePosition = matcher;
            }

            return _matcherWorldGridActivePosition;
        }
    }
}
