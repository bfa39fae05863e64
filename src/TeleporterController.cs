/*
 * Empty component; TeleporterKeyController links to one and passes its transform to its FSM.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;

public class TeleporterController : MonoBehaviour {
    
}
