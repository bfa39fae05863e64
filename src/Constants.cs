/*
 * Holds the game's shared lookup values. Nested static classes each resolve one kind of Unity or
 * PlayMaker name into the int or event it is used by, such as physics layer indices, layer
 * bitmasks, sorting layer IDs, Animator parameter hashes and FSM events. Each class fills its
 * fields the first time it is accessed, so lookups by name happen once instead of on every use.
 * The other classes hold plain constant strings, file names, distances, durations and UI offsets.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public static class Constants
{
    /// <summary>
    /// Stores physics layer indices, not masks. These suit GameObject.layer or comparisons with a
    /// collider's layer, but not raycast mask arguments.
    /// </summary>
    public static class Layer
    {
        public static int Mover;
        public static int PlayerMover;
        public static int Trigger; 
        public static int LandBoundary;
        public static int Obstacle;
        public static int CameraBounds;
        public static int MonsterHitbox;
        public static int PlayerHitbox;
        public static int Interactable;
        public static int Collector;
        public static int Collectible;
        public static int Projectile;
        public static int OverworldBoundary;
        public static int NPCMover;

        /// <summary>
        /// Runs once, on first access to Layer. NameToLayer returns -1 for any name that is not
        /// defined in the project's layer settings.
        /// </summary>
        static Layer()
        {
            Mover = UnityEngine.LayerMask.NameToLayer("Mover");
            PlayerMover = UnityEngine.LayerMask.NameToLayer("PlayerMover");
            Trigger = UnityEngine.LayerMask.NameToLayer("Trigger");
            LandBoundary = UnityEngine.LayerMask.NameToLayer("LandBoundary");
            Obstacle = UnityEngine.LayerMask.NameToLayer("Obstacle");
            CameraBounds = UnityEngine.LayerMask.NameToLayer("CameraBounds");
            MonsterHitbox = UnityEngine.LayerMask.NameToLayer("MonsterHitbox");
            PlayerHitbox = UnityEngine.LayerMask.NameToLayer("PlayerHitbox");
            Interactable = UnityEngine.LayerMask.NameToLayer("Interactable");
            Collector = UnityEngine.LayerMask.NameToLayer("Collector");
            Collectible = UnityEngine.LayerMask.NameToLayer("Collectible");
            Projectile = UnityEngine.LayerMask.NameToLayer("Projectile");
            OverworldBoundary = UnityEngine.LayerMask.NameToLayer("OverworldBoundary");
            NPCMover = UnityEngine.LayerMask.NameToLayer("NPCMover");
        }
    }

    /// <summary>
    /// Stores bitmasks in which each named layer sets one bit. A layer at index 8 gives 1 &lt;&lt;
    /// 8 = 256. These values are the form that physics queries take as a layer filter.
    /// </summary>
    public static class LayerMask
    {
        public static int LandBoundary;
        public static int Obstacle;
        public static int MonsterHitbox;
        public static int PlayerHitbox;
        public static int CameraBounds;
        public static int Grassland;
        public static int Desert;
        public static int MonsterMovementObstacles;
        public static int Trigger;
        public static int Land;
        public static int Clickable;
        public static int PlayerMovementBoundary;
        public static int PlayerMovementBoundaryWithWaterwalk;
        
        static LayerMask()
        {
            LandBoundary = UnityEngine.LayerMask.GetMask(new[] { "LandBoundary" });
            Obstacle = UnityEngine.LayerMask.GetMask(new[] { "Obstacle" });
            MonsterHitbox = UnityEngine.LayerMask.GetMask(new[] { "MonsterHitbox" });
            PlayerHitbox = UnityEngine.LayerMask.GetMask(new[] { "PlayerHitbox" });
            CameraBounds = UnityEngine.LayerMask.GetMask(new[] { "CameraBounds" });
            Grassland = UnityEngine.LayerMask.GetMask(new[] { "Grassland" });
            Desert = UnityEngine.LayerMask.GetMask(new[] { "Desert" });
            // Passing several names ORs their bits together. Obstacle, Mover and LandBoundary at
            // indices 8, 9 and 10 would give 256 + 512 + 1024 = 1792.
            MonsterMovementObstacles = UnityEngine.LayerMask.GetMask(new[] { "Obstacle", "Mover", "LandBoundary" });
            Trigger = UnityEngine.LayerMask.GetMask(new[] { "Trigger" });
            Land = UnityEngine.LayerMask.GetMask(new[] { "Land" });
            Clickable = UnityEngine.LayerMask.GetMask(new[] { "Clickable" });
            PlayerMovementBoundary = UnityEngine.LayerMask.GetMask(new[] { "OverworldBoundary", "LandBoundary","Obstacle"});
            // This is PlayerMovementBoundary without the OverworldBoundary bit, so
            // OverworldBoundary colliders do not count when this mask is used.
            PlayerMovementBoundaryWithWaterwalk = UnityEngine.LayerMask.GetMask(new[] { "LandBoundary","Obstacle"});
        }
    }

    /// <summary>
    /// Holds sorting layer IDs, which are set on renderers through their sortingLayerID. These are
    /// IDs, not sorting order values.
    /// </summary>
    public static class SortingLayer
    {
        public static int Default;
        public static int Terrain;
        public static int Water;
        public static int Road;
        public static int World;
        public static int VFX;
        public static int CombatText;
        public static int Clouds;

        static SortingLayer()
        {
            Default = UnityEngine.SortingLayer.NameToID("Default");
            Terrain = UnityEngine.SortingLayer.NameToID("Terrain");
            Water = UnityEngine.SortingLayer.NameToID("Water");
            Road = UnityEngine.SortingLayer.NameToID("Road");
            World = UnityEngine.SortingLayer.NameToID("World");
            VFX = UnityEngine.SortingLayer.NameToID("VFX");
            CombatText = UnityEngine.SortingLayer.NameToID("CombatText");
            Clouds = UnityEngine.SortingLayer.NameToID("Clouds");
        }
    }

    /// <summary>
    /// Precomputes Animator name hashes so that SetTrigger, SetBool, SetFloat and state checks can
    /// take an int instead of hashing a string on each call.
    /// </summary>
    public static class AnimatorHash
    {
        //Unit
        public static int IdleState;
        public static int DieState;
        public static int DieTrigger;
        
        public static int WakeTrigger;
        public static int WakeState;
        
        public static int HitTrigger;
        public static int HitState;
        public static int AttackTrigger;
        public static int IsRunningParam;
        public static int IsFacingBackParam;
        public static int IsAttackingParam;
        public static int IsRollingParam;
        public static int AttackSpeedMultiplierParam;
        public static int MoveSpeedMultiplierParam;
        public static int SwapTrigger;
        public static int SwapState;
        public static int TeleportState;
        public static int IsOnWaterParam;

        static AnimatorHash()
        {
            IdleState = Animator.StringToHash("Idle");
            DieState = Animator.StringToHash("Die");
            
            // StringToHash depends only on the string, so DieTrigger and DieState hold the same
            // number. The same applies to the Wake, Hit and Swap pairs.
            DieTrigger = Animator.StringToHash("Die");
            
            WakeTrigger = Animator.StringToHash("Wake");
            WakeState = Animator.StringToHash("Wake");
            
            HitTrigger = Animator.StringToHash("Hit");
            HitState = Animator.StringToHash("Hit");
            
            AttackTrigger = Animator.StringToHash("Attack");
            IsRunningParam = Animator.StringToHash("IsRunning");
            // The field name differs from the Animator parameter it hashes. Code that reads or
            // sets this value goes by the "Direction" parameter.
            IsFacingBackParam = Animator.StringToHash("Direction");
            IsAttackingParam = Animator.StringToHash("IsAttacking");
            IsRollingParam = Animator.StringToHash("IsRolling");
            AttackSpeedMultiplierParam = Animator.StringToHash("AttackSpeedMultiplier");
            MoveSpeedMultiplierParam = Animator.StringToHash("MoveSpeedMultiplier");
            SwapTrigger = Animator.StringToHash("Swap"); 
            SwapState = Animator.StringToHash("Swap");
            
            TeleportState = Animator.StringToHash("Swap");
            
            IsOnWaterParam = Animator.StringToHash("IsOnWater");
            
        }
        
    }

    /// <summary>
    /// GetFsmEvent looks up a PlayMaker event by name and creates it if none exists. These two
    /// values are resolved when the class is first accessed.
    /// </summary>
    public static class FsmEvent
    {
        public static HutongGames.PlayMaker.FsmEvent SceneInitialized =
            HutongGames.PlayMaker.FsmEvent.GetFsmEvent("CQ2 SCENE INITIALIZED");

        public static HutongGames.PlayMaker.FsmEvent SceneReady = HutongGames.PlayMaker.FsmEvent.GetFsmEvent("CQ2 SCENE READY");
    }

    public static class Strings
    {
        public static readonly string GameEntity = "GameEntity";
        public static readonly string TargetTransform = "TargetTransform";
        
        public static readonly string AttackRange = "AttackRange";
        public static readonly string SensorRadius = "SensorRadius";

        /// <summary>
        /// This is a three-section custom numeric format, laid out as positive;negative;zero. With
        /// ToString, 5 gives "+5", -3 gives "-3" and 0 gives "0", so positive values always show
        /// their sign.
        /// </summary>
        public static readonly string SignedValueStringFormat = "+#;-#;0";
    }

    /// <summary>
    /// BasePath is a folder name, and the other entries are file names for the settings and three
    /// separate save slots.
    /// </summary>
    public static class Paths
    {
        public static readonly string BasePath = "Cat Quest II";
        public static readonly string SavedSettings = "settings"; 
        public static readonly string SavedGame1 = "save_file1.dat"; 
        public static readonly string SavedGame2 = "save_file2.dat";
        public static readonly string SavedGame3 = "save_file3.dat";
    }

    public static class Languages
    {
        public static readonly string English = "English";
    }

    public static class Distances
    {
        /// <summary>
        /// This is a distance tolerance for float comparisons, where positions within 0.01 units
        /// count as equal.
        /// </summary>
        public const float CloseEnough = 0.01f;
    }

    public static class Durations
    {
        public const float QuestGiverFade = 0.3f;
        public const float UnitFadeIn = 0.3f;
        public const float UnitFadeOut = 0.3f;
        
        /// <summary>
        /// These are the lower and upper bounds, in seconds, of the monster roll cooldown.
        /// </summary>
        public const float MinMonsterRollCooldown = 4f;
        public const float MaxMonsterRollCooldown = 8f;
    }

    public static class UI
    {
        /// <summary>
        /// A vertical offset for on-screen trackers.
        /// </summary>
        public const float TrackerYOffset = 100f;
    }
}
