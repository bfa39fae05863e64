// Stand-in for Rewired's InputMapper (Rewired input manager): once started, it listens (in
// Rewired's update) for the next key (for a keyboard map) or mouse button (for a mouse map) that
// goes down on the engine's input, and binds it to the action in the context's map. A key or
// button that another binding already holds, in the player's maps (and the system player's, if
// asked) of that controller type and of the map's category or a category the configuration says
// it checks conflicts with, is a conflict: ConflictFoundEvent asks what
// to do (without a listener, the default response), and Replace deletes those bindings and binds
// it, Cancel stops, Ignore drops the key and listens on. A binding raises InputMappedEvent and
// stops; stopping raises StoppedEvent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public sealed class InputMapper
    {
        bool running;
        Context context;

        public Options options { get; } = new Options();

        public event Action<InputMappedEventData> InputMappedEvent;
        public event Action<ConflictFoundEventData> ConflictFoundEvent;
        public event Action<StoppedEventData> StoppedEvent;

        public bool Start(Context context)
        {
            if (context == null || context.controllerMap == null) return false;
            this.context = context;
            running = true;
            if (!ReInput.listeningMappers.Contains(this)) ReInput.listeningMappers.Add(this);
            return true;
        }

        public void Stop()
        {
            if (!running) return;
            running = false;
            ReInput.listeningMappers.Remove(this);
            StoppedEvent?.Invoke(new StoppedEventData());
        }

        /// <summary>Rewired's update: the first key or mouse button down this frame, for the map's controller type.</summary>
        internal void Update()
        {
            ControllerMap map = context.controllerMap;
            KeyCode key = KeyCode.None;
            int button = -1;
            if (map.controllerType == ControllerType.Keyboard) key = Input.DownKeys.FirstOrDefault(k => k < KeyCode.Mouse0);
            if (map.controllerType == ControllerType.Mouse) button = Enumerable.Range(0, 7).FirstOrDefault(b => Input.GetMouseButtonDown(b), -1);
            if (key == KeyCode.None && button < 0) return;

            Pole pole = context.actionRange == AxisRange.Negative ? Pole.Negative : Pole.Positive;
            ElementAssignment assignment = key != KeyCode.None
                ? new ElementAssignment(key, ModifierKeyFlags.None, context.actionId, pole)
                : new ElementAssignment(button, context.actionId, pole);
            List<ActionElementMap> conflicts = Conflicts(map, assignment);
            if (conflicts.Count == 0)
            {
                Map(assignment);
                return;
            }

            Action<ConflictResponse> respond = response =>
            {
                if (!running) return;
                if (response == ConflictResponse.Cancel) Stop();
                if (response != ConflictResponse.Replace) return;
                foreach (ActionElementMap conflict in conflicts) conflict.controllerMap.DeleteElementMap(conflict.id);
                Map(assignment);
            };
            if (ConflictFoundEvent == null)
            {
                respond(options.defaultActionWhenConflictFound);
                return;
            }
            ConflictFoundEvent(new ConflictFoundEventData
            {
                assignment = new ElementAssignmentInfo(key, ReInput.mapping.GetAction(context.actionId), pole, ActionElementMap.ElementName(map.controllerType, key, button)),
                responseCallback = respond,
            });
        }

        /// <summary>The bindings of the element in maps of the same controller type, of the map's category and those it checks conflicts with: the player's, and the system player's if asked.</summary>
        List<ActionElementMap> Conflicts(ControllerMap map, ElementAssignment assignment)
        {
            var conflicts = new List<ActionElementMap>();
            if (!options.checkForConflicts) return conflicts;
            int[] categories = ReInput.mapping.GetMapCategory(map.categoryId)?.checkConflictsWith ?? new int[0];
            foreach (Player p in ReInput.players.AllPlayers)
            {
                bool owner = p.controllers.maps.All.Contains(map);
                if (!owner && !(options.checkForConflictsWithSystemPlayer && p.id == ReInput.SystemPlayerId)) continue;
                foreach (ControllerMap m in p.controllers.maps.All.Where(m => m.controllerType == map.controllerType && (m.categoryId == map.categoryId || categories.Contains(m.categoryId))))
                {
                    conflicts.AddRange(m.AllMaps.Where(aem => aem.keyCode == assignment.keyboardKey && aem.elementIdentifierId == assignment.elementIdentifierId
                        && (options.checkForConflictsWithSelf || aem.actionId != assignment.actionId || aem.axisContribution != assignment.axisContribution)));
                }
            }
            return conflicts;
        }

        void Map(ElementAssignment assignment)
        {
            ActionElementMap result = context.controllerMap.Add(assignment);
            InputMappedEvent?.Invoke(new InputMappedEventData { actionElementMap = result });
            Stop();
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
