// Stand-in for Rewired's Player (Rewired input manager): one player's buttons, axes, input
// event delegates, controllers and controller maps, as src calls them. Nothing is pressed or
// moved unless a test sets it (SetAxis, SetButton: the device state that Rewired's update reads),
// so buttons answer false and axes zero; SetButton calls the event delegates for its action.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public sealed class Player
    {
        readonly List<InputEventDelegate> inputEventDelegates = new List<InputEventDelegate>();
        readonly Dictionary<int, float> axes = new Dictionary<int, float>();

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

        public bool GetButtonDown(int actionId) { return false; }
        public bool GetButtonUp(int actionId) { return false; }
        public bool GetNegativeButtonDown(int actionId) { return false; }
        public bool GetNegativeButtonUp(int actionId) { return false; }
        public bool GetAnyButtonDown() { return false; }
        public float GetAxis(int actionId) { return axes.TryGetValue(actionId, out float value) ? value : 0f; }
        public Vector2 GetAxis2D(int xAxisActionId, int yAxisActionId) { return new Vector2(GetAxis(xAxisActionId), GetAxis(yAxisActionId)); }

        /// <summary>Moves the action's axis to the value (the device state a test sets).</summary>
        public void SetAxis(int actionId, float value) { axes[actionId] = value; }

        /// <summary>Presses or releases the action's button: the ButtonJustPressed or ButtonJustReleased delegates for it (or for any action) are called, as Rewired's update does.</summary>
        public void SetButton(int actionId, bool pressed)
        {
            var eventType = pressed ? InputActionEventType.ButtonJustPressed : InputActionEventType.ButtonJustReleased;
            var data = new InputActionEventData(id, actionId, eventType);
            foreach (InputEventDelegate d in inputEventDelegates.ToArray())
            {
                if (d.eventType == eventType && (d.actionId == -1 || d.actionId == actionId)) d.callback(data);
            }
        }

        /// <summary>The devices currently contributing to the action: none.</summary>
        public IList<InputActionSourceData> GetCurrentInputSources(int actionId)
        {
            return new List<InputActionSourceData>();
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
                maps = new MapHelper();
            }

            public bool hasKeyboard { get; set; }
            public bool hasMouse { get; set; }
            public bool excludeFromControllerAutoAssignment { get; set; }
            public Keyboard Keyboard { get { return ReInput.controllers.Keyboard; } }
            public Mouse Mouse { get { return ReInput.controllers.Mouse; } }
            public IList<Joystick> Joysticks { get { return joysticks.AsReadOnly(); } }
            public int joystickCount { get { return joysticks.Count; } }

            /// <summary>No controller of the player has been used yet.</summary>
            public Controller GetLastActiveController()
            {
                return null;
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
                        if (controller is Joystick joystick && !joysticks.Contains(joystick)) joysticks.Add(joystick);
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
                    default: if (controller is Joystick joystick) joysticks.Remove(joystick); break;
                }
            }

            /// <summary>
            /// The player's controller maps. Maps come from the input configuration, which is absent,
            /// so a map exists only once LoadMap has made it, and holds only the bindings added to it.
            /// </summary>
            public sealed class MapHelper
            {
                readonly List<ControllerMap> loaded = new List<ControllerMap>();

                internal MapHelper() { }

                public void LoadMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
                {
                    LoadMap(controllerType, controllerId, categoryId, layoutId, true);
                }

                public void LoadMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId, bool startEnabled)
                {
                    loaded.RemoveAll(m => m.controllerType == controllerType && m.controllerId == controllerId && m.categoryId == categoryId);
                    ControllerMap map = controllerType == ControllerType.Keyboard || controllerType == ControllerType.Mouse
                        ? new ControllerMap(controllerType, controllerId, categoryId, layoutId)
                        : new JoystickMap(controllerId, categoryId, layoutId);
                    map.enabled = startEnabled;
                    loaded.Add(map);
                }

                /// <summary>Drops the loaded maps of that controller type; the configuration has no defaults to put back.</summary>
                public void LoadDefaultMaps(ControllerType controllerType)
                {
                    loaded.RemoveAll(m => m.controllerType == controllerType);
                }

                public IList<ControllerMap> GetMaps(ControllerType controllerType, int controllerId)
                {
                    return loaded.FindAll(m => m.controllerType == controllerType && m.controllerId == controllerId);
                }

                public IList<ControllerMap> GetMaps(Controller controller)
                {
                    return GetMaps(controller.type, controller.id);
                }

                /// <summary>The map of the named category and layout: the configuration names none, so there is none.</summary>
                public ControllerMap GetMap(ControllerType controllerType, int controllerId, string categoryName, string layoutName)
                {
                    return null;
                }

                public ControllerMap GetFirstMapInCategory(Controller controller, string categoryName)
                {
                    return null;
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

                // Category names come from the configuration, which names none.
                public void SetMapsEnabled(bool state, string categoryName)
                {
                }

                public void SetMapsEnabled(bool state, ControllerType controllerType, string categoryName)
                {
                }

                /// <summary>Adds to results the bindings of the action in the controller's maps and returns how many it added.</summary>
                public int GetElementMapsWithAction(Controller controller, int actionId, bool skipDisabledMaps, List<ActionElementMap> results)
                {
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
