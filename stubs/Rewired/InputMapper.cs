// Stand-in for Rewired's InputMapper (Rewired input manager): listens for the next element a
// player presses and binds it to an action in a controller map. Nothing is ever pressed, so once
// started it waits until stopped; Stop raises StoppedEvent.
using System;

namespace Rewired
{
    public sealed class InputMapper
    {
        bool running;

        public Options options { get; } = new Options();

        public event Action<InputMappedEventData> InputMappedEvent;
        public event Action<ConflictFoundEventData> ConflictFoundEvent;
        public event Action<StoppedEventData> StoppedEvent;

        public bool Start(Context context)
        {
            if (context == null) return false;
            running = true;
            return true;
        }

        public void Stop()
        {
            if (!running) return;
            running = false;
            StoppedEvent?.Invoke(new StoppedEventData());
        }

        public enum ConflictResponse { Cancel, Replace, Ignore }

        /// <summary>What to map: the action, its range, and the map the binding goes in.</summary>
        public sealed class Context
        {
            public int actionId { get; set; }
            public AxisRange actionRange { get; set; }
            public ControllerMap controllerMap { get; set; }
        }

        public sealed class Options
        {
            public bool allowAxes { get; set; }
            public bool allowButtonsOnFullAxisAssignment { get; set; }
            public bool allowKeyboardModifierKeyAsPrimary { get; set; }
            public float holdDurationToMapKeyboardModifierKeyAsPrimary { get; set; }
            public bool ignoreMouseXAxis { get; set; }
            public bool ignoreMouseYAxis { get; set; }
            public bool checkForConflicts { get; set; }
            public bool checkForConflictsWithSelf { get; set; }
            public bool checkForConflictsWithSystemPlayer { get; set; }
            public ConflictResponse defaultActionWhenConflictFound { get; set; }
        }

        public sealed class InputMappedEventData
        {
            public ActionElementMap actionElementMap;
        }

        public sealed class ConflictFoundEventData
        {
            public ElementAssignmentInfo assignment;
            public Action<ConflictResponse> responseCallback;
        }

        public sealed class StoppedEventData
        {
        }
    }
}
