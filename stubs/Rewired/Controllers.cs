// Stand-in for Rewired's controllers and input data types (Rewired input manager): the keyboard,
// the mouse and joysticks as src reads them, the connection event arguments, the action,
// category and layout records, the event and source data, and the enums src names.
using System;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick }

    public enum AxisRange { Full, Positive, Negative }

    public enum Pole { Positive, Negative }

    public enum ControllerElementType { Button }

    [Flags]
    public enum ModifierKeyFlags { None = 0 }

    public enum UpdateLoopType { Update }

    public enum InputActionEventType { ButtonJustPressed, ButtonJustReleased, ButtonJustSinglePressed }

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
        internal Joystick(int id, string name, Guid hardwareTypeGuid, Guid deviceInstanceGuid, int vibrationMotorCount) : base(id, ControllerType.Joystick, name)
        {
            this.hardwareTypeGuid = hardwareTypeGuid;
            this.deviceInstanceGuid = deviceInstanceGuid;
            this.vibrationMotorCount = vibrationMotorCount;
        }

        public Guid deviceInstanceGuid { get; }
        public int vibrationMotorCount { get; }
        public bool supportsVibration { get { return vibrationMotorCount > 0; } }

        // The motors are the device's; the stand-in has none to drive.
        public void SetVibration(float leftMotorLevel, float rightMotorLevel, float leftMotorDuration, float rightMotorDuration) { }

        public void SetVibration(int motorIndex, float motorLevel, float duration) { }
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

    /// <summary>An action of the input configuration.</summary>
    public sealed class InputAction
    {
        public InputAction(int id, string name, string descriptiveName, int categoryId)
        {
            this.id = id;
            this.name = name;
            this.descriptiveName = descriptiveName;
            this.categoryId = categoryId;
        }

        public int id { get; }
        public string name { get; }
        public string descriptiveName { get; }
        public int categoryId { get; }
    }

    public sealed class InputCategory
    {
        public InputCategory(string name) { this.name = name; }
        public string name { get; }
    }

    public sealed class InputLayout
    {
        public InputLayout(string name) { this.name = name; }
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
