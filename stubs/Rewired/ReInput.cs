// Stand-in for Rewired's ReInput (Rewired input manager): the players, controllers, mapping,
// user data store and time helpers that src calls. It answers from a device state in which a
// keyboard and a mouse exist, no joystick is connected (unless a test connects one) and nothing
// is pressed; the input configuration made in the Rewired editor (actions, categories, layouts,
// default maps) is absent.
using System;
using System.Collections.Generic;
using Rewired.Interfaces;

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
        static readonly List<InputAction> actions = new List<InputAction>();

        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();
        public static readonly MappingHelper mapping = new MappingHelper();
        public static readonly TimeHelper time = new TimeHelper();
        public static readonly IUserDataStore userDataStore = new UserDataStore();

        public static bool isReady { get { return true; } }

        // Raised only when a test plugs a joystick in or out (ConnectJoystick, DisconnectJoystick).
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        /// <summary>Plugs a joystick in (the device state a test sets): it joins the joysticks, assigned to no one, and the connected event is raised.</summary>
        public static Joystick ConnectJoystick(string name)
        {
            int id = 0;
            foreach (Joystick j in joysticks) id = Math.Max(id, j.id + 1);
            var joystick = new Joystick(id, name, Guid.Empty, Guid.NewGuid(), 0);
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

            /// <summary>Nothing is pressed on any device.</summary>
            public bool GetAnyButton()
            {
                return false;
            }

            /// <summary>No device has been used, so the keyboard counts as the last active one.</summary>
            public ControllerType GetLastActiveControllerType()
            {
                return ControllerType.Keyboard;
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

            public IEnumerable<InputAction> Actions { get { return actions.AsReadOnly(); } }

            public InputAction GetAction(int actionId)
            {
                return actions.Find(a => a.id == actionId);
            }

            public InputAction GetAction(string actionName)
            {
                return actions.Find(a => a.name == actionName);
            }

            /// <summary>The id of the named action, or -1 when the configuration has no such action.</summary>
            public int GetActionId(string actionName)
            {
                InputAction action = GetAction(actionName);
                return action != null ? action.id : -1;
            }

            public InputCategory GetMapCategory(int categoryId)
            {
                return null;
            }

            public InputLayout GetLayout(ControllerType controllerType, int layoutId)
            {
                return null;
            }

            public InputLayout GetJoystickLayout(int layoutId)
            {
                return null;
            }

            /// <summary>A new map for the joystick type, category and layout; with no hardware definitions it holds no bindings.</summary>
            public JoystickMap GetJoystickMapInstance(Guid hardwareGuid, int categoryId, int layoutId)
            {
                return new JoystickMap(0, categoryId, layoutId) { hardwareGuid = hardwareGuid };
            }
        }

        public sealed class TimeHelper
        {
            internal TimeHelper() { }

            public float unscaledTime { get { return UnityEngine.Time.unscaledTime; } }
        }

        /// <summary>Keeps nothing between runs: there is no saved configuration to load or store.</summary>
        sealed class UserDataStore : IUserDataStore
        {
            public void Load() { }
            public void Save() { }
        }
    }
}
