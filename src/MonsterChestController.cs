/*
 * Drives a PlayMaker FSM by hand for a linked chest. Start fills the FSM's KeyID and
 * TargetTransform and its list of spawners to clear, which are the scene spawners that are neither
 * quest spawners nor respawning. It then enables the FSM in manual-update mode, and Update steps
 * it each frame unless TearDown disabled it or the MonsterChestOff game state flag is set.
 */
using System;
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;

public class MonsterChestController : MonoBehaviour {
    
    [SerializeField]
    [AssetsOnly]
    private KeyID keyID;    

    [SerializeField]
    [ReadOnly]
    private ChestTrigger linkedChest;

    private PlayMakerFSM fsm;
	
	public void Start() {
        fsm = GetComponent<PlayMakerFSM>();

        fsm.FsmVariables.FindFsmObject("KeyID").Value = keyID;
        fsm.FsmVariables.FindFsmObject("TargetTransform").Value = linkedChest != null ? linkedChest.transform : null;

        var children = Array.FindAll(FindObjectsOfType<UnitSpawner>(), spawner =>
                !spawner.isQuestSpawner && !spawner.respawn);

        fsm.FsmVariables.FindFsmArray("SpawnersToBeCleared").objectReferences = children;

        fsm.enabled = true;
        fsm.Fsm.ManualUpdate = true;
	}

    public void TearDown() {
        fsm.enabled = false;
    }

    void Update() {
        if (!fsm.enabled || Contexts.sharedInstance.gameState.HasGameStateFlag(GameStateFlags.MonsterChestOff))
            return;
        
        fsm.Fsm.Update();
    }



    public void UnlockChest() {
        linkedChest.UnlockChest();
    }
}
