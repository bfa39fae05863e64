/*
 * Shows a tablet's glow while the spell stored in the PlayMaker FSM's "SpellData" variable has not
 * been attained, and fades the glow out once it is. When the object is enabled without the spell,
 * it subscribes to the spells-attained-list entity. Each list change re-checks the spell, and once
 * it is held the glow hides over half a second and the subscription is dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class AncientTabletController : MonoBehaviour, ISpellsAttainedListListener {
    public PlayMakerFSM fsm { get; private set; }

    [SerializeField] AncientTabletView view;
    CatQuest.Data.SpellData spellData;
    GameStateContext gameStateContext;

    void Awake() {
        fsm = GetComponent<PlayMakerFSM>();
        // spellData is read once here, so later changes to the FSM variable are not picked up.
        spellData = fsm.FsmVariables.GetFsmObject("SpellData").RawValue as CatQuest.Data.SpellData;
        gameStateContext = Contexts.sharedInstance.gameState;
    }

    void Start() {
        view.UpdateView();
    }

    void OnEnable() {
        bool hasSpell = Contexts.sharedInstance.gameState.HasSpell(spellData);
        if (!hasSpell) {
            view.Show();
            // RemoveListener runs before the add so that a registration left from an earlier
            // enable of this object is dropped first.
            RemoveListener();
            gameStateContext.spellsAttainedListEntity.AddSpellsAttainedListListener(this);
        }
    }

    void OnDisable() {
        RemoveListener();
    }

    public void OnSpellsAttainedList(GameStateEntity entity, List<SpellAttained> value) {
        bool hasSpell = Contexts.sharedInstance.gameState.HasSpell(spellData);
        if (hasSpell) {
            view.Hide(0.5f);
            RemoveListener();
        }
    }

    void RemoveListener() {
        // Removal is only tried when the entity holds a listener component, because both OnEnable
        // and OnDisable call this.
        if (gameStateContext.spellsAttainedListEntity.hasSpellsAttainedListListener) {
            gameStateContext.spellsAttainedListEntity.RemoveSpellsAttainedListListener(this);
        }
    }

    public void CheckDungeonComplete() {
        Object.FindObjectOfType<SceneController>().CheckDungeonComplete();
    }
}
