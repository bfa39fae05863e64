/*
 * Immediate-mode debug overlay for Rewired input that is rebuilt on every OnGUI call. It first
 * lists every joystick Rewired knows of. It then lists each joystick assigned to the chosen player
 * with its maps and, for enabled maps, every binding. Next, actions with a nonzero axis value for
 * that player are shown with the controllers and elements driving them. Finally, it prints the
 * hardware GUIDs of map instances built from the four serialized maps.
 */
using System;
using UnityEngine;

using Rewired;
using Rewired.Data.Mapping;

namespace Rewired {
	// Draws information about all connected controllers, maps and inputs

	public class CatQuestDebug : MonoBehaviour {

	    public int playerId = 0; // The Rewired player id of this character
	    private GUIStyle style;
	    
	    // Hardware Controller Maps (including built-in maps)
	    [SerializeField]
	    public HardwareJoystickMap PS4ControllerMap;
	    [SerializeField]
	    public HardwareJoystickMap XboxControllerMap;
	    [SerializeField]
	    public HardwareJoystickMap MfiControllerMap;
	    [SerializeField]
	    public HardwareJoystickTemplateMap GamepadTemplateMap;

	    /// <summary>
	    /// Resolved through ReInput on every access instead of being cached, so a change to
	    /// playerId shows on the next GUI pass.
	    /// </summary>
	    private Player player { get { return ReInput.players.GetPlayer(playerId); } }

		void OnGUI() {
			// Built lazily because GUI.skin can only be used inside OnGUI. Zero padding and margin
			// pack the labels tightly.
			if (style == null) {
				style = new GUIStyle(GUI.skin.label);
				style.padding = new RectOffset();
				style.margin = new RectOffset();
			}
			
			GUILayout.Label("All Joysticks Found (" + ReInput.controllers.joystickCount + "):", style);
	        string output = string.Empty;
	        int joystickCount = 0;
	        foreach (var joystick in ReInput.controllers.Joysticks) {
		        // A joystick counts as recognized when its device instance GUID differs from
		        // Guid.Empty.
		        output += joystickCount + ": " + joystick.name + ", Recognized = " + (joystick.deviceInstanceGuid != Guid.Empty) +
		            ", Hardware Name = " + joystick.hardwareName + ", Identifier = " + joystick.hardwareIdentifier + "\n";
	            joystickCount++;
	        }
	        GUILayout.Label(output, style);
	        
			GUILayout.Space(10f);
			GUILayout.Label("Player: " + player.name, style);
			string str = "Joysticks assigned to " + player.name + " (" + player.controllers.joystickCount + "):\n";
			foreach(Joystick j in player.controllers.Joysticks) {
				str += j.name + ", Hardware Name = " + j.hardwareName + ", Identifier = " + j.hardwareIdentifier + "\n";
			    int jMapCount = 0;
			    // jMapCount restarts at zero for each joystick, so map numbers are per joystick.
			    foreach (var jMap in player.controllers.maps.GetMaps(j)) {
			        str += "Joystick Map " + jMapCount 
			            + ": Category = " + ReInput.mapping.GetMapCategory(jMap.categoryId).name
			            + ", Layout = " + ReInput.mapping.GetLayout(j.type, j.id).name 
			            + ", enabled = " + jMap.enabled + "\n";
			        if (jMap.enabled) {
			            foreach(ActionElementMap aem in jMap.AllMaps) {
			                str += aem.elementIdentifierName + " = " + aem.actionDescriptiveName
			                    + ", enabled = " + aem.enabled + "\n";
			            }
			        } else {
			            // Bindings of disabled maps are left out and replaced by this note.
			            str += "[Map is disabled -- not displaying bindings]\n";
			        }
			        jMapCount++;
			    }
			}
			GUILayout.Label(str, style);
			
		    GUILayout.Label("Actions:", style);
		    foreach (var action in ReInput.mapping.Actions) {
		        LogAxisValue(action);
		    }

		    GUILayout.Label("JoystickMaps:", style);
			// All four map instances are requested with the same category and layout arguments, so
			// their GUIDs can be compared.
			var joystickMap = ReInput.mapping.GetJoystickMapInstance(PS4ControllerMap.Guid, 1, 0);
		    var label = "PS4 = " + joystickMap.hardwareGuid + "\n";
            joystickMap = ReInput.mapping.GetJoystickMapInstance(XboxControllerMap.Guid, 1, 0);
            label += "XboxOne = " + joystickMap.hardwareGuid + "\n";
            joystickMap = ReInput.mapping.GetJoystickMapInstance(MfiControllerMap.Guid, 1, 0);
            label += "MFi = " + joystickMap.hardwareGuid + "\n";
            joystickMap = ReInput.mapping.GetJoystickMapInstance(GamepadTemplateMap.Guid, 1, 0);
            label += "Template = " + joystickMap.hardwareGuid + "\n";
		    GUILayout.Label(label, style);
	    }

	    private void LogAxisValue(InputAction action) {
	        var value = player.GetAxis(action.id);
	        // Actions whose axis reads exactly zero are skipped, so only inputs currently in use
	        // appear.
	        if (value == 0) return;
	        var actionSources = player.GetCurrentInputSources(action.id);
	        var sourceString = string.Empty;
	        foreach (var source in actionSources) {
	            // Each source appends a trailing separator, so the line ends with ", ".
	            sourceString += source.controller.name + ": " + source.elementIdentifierName + ", ";
	        }
	        GUILayout.Label(action.name + ": " + value + ", Sources: " + sourceString, style);
	    }
	}
}
