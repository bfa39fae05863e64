/*
 * During Awake, writes the key asset and the linked teleporter's transform (null when none is
 * linked) into the variables of the PlayMaker FSM on the same GameObject.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;

public class TeleporterKeyController : MonoBehaviour {    
    
    [SerializeField]
    [AssetsOnly]
    private KeyID keyID;    
    
    [SerializeField]
    [ReadOnly]
    private TeleporterController linkedTeleporter;

    private PlayMakerFSM fsm;
    
    void Awake() {
        fsm = GetComponent<PlayMakerFSM>();

        fsm.FsmVariables.FindFsmObject("KeyID").Value = keyID;
        fsm.FsmVariables.FindFsmObject("TargetTransform").Value = linkedTeleporter != null ? linkedTeleporter.transform : null;
    }
}
