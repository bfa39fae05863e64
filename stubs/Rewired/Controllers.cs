// Stand-in for Rewired's controllers and input data types (Rewired input manager): the keyboard,
// the mouse and joysticks as src reads them (a pad's buttons and axes hold what a test sets on
// them; its two motors keep the vibration set on them until its duration has passed), the
// connection event arguments, the action, category and layout
// records of the input configuration, the event and source data, and the enums src names.
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired.Data.Mapping;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick }

    public enum AxisRange { Full, Positive, Negative }

    public enum Pole { Positive, Negative }

    public enum ControllerElementType { Button, Axis }

    [Flags]
    public enum ModifierKeyFlags { None = 0 }

    public enum UpdateLoopType { Update }

    public enum InputActionEventType { ButtonJustPressed, ButtonJustReleased, ButtonJustSinglePressed, NegativeButtonJustPressed }

    public abstract class Controller
    {
        public readonly int id;

        protected Controller(int id, ControllerType type, string name)
        {
            this.id = id;
            this.type = type;
            this.name = name;
            enabled = true;
        }

        public ControllerType type { get; }
        public string name { get; }
        public bool enabled { get; set; }
        public string hardwareName { get { return name; } }
        public string hardwareIdentifier { get { return string.Empty; } }
        public Guid hardwareTypeGuid { get; protected set; }
    }

    public abstract class ControllerWithAxes : Controller
    {
        protected ControllerWithAxes(int id, ControllerType type, string name) : base(id, type, name) { }

        /// <summary>No axis has moved, so this is earlier than any time.</summary>
        public float GetLastTimeAnyAxisChanged()
        {
            return float.NegativeInfinity;
        }
    }

    public sealed class Keyboard : Controller
    {
        internal Keyboard() : base(0, ControllerType.Keyboard, "Keyboard") { }
    }

    public sealed class Mouse : ControllerWithAxes
    {
        internal Mouse() : base(0, ControllerType.Mouse, "Mouse") { }
    }

    public sealed class Joystick : ControllerWithAxes
    {
        readonly float[] motorLevels;
        readonly float[] motorStopTimes;
        readonly Dictionary<int, float> elementValues = new Dictionary<int, float>();
        HashSet<int> usedElements = new HashSet<int>();

        internal Joystick(int id, string name, HardwareJoystickMap hardware, Guid deviceInstanceGuid, int vibrationMotorCount) : base(id, ControllerType.Joystick, name)
        {
            this.hardware = hardware;
            hardwareTypeGuid = hardware != null ? hardware.Guid : Guid.Empty;
            this.deviceInstanceGuid = deviceInstanceGuid;
            motorLevels = new float[vibrationMotorCount];
            motorStopTimes = new float[vibrationMotorCount];
        }

        public Guid deviceInstanceGuid { get; }
        internal HardwareJoystickMap hardware { get; }

        /// <summary>Presses or releases the button with the element id (the device state a test sets).</summary>
        public void SetButton(int elementIdentifierId, bool pressed)
        {
            SetAxis(elementIdentifierId, pressed ? 1f : 0f);
        }

        /// <summary>Moves the axis with the element id to the value, from -1 to 1 (the device state a test sets).</summary>
        public void SetAxis(int elementIdentifierId, float value)
        {
            elementValues[elementIdentifierId] = UnityEngine.Mathf.Clamp(value, -1f, 1f);
        }

        /// <summary>The element's value: 1 for a held button, the axis's position, else 0.</summary>
        internal float GetElementValue(int elementIdentifierId)
        {
            return elementValues.TryGetValue(elementIdentifierId, out float value) ? value : 0f;
        }

        internal bool AnyButtonHeld
        {
            get { return hardware != null && hardware.elements.Any(e => e.type == ControllerElementType.Button && GetElementValue(e.id) != 0f); }
        }

        /// <summary>True when a button was pressed or an axis pushed past the dead zone since Rewired's last update.</summary>
        internal bool TakeNewlyUsed()
        {
            var used = new HashSet<int>(elementValues.Where(e => Math.Abs(e.Value) > Player.DeadZone).Select(e => e.Key));
            bool newlyUsed = used.Any(e => !usedElements.Contains(e));
            usedElements = used;
            return newlyUsed;
        }

        /// <summary>Nothing held or moved (as the engine's input is cleared).</summary>
        internal void ReleaseAll()
        {
            elementValues.Clear();
            usedElements.Clear();
        }

        public int vibrationMotorCount { get { return motorLevels.Length; } }
        public bool supportsVibration { get { return vibrationMotorCount > 0; } }

        public void SetVibration(float leftMotorLevel, float rightMotorLevel, float leftMotorDuration, float rightMotorDuration)
        {
            SetVibration(0, leftMotorLevel, leftMotorDuration);
            SetVibration(1, rightMotorLevel, rightMotorDuration);
        }

        /// <summary>Runs the motor at the level (0 to 1) for the duration in seconds of unscaled time; 0 runs it until it is set again.</summary>
        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            if (motorIndex < 0 || motorIndex >= vibrationMotorCount) return;
            motorLevels[motorIndex] = UnityEngine.Mathf.Clamp01(motorLevel);
            motorStopTimes[motorIndex] = duration > 0f ? ReInput.time.unscaledTime + duration : float.PositiveInfinity;
        }

        /// <summary>The motor's level now: what SetVibration gave it, or 0 once its duration has passed.</summary>
        public float GetVibration(int motorIndex)
        {
            if (motorIndex < 0 || motorIndex >= vibrationMotorCount) return 0f;
            return ReInput.time.unscaledTime < motorStopTimes[motorIndex] ? motorLevels[motorIndex] : 0f;
        }
    }

    public sealed class ControllerStatusChangedEventArgs : EventArgs
    {
        public ControllerStatusChangedEventArgs(string name, int controllerId, ControllerType controllerType, Controller controller)
        {
            this.name = name;
            this.controllerId = controllerId;
            this.controllerType = controllerType;
            this.controller = controller;
        }

        public string name { get; }
        public int controllerId { get; }
        public ControllerType controllerType { get; }
        public Controller controller { get; }
    }

    /// <summary>
    /// An action of the input configuration. An axis bound to buttons has a name for each side
    /// (positive and negative descriptive names, such as "Move Right" and "Move Left").
    /// </summary>
    public sealed class InputAction
    {
        public InputAction(int id, string name, int categoryId, string positiveDescriptiveName = "", string negativeDescriptiveName = "")
        {
            this.id = id;
            this.name = name;
            descriptiveName = name;
            this.categoryId = categoryId;
            this.positiveDescriptiveName = positiveDescriptiveName;
            this.negativeDescriptiveName = negativeDescriptiveName;
        }

        public int id { get; }
        public string name { get; }
        public string descriptiveName { get; }
        public int categoryId { get; }
        public string positiveDescriptiveName { get; }
        public string negativeDescriptiveName { get; }
    }

    /// <summary>A map category of the input configuration (such as "World" or "UI"), and the other categories whose bindings the input mapper checks for conflicts with its own.</summary>
    public sealed class InputCategory
    {
        public InputCategory(int id, string name, params int[] checkConflictsWith)
        {
            this.id = id;
            this.name = name;
            this.checkConflictsWith = checkConflictsWith;
        }

        public int id { get; }
        public string name { get; }
        internal int[] checkConflictsWith { get; }
    }

    /// <summary>A map layout of the input configuration (such as "Default").</summary>
    public sealed class InputLayout
    {
        public InputLayout(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int id { get; }
        public string name { get; }
    }

    public struct InputActionEventData
    {
        public readonly int playerId;
        public readonly int actionId;

        public InputActionEventData(int playerId, int actionId, InputActionEventType eventType)
        {
            this.playerId = playerId;
            this.actionId = actionId;
            this.eventType = eventType;
        }

        public InputActionEventType eventType { get; }
    }

    public struct InputActionSourceData
    {
        public InputActionSourceData(Controller controller, string elementIdentifierName)
        {
            this.controller = controller;
            this.elementIdentifierName = elementIdentifierName;
        }

        public Controller controller { get; }
        public ControllerType controllerType { get { return controller.type; } }
        public string elementIdentifierName { get; }
    }

    /// <summary>Marks a field as holding an action id of the constants class given (inspector only).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ActionIdPropertyAttribute : Attribute
    {
        public ActionIdPropertyAttribute(Type type) { }
    }
}
