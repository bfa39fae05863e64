// Stand-in for Rewired's Player (Rewired input manager): one player's buttons, axes, input
// event delegates, controllers and controller maps, as src calls them. A button is pressed on a
// controller the player holds, through one of the player's enabled maps of that controller that
// binds the element to the action (read by Rewired's update, once a frame): a key or mouse button
// held on the engine's input, a pad's button held, or a pad's axis pushed past the dead zone (on
// the pole its direction gives; the axis's value also drives the action's axis). The test hook
// SetButton presses an action's button on the keyboard directly. Each press and release calls the
// event delegates of its action as it happens; the polling members answer from the state
// Rewired's update took this frame, so a button is down in the first frame of its press only. The
// player's last active controller is the one it holds that was used last (set by Rewired's update),
// or the keyboard after a SetButton press. SetAxis moves an action's axis directly
// (the device state a test sets).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public sealed class Player
    {
        readonly List<InputEventDelegate> inputEventDelegates = new List<InputEventDelegate>();
        readonly Dictionary<int, float> axes = new Dictionary<int, float>();
        internal const float DeadZone = 0.2f;

        readonly HashSet<int> hookPresses = new HashSet<int>();
        readonly List<Press> devicePresses = new List<Press>();
        List<Press> presses = new List<Press>();
        HashSet<(int, Pole)> current = new HashSet<(int, Pole)>();
        HashSet<(int, Pole)> previous = new HashSet<(int, Pole)>();
        internal Controller lastActiveController;

        public readonly ControllerHelper controllers;

        internal Player(int id, string name)
        {
            this.id = id;
            this.name = name;
            isPlaying = id == 0;
            controllers = new ControllerHelper(this);
        }

        public int id { get; }
        public string name { get; }
        public bool isPlaying { get; set; }

        public bool GetButtonDown(int actionId) { return Down(actionId, Pole.Positive); }
        public bool GetButtonUp(int actionId) { return Up(actionId, Pole.Positive); }
        public bool GetNegativeButtonDown(int actionId) { return Down(actionId, Pole.Negative); }
        public bool GetNegativeButtonUp(int actionId) { return Up(actionId, Pole.Negative); }
        public bool GetAnyButtonDown() { return current.Any(b => !previous.Contains(b)); }

        /// <summary>The axis as a test set it, plus what each element holding it gives: 1 for a button on its positive pole, less 1 on its negative one, a pad axis's value.</summary>
        public float GetAxis(int actionId)
        {
            float value = axes.TryGetValue(actionId, out float set) ? set : 0f;
            foreach (Press p in presses)
            {
                if (p.actionId == actionId) value += p.pole == Pole.Positive ? p.value : -p.value;
            }
            return Mathf.Clamp(value, -1f, 1f);
        }

        public Vector2 GetAxis2D(int xAxisActionId, int yAxisActionId) { return new Vector2(GetAxis(xAxisActionId), GetAxis(yAxisActionId)); }

        bool Down(int actionId, Pole pole) { return current.Contains((actionId, pole)) && !previous.Contains((actionId, pole)); }
        bool Up(int actionId, Pole pole) { return previous.Contains((actionId, pole)) && !current.Contains((actionId, pole)); }

        /// <summary>Moves the action's axis to the value (the device state a test sets).</summary>
        public void SetAxis(int actionId, float value) { axes[actionId] = value; }

        /// <summary>Presses or releases the action's button on the keyboard (the device state a test sets).</summary>
        public void SetButton(int actionId, bool pressed)
        {
            if (pressed && hookPresses.Add(actionId)) lastActiveController = ReInput.lastActiveController = ReInput.controllers.Keyboard;
            else if (!pressed) hookPresses.Remove(actionId);
            Refresh();
        }

        /// <summary>The controllers and elements holding the action's button now.</summary>
        public IList<InputActionSourceData> GetCurrentInputSources(int actionId)
        {
            return presses.Where(p => p.actionId == actionId).Select(p => new InputActionSourceData(p.controller, p.element)).ToList();
        }

        internal bool AnyPressed { get { return presses.Count > 0; } }

        /// <summary>Rewired's update for the player: the keys, mouse buttons and pad elements held through its enabled maps, then this frame's button state.</summary>
        internal void Update()
        {
            devicePresses.Clear();
            foreach (ControllerMap map in controllers.maps.All)
            {
                Controller controller = map.controllerType == ControllerType.Keyboard ? ReInput.controllers.Keyboard
                    : map.controllerType == ControllerType.Mouse ? (Controller)ReInput.controllers.Mouse
                    : ReInput.controllers.GetController<Joystick>(map.controllerId);
                if (!map.enabled || controller == null || !controller.enabled || !controllers.Has(controller)) continue;
                foreach (ActionElementMap aem in map.AllMaps)
                {
                    if (!aem.enabled) continue;
                    if (controller is Joystick pad)
                    {
                        // A button gives 1 on the binding's pole; an axis its value, on the pole its direction gives.
                        float value = pad.GetElementValue(aem.elementIdentifierId) * (aem.axisContribution == Pole.Positive ? 1f : -1f);
                        if (Mathf.Abs(value) > DeadZone) devicePresses.Add(new Press(aem.actionId, value > 0f ? Pole.Positive : Pole.Negative, pad, aem.elementIdentifierName, Mathf.Abs(value)));
                    }
                    else if (ControllerMap.IsHeld(aem)) devicePresses.Add(new Press(aem.actionId, aem.axisContribution, controller, aem.elementIdentifierName));
                }
            }
            Refresh();
            previous = current;
            current = new HashSet<(int, Pole)>(presses.Select(p => (p.actionId, p.pole)));
        }

        /// <summary>Takes the presses now held; the delegates hear each button pressed or released, and each negative side pressed.</summary>
        void Refresh()
        {
            var now = hookPresses.Select(h => new Press(h, Pole.Positive, ReInput.controllers.Keyboard, string.Empty)).Concat(devicePresses).ToList();
            var wasHeld = Held(presses, Pole.Positive);
            var isHeld = Held(now, Pole.Positive);
            var wasNegative = Held(presses, Pole.Negative);
            presses = now;
            foreach (int actionId in isHeld.Except(wasHeld)) Dispatch(actionId, InputActionEventType.ButtonJustPressed);
            foreach (int actionId in wasHeld.Except(isHeld)) Dispatch(actionId, InputActionEventType.ButtonJustReleased);
            foreach (int actionId in Held(now, Pole.Negative).Except(wasNegative)) Dispatch(actionId, InputActionEventType.NegativeButtonJustPressed);
        }

        static HashSet<int> Held(List<Press> held, Pole pole)
        {
            return new HashSet<int>(held.Where(p => p.pole == pole).Select(p => p.actionId));
        }

        void Dispatch(int actionId, InputActionEventType eventType)
        {
            var data = new InputActionEventData(id, actionId, eventType);
            foreach (InputEventDelegate d in inputEventDelegates.ToArray())
            {
                if (d.eventType == eventType && (d.actionId == -1 || d.actionId == actionId)) d.callback(data);
            }
        }

        /// <summary>As Rewired starts: no delegates, nothing pressed or used, no joystick, the keyboard and mouse as the configuration gives them, and its default maps.</summary>
        internal void Reset(bool hasKeyboardAndMouse)
        {
            inputEventDelegates.Clear();
            ReleaseAll();
            isPlaying = id == 0;
            controllers.Reset(hasKeyboardAndMouse);
        }

        /// <summary>Nothing pressed, moved or used (as the engine's input is cleared).</summary>
        internal void ReleaseAll()
        {
            axes.Clear();
            hookPresses.Clear();
            devicePresses.Clear();
            presses.Clear();
            current.Clear();
            previous.Clear();
            lastActiveController = null;
        }

        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType)
        {
            AddInputEventDelegate(callback, updateLoop, eventType, -1);
        }

        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId)
        {
            inputEventDelegates.Add(new InputEventDelegate(callback, updateLoop, eventType, actionId));
        }

        public void RemoveInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType)
        {
            RemoveInputEventDelegate(callback, updateLoop, eventType, -1);
        }

        public void RemoveInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId)
        {
            inputEventDelegates.RemoveAll(d => d.callback == callback && d.updateLoop == updateLoop && d.eventType == eventType && d.actionId == actionId);
        }

        /// <summary>One side of an action's button held on a controller's element.</summary>
        sealed class Press
        {
            public readonly int actionId;
            public readonly Pole pole;
            public readonly Controller controller;
            public readonly string element;
            public readonly float value;

            public Press(int actionId, Pole pole, Controller controller, string element, float value = 1f)
            {
                this.actionId = actionId;
                this.pole = pole;
                this.controller = controller;
                this.element = element;
                this.value = value;
            }
        }

        sealed class InputEventDelegate
        {
            public readonly Action<InputActionEventData> callback;
            public readonly UpdateLoopType updateLoop;
            public readonly InputActionEventType eventType;
            public readonly int actionId;

            public InputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId)
            {
                this.callback = callback;
                this.updateLoop = updateLoop;
                this.eventType = eventType;
                this.actionId = actionId;
            }
        }

        /// <summary>The controllers assigned to the player and the player's controller maps.</summary>
        public sealed class ControllerHelper
        {
            readonly Player player;
            readonly List<Joystick> joysticks = new List<Joystick>();

            public readonly MapHelper maps;

            internal ControllerHelper(Player player)
            {
                this.player = player;
                maps = new MapHelper(joysticks);
            }

            public bool hasKeyboard { get; set; }
            public bool hasMouse { get; set; }
            public bool excludeFromControllerAutoAssignment { get; set; }
            public Keyboard Keyboard { get { return ReInput.controllers.Keyboard; } }
            public Mouse Mouse { get { return ReInput.controllers.Mouse; } }
            public IList<Joystick> Joysticks { get { return joysticks.AsReadOnly(); } }
            public int joystickCount { get { return joysticks.Count; } }

            /// <summary>The controller the player holds that was used last; null until one is.</summary>
            public Controller GetLastActiveController()
            {
                return player.lastActiveController;
            }

            public void AddController(Controller controller, bool removeFromOtherPlayers)
            {
                if (controller == null) return;
                if (removeFromOtherPlayers)
                {
                    foreach (Player p in ReInput.players.AllPlayers)
                    {
                        if (p != player) p.controllers.Remove(controller);
                    }
                }
                switch (controller.type)
                {
                    case ControllerType.Keyboard: hasKeyboard = true; break;
                    case ControllerType.Mouse: hasMouse = true; break;
                    default:
                        // A joystick given to the player brings the default maps of its type.
                        if (controller is Joystick joystick && !joysticks.Contains(joystick))
                        {
                            joysticks.Add(joystick);
                            maps.LoadDefaultMaps(joystick);
                        }
                        break;
                }
            }

            public void AddController(ControllerType controllerType, int controllerId, bool removeFromOtherPlayers)
            {
                Controller controller = controllerType == ControllerType.Keyboard ? ReInput.controllers.Keyboard
                    : controllerType == ControllerType.Mouse ? (Controller)ReInput.controllers.Mouse
                    : ReInput.controllers.GetController<Joystick>(controllerId);
                AddController(controller, removeFromOtherPlayers);
            }

            internal bool Has(Controller controller)
            {
                if (controller == null) return false;
                switch (controller.type)
                {
                    case ControllerType.Keyboard: return hasKeyboard;
                    case ControllerType.Mouse: return hasMouse;
                    default: return controller is Joystick joystick && joysticks.Contains(joystick);
                }
            }

            internal void Remove(Controller controller)
            {
                switch (controller.type)
                {
                    case ControllerType.Keyboard: hasKeyboard = false; break;
                    case ControllerType.Mouse: hasMouse = false; break;
                    default:
                        if (controller is Joystick joystick && joysticks.Remove(joystick)) maps.Remove(joystick);
                        break;
                }
            }

            internal void Reset(bool hasKeyboardAndMouse)
            {
                joysticks.Clear();
                hasKeyboard = hasMouse = hasKeyboardAndMouse;
                maps.Reset();
            }

            /// <summary>
            /// The player's controller maps: the input configuration's default keyboard and mouse
            /// maps, loaded enabled as Rewired starts, a joystick's default maps, loaded enabled as
            /// it is given to the player, and those src loads (LoadMap, LoadDefaultMaps).
            /// Categories and layouts are named as the configuration names them.
            /// </summary>
            public sealed class MapHelper
            {
                readonly List<ControllerMap> loaded = new List<ControllerMap>();
                readonly List<Joystick> joysticks;

                internal MapHelper(List<Joystick> joysticks)
                {
                    this.joysticks = joysticks;
                }

                internal IList<ControllerMap> All { get { return loaded; } }

                public void LoadMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
                {
                    LoadMap(controllerType, controllerId, categoryId, layoutId, true);
                }

                /// <summary>Loads the configuration's map of that category and layout (empty if it has none) in place of the player's map of that category.</summary>
                public void LoadMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId, bool startEnabled)
                {
                    loaded.RemoveAll(m => m.controllerType == controllerType && m.controllerId == controllerId && m.categoryId == categoryId);
                    ControllerMap map = ReInput.NewMap(controllerType, controllerId, categoryId, layoutId);
                    map.enabled = startEnabled;
                    loaded.Add(map);
                }

                /// <summary>Loads the configuration's default maps of the controller type again in place of the player's (for each joystick the player holds, those of its type); each keeps the enabled state of the map it replaces.</summary>
                public void LoadDefaultMaps(ControllerType controllerType)
                {
                    if (controllerType != ControllerType.Joystick) LoadDefaultMaps(controllerType, 0, ReInput.DefaultMaps(controllerType));
                    else foreach (Joystick j in joysticks) LoadDefaultMaps(j);
                }

                internal void LoadDefaultMaps(Joystick joystick)
                {
                    LoadDefaultMaps(ControllerType.Joystick, joystick.id, ReInput.DefaultMaps(ControllerType.Joystick, joystick.hardwareTypeGuid));
                }

                void LoadDefaultMaps(ControllerType controllerType, int controllerId, IEnumerable<Data.ControllerMapData> defaults)
                {
                    List<ControllerMap> old = loaded.FindAll(m => m.controllerType == controllerType && m.controllerId == controllerId);
                    loaded.RemoveAll(old.Contains);
                    foreach (Data.ControllerMapData data in defaults)
                    {
                        ControllerMap map = ReInput.NewMap(controllerType, controllerId, data.categoryId, data.layoutId);
                        ControllerMap replaced = old.Find(m => m.categoryId == data.categoryId);
                        if (replaced != null) map.enabled = replaced.enabled;
                        loaded.Add(map);
                    }
                }

                /// <summary>The joystick's maps leave with it.</summary>
                internal void Remove(Joystick joystick)
                {
                    loaded.RemoveAll(m => m.controllerType == ControllerType.Joystick && m.controllerId == joystick.id);
                }

                internal void Reset()
                {
                    loaded.Clear();
                    foreach (ControllerType type in new[] { ControllerType.Keyboard, ControllerType.Mouse }) LoadDefaultMaps(type);
                }

                public IList<ControllerMap> GetMaps(ControllerType controllerType, int controllerId)
                {
                    return loaded.FindAll(m => m.controllerType == controllerType && m.controllerId == controllerId);
                }

                public IList<ControllerMap> GetMaps(Controller controller)
                {
                    return GetMaps(controller.type, controller.id);
                }

                public ControllerMap GetMap(ControllerType controllerType, int controllerId, string categoryName, string layoutName)
                {
                    int categoryId = ReInput.CategoryId(categoryName), layoutId = ReInput.LayoutId(layoutName);
                    return loaded.Find(m => m.controllerType == controllerType && m.controllerId == controllerId && m.categoryId == categoryId && m.layoutId == layoutId);
                }

                public ControllerMap GetFirstMapInCategory(Controller controller, string categoryName)
                {
                    int categoryId = ReInput.CategoryId(categoryName);
                    return loaded.Find(m => m.controllerType == controller.type && m.controllerId == controller.id && m.categoryId == categoryId);
                }

                public void SetAllMapsEnabled(bool state)
                {
                    foreach (ControllerMap m in loaded) m.enabled = state;
                }

                public void SetMapsEnabled(bool state, int categoryId)
                {
                    foreach (ControllerMap m in loaded)
                    {
                        if (m.categoryId == categoryId) m.enabled = state;
                    }
                }

                public void SetMapsEnabled(bool state, string categoryName)
                {
                    SetMapsEnabled(state, ReInput.CategoryId(categoryName));
                }

                public void SetMapsEnabled(bool state, ControllerType controllerType, string categoryName)
                {
                    int categoryId = ReInput.CategoryId(categoryName);
                    foreach (ControllerMap m in loaded)
                    {
                        if (m.controllerType == controllerType && m.categoryId == categoryId) m.enabled = state;
                    }
                }

                /// <summary>Fills results with the bindings of the action in the controller's maps and returns how many there are.</summary>
                public int GetElementMapsWithAction(Controller controller, int actionId, bool skipDisabledMaps, List<ActionElementMap> results)
                {
                    results.Clear();
                    if (controller == null) return 0;
                    int count = 0;
                    foreach (ControllerMap m in GetMaps(controller))
                    {
                        if (skipDisabledMaps && !m.enabled) continue;
                        foreach (ActionElementMap aem in m.AllMaps)
                        {
                            if (aem.actionId != actionId) continue;
                            results.Add(aem);
                            count++;
                        }
                    }
                    return count;
                }
            }
        }
    }
}
