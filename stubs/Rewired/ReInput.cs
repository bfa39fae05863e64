// Stand-in for Rewired's ReInput (Rewired input manager): the players, controllers, mapping,
// user data store and time helpers that src calls. Rewired starts with the input configuration
// made in the Rewired editor (Configure, as the InputManager wakes: actions, map categories,
// layouts, the players' default maps) and updates once a frame (Update: each player's buttons,
// then the input mappers listening). The last active controller is the one whose element was used
// last, bound to an action or not. The devices are a keyboard and a mouse, read from the
// engine's input, and the pads a test connects (ConnectJoystick, DisconnectJoystick): each is of
// the configuration's joystick type, has two vibration motors, and its buttons and axes are set on
// it (Joystick.SetButton, SetAxis); each player reads them through its maps.
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired.Data;
using Rewired.Interfaces;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        // The system player's id and the two game players, as src/RewiredConsts names them.
        internal const int SystemPlayerId = 9999999;

        static readonly Player systemPlayer = new Player(SystemPlayerId, "System");
        static readonly List<Player> gamePlayers = new List<Player> { new Player(0, "Player0"), new Player(1, "Player1") };
        static readonly Keyboard keyboard = new Keyboard();
        static readonly Mouse mouse = new Mouse();
        static readonly List<Joystick> joysticks = new List<Joystick>();
        static UserData configuration;
        static int lastUpdateFrame = -1;
        internal static Controller lastActiveController;
        internal static readonly List<InputMapper> listeningMappers = new List<InputMapper>();

        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();
        public static readonly MappingHelper mapping = new MappingHelper();
        public static readonly TimeHelper time = new TimeHelper();
        public static readonly IUserDataStore userDataStore = new UserDataStore();

        public static bool isReady { get { return true; } }

        static ReInput()
        {
            // The device state goes with the engine's input state (EngineLoop.Reset).
            Input.Cleared += () =>
            {
                lastActiveController = null;
                foreach (Player p in AllPlayersList()) p.ReleaseAll();
                foreach (Joystick j in joysticks) j.ReleaseAll();
            };
        }

        // Raised only when a test plugs a joystick in or out (ConnectJoystick, DisconnectJoystick).
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        /// <summary>Starts Rewired with the input configuration: every player as it starts, with the configuration's default maps, then what the user data store saved.</summary>
        internal static void Configure(UserData userData)
        {
            configuration = userData;
            lastUpdateFrame = -1;
            lastActiveController = null;
            listeningMappers.Clear();
            foreach (Player p in AllPlayersList()) p.Reset(userData != null && userData.playersWithKeyboardAndMouse.Contains(p.id));
            userDataStore.Load();
        }

        /// <summary>Rewired's update, once a frame: each player's buttons, then the input mappers listening.</summary>
        internal static void Update()
        {
            if (lastUpdateFrame == Time.frameCount) return;
            lastUpdateFrame = Time.frameCount;
            foreach (KeyCode key in Input.DownKeys) Activate(key >= KeyCode.Mouse0 ? mouse : (Controller)keyboard);
            foreach (Joystick j in joysticks)
            {
                if (j.TakeNewlyUsed()) Activate(j);
            }
            foreach (Player p in AllPlayersList()) p.Update();
            foreach (InputMapper m in listeningMappers.ToArray()) m.Update();
        }

        /// <summary>A used controller (while enabled) becomes the last active one: ReInput's, and that of each player holding it.</summary>
        static void Activate(Controller controller)
        {
            if (!controller.enabled) return;
            lastActiveController = controller;
            foreach (Player p in AllPlayersList())
            {
                if (p.controllers.Has(controller)) p.lastActiveController = controller;
            }
        }

        /// <summary>The configuration's default maps of the controller type (for a joystick, those of the joystick type given).</summary>
        internal static IEnumerable<ControllerMapData> DefaultMaps(ControllerType controllerType, Guid hardwareGuid = default)
        {
            return configuration == null ? Enumerable.Empty<ControllerMapData>() : configuration.defaultMaps.Where(m => m.controllerType == controllerType
                && (controllerType != ControllerType.Joystick || m.joystick?.Guid == hardwareGuid));
        }

        /// <summary>A map of the controller with the bindings of the configuration's default map of that category and layout (for a joystick, of its type).</summary>
        internal static ControllerMap NewMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
        {
            if (controllerType != ControllerType.Joystick)
                return new ControllerMap(controllerType, controllerId, categoryId, layoutId, DefaultBindings(controllerType, categoryId, layoutId));
            Joystick joystick = controllers.GetController<Joystick>(controllerId);
            return mapping.GetJoystickMapInstance(joystick != null ? joystick.hardwareTypeGuid : Guid.Empty, categoryId, layoutId, controllerId);
        }

        static IEnumerable<ElementAssignment> DefaultBindings(ControllerType controllerType, int categoryId, int layoutId, Guid hardwareGuid = default)
        {
            ControllerMapData data = DefaultMaps(controllerType, hardwareGuid).FirstOrDefault(m => m.categoryId == categoryId && m.layoutId == layoutId);
            return data != null ? data.bindings : Enumerable.Empty<ElementAssignment>();
        }

        internal static int CategoryId(string categoryName)
        {
            InputCategory category = configuration?.mapCategories.Find(c => c.name == categoryName);
            return category != null ? category.id : -1;
        }

        internal static int LayoutId(string layoutName)
        {
            InputLayout layout = configuration?.layouts.Find(l => l.name == layoutName);
            return layout != null ? layout.id : -1;
        }

        /// <summary>Plugs a pad of the configuration's joystick type in (the device state a test sets): it joins the joysticks, assigned to no one, and the connected event is raised.</summary>
        public static Joystick ConnectJoystick(string name)
        {
            int id = 0;
            foreach (Joystick j in joysticks) id = Math.Max(id, j.id + 1);
            var joystick = new Joystick(id, name, configuration?.joysticks.FirstOrDefault(), Guid.NewGuid(), 2);
            joysticks.Add(joystick);
            ControllerConnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(name, id, ControllerType.Joystick, joystick));
            return joystick;
        }

        /// <summary>Unplugs the joystick: the disconnected event is raised, then it leaves the joysticks and every player.</summary>
        public static void DisconnectJoystick(Joystick joystick)
        {
            ControllerDisconnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(joystick.name, joystick.id, ControllerType.Joystick, joystick));
            joysticks.Remove(joystick);
            foreach (Player p in AllPlayersList()) p.controllers.Remove(joystick);
        }

        static IEnumerable<Player> AllPlayersList()
        {
            yield return systemPlayer;
            foreach (Player p in gamePlayers) yield return p;
        }

        public sealed class PlayerHelper
        {
            internal PlayerHelper() { }

            public IList<Player> AllPlayers { get { return new List<Player>(AllPlayersList()); } }

            public IList<Player> Players { get { return gamePlayers.AsReadOnly(); } }

            public Player GetPlayer(int playerId)
            {
                foreach (Player p in AllPlayersList())
                {
                    if (p.id == playerId) return p;
                }
                return null;
            }

            public Player GetSystemPlayer()
            {
                return systemPlayer;
            }

            public IList<Player> GetPlayers(bool includeSystemPlayer = false)
            {
                return includeSystemPlayer ? AllPlayers : Players;
            }
        }

        public sealed class ControllerHelper
        {
            internal ControllerHelper() { }

            public IList<Joystick> Joysticks { get { return joysticks.AsReadOnly(); } }
            public int joystickCount { get { return joysticks.Count; } }
            public Keyboard Keyboard { get { return keyboard; } }
            public Mouse Mouse { get { return mouse; } }

            /// <summary>True while a button is held on any controller: a key or mouse button of the engine's input (while the keyboard or mouse is enabled), a pad's button, or a press a player holds.</summary>
            public bool GetAnyButton()
            {
                foreach (KeyCode key in Input.HeldKeys)
                {
                    if (key >= KeyCode.Mouse0 ? mouse.enabled : keyboard.enabled) return true;
                }
                return joysticks.Any(j => j.enabled && j.AnyButtonHeld) || AllPlayersList().Any(p => p.AnyPressed);
            }

            /// <summary>The type of the controller last used; the keyboard until one is.</summary>
            public ControllerType GetLastActiveControllerType()
            {
                return lastActiveController != null ? lastActiveController.type : ControllerType.Keyboard;
            }

            public T GetController<T>(int controllerId) where T : Controller
            {
                foreach (Controller c in AllControllers())
                {
                    if (c.id == controllerId && c is T match) return match;
                }
                return null;
            }

            public bool IsControllerAssigned(ControllerType controllerType, Controller controller)
            {
                foreach (Player p in AllPlayersList())
                {
                    if (p.controllers.Has(controller)) return true;
                }
                return false;
            }

            /// <summary>Gives the joystick to the first game player that holds none and is not excluded.</summary>
            public void AutoAssignJoystick(Joystick joystick)
            {
                if (joystick == null || IsControllerAssigned(ControllerType.Joystick, joystick)) return;
                foreach (Player p in gamePlayers)
                {
                    if (!p.controllers.excludeFromControllerAutoAssignment && p.controllers.joystickCount == 0)
                    {
                        p.controllers.AddController(joystick, false);
                        return;
                    }
                }
            }

            IEnumerable<Controller> AllControllers()
            {
                yield return keyboard;
                yield return mouse;
                foreach (Joystick j in joysticks) yield return j;
            }
        }

        public sealed class MappingHelper
        {
            internal MappingHelper() { }

            public IEnumerable<InputAction> Actions { get { return Configured(c => c.actions); } }

            public InputAction GetAction(int actionId)
            {
                return Configured(c => c.actions).FirstOrDefault(a => a.id == actionId);
            }

            public InputAction GetAction(string actionName)
            {
                return Configured(c => c.actions).FirstOrDefault(a => a.name == actionName);
            }

            /// <summary>The id of the named action, or -1 when the configuration has no such action.</summary>
            public int GetActionId(string actionName)
            {
                InputAction action = GetAction(actionName);
                return action != null ? action.id : -1;
            }

            public InputCategory GetMapCategory(int categoryId)
            {
                return Configured(c => c.mapCategories).FirstOrDefault(c => c.id == categoryId);
            }

            public InputLayout GetLayout(ControllerType controllerType, int layoutId)
            {
                return Configured(c => c.layouts).FirstOrDefault(l => l.id == layoutId);
            }

            public InputLayout GetJoystickLayout(int layoutId)
            {
                return GetLayout(ControllerType.Joystick, layoutId);
            }

            static IEnumerable<T> Configured<T>(Func<UserData, List<T>> list)
            {
                return configuration != null ? list(configuration) : Enumerable.Empty<T>();
            }

            /// <summary>A new map for the joystick type, category and layout, with the bindings of the configuration's default map (none for a type it does not know).</summary>
            public JoystickMap GetJoystickMapInstance(Guid hardwareGuid, int categoryId, int layoutId)
            {
                return GetJoystickMapInstance(hardwareGuid, categoryId, layoutId, 0);
            }

            internal JoystickMap GetJoystickMapInstance(Guid hardwareGuid, int categoryId, int layoutId, int controllerId)
            {
                var hardware = Configured(c => c.joysticks).FirstOrDefault(j => j.Guid == hardwareGuid);
                return new JoystickMap(controllerId, categoryId, layoutId, hardware, DefaultBindings(ControllerType.Joystick, categoryId, layoutId, hardwareGuid));
            }
        }

        public sealed class TimeHelper
        {
            internal TimeHelper() { }

            public float unscaledTime { get { return UnityEngine.Time.unscaledTime; } }
        }

        /// <summary>
        /// Keeps each player's keyboard and mouse maps in PlayerPrefs: Save writes their bindings,
        /// Load puts back what was saved last, or the configuration's default bindings where
        /// nothing is saved.
        /// </summary>
        sealed class UserDataStore : IUserDataStore
        {
            public void Save()
            {
                foreach (Player p in AllPlayersList())
                {
                    foreach (ControllerMap map in KeyboardAndMouseMaps(p))
                        PlayerPrefs.SetString(Key(p, map), string.Join(";", map.GetBindings().Select(b => b.actionId + "," + (int)b.axisContribution + "," + (int)b.keyboardKey + "," + b.elementIdentifierId)));
                }
            }

            public void Load()
            {
                foreach (Player p in AllPlayersList())
                {
                    foreach (ControllerMap map in KeyboardAndMouseMaps(p))
                    {
                        map.SetBindings(PlayerPrefs.HasKey(Key(p, map))
                            ? PlayerPrefs.GetString(Key(p, map)).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(Parse).ToList()
                            : DefaultBindings(map.controllerType, map.categoryId, map.layoutId));
                    }
                }
            }

            static IEnumerable<ControllerMap> KeyboardAndMouseMaps(Player p)
            {
                return p.controllers.maps.All.Where(m => m.controllerType != ControllerType.Joystick);
            }

            static string Key(Player p, ControllerMap map)
            {
                return "Rewired." + p.id + "." + map.controllerType + "." + map.categoryId + "." + map.layoutId;
            }

            static ElementAssignment Parse(string binding)
            {
                int[] v = binding.Split(',').Select(int.Parse).ToArray();
                return (KeyCode)v[2] != KeyCode.None
                    ? new ElementAssignment((KeyCode)v[2], ModifierKeyFlags.None, v[0], (Pole)v[1])
                    : new ElementAssignment(v[3], v[0], (Pole)v[1]);
            }
        }
    }
}
