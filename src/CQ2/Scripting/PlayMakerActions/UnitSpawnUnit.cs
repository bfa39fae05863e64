/*
 * PlayMaker action that creates an NPC from unit data at a transform's position and registers it
 * in the quest context under the storeResult variable's name. The unit faces either the chosen
 * player character or a fixed direction set by the faceRight and faceBack flags. After creation
 * the action waits for the entity's spawned event, then finishes at once with nowait or 0.3
 * seconds later. Ending or cancelling the state despawns the unit and removes its context entry,
 * and loading creates it again without waiting.
 */
using DG.Tweening;
using HutongGames.PlayMaker;

using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory("CatQuest")]
    public class UnitSpawnUnit : CQFsmStateAction, ISpawnedListener {

        [RequiredField]
        [ObjectType(typeof(CatQuest.Data.UnitData))]
        public FsmObject unitData;

        [RequiredField]
        [ObjectType(typeof(Transform))]
        public FsmObject spawnPosition;

        public FsmBool facePlayerCharacter;

        [HideIf("IsNotFacePlayerCharacter")]
        public PlayerCharacter playerCharacter;

        [HideIf("IsFacePlayerCharacter")]
        public FsmBool faceRight;

        [HideIf("IsFacePlayerCharacter")]
        public FsmBool faceBack;

        public FsmBool nowait;

        [RequiredField]
        [ObjectType(typeof(GameEntityObjectWrapper))]
        [UIHint(UIHint.FsmObject)]
        public FsmObject storeResult;

        private GameEntity entity;

        public override void Reset() {
            unitData = null;
            spawnPosition = null;
            faceRight = true;
            faceBack = false;
            nowait = false;
            storeResult = null;
        }

        public override void OnEnter() {
            SpawnUnit();
            StoreUnitInContext();

            // OnSpawned removes this listener, so the finish path runs a single time for this
            // spawn.
            entity.AddSpawnedListener(this);
        }

        public void OnSpawned(GameEntity e) {
            entity.RemoveSpawnedListener(this, true);

            if (nowait.Value) {
                OnSpawnComplete();

            } else {
                DOTween.Sequence()
                    .AppendInterval(0.3f)
                    .AppendCallback(OnSpawnComplete);
            }
        }

        public override void OnEnd() {
            DespawnUnit();
            DestroyUnitInContext();
        }

        public override void OnLoad() {
            SpawnUnit();
            StoreUnitInContext();
        }

        public override void OnCancel() {
            DespawnUnit();
            DestroyUnitInContext();
        }

        public void OnSpawnComplete() {
            Finish();
        }

        private void SpawnUnit() {
            var data = unitData.RawValue as CatQuest.Data.UnitData;
            var position = (spawnPosition.Value as Transform).position;

            Vector2 facing;

            if (facePlayerCharacter.Value) {
                var player = ScriptingUtils.GetPlayerEntity(playerCharacter);
                // Direction from the spawn point to the player, normalized and then reduced to x
                // and y; for example, a player at (3,4,0) and a spawn at the origin give a facing
                // of (0.6,0.8).
                facing = (player.view.transform.position - position).normalized;

            } else {
                facing = ScriptingUtils.GetFacing(faceRight.Value, faceBack.Value);
            }

            entity = Contexts.sharedInstance.game.CreateNPC(data, position, facing, 0.3f);
        }

        private void DespawnUnit() {

            // Looks the unit up by the storeResult name, so it despawns the entry
            // StoreUnitInContext registered; a missing entry is skipped.
            var ctx = ScriptingUtils.GetUnitInContext(storeResult.Name);
            if (ctx != null) {
                var unitEntity = ctx.questUnit.entity;
                unitEntity.ReplaceDespawnCommand(0f);
            }
        }

        private void StoreUnitInContext() {
            // The quest ID is read from the QuestController on the FSM's own GameObject, so that
            // component has to be present there.
            ScriptingUtils.StoreUnitInContext(storeResult.Name, Fsm.GameObject.GetComponent<QuestController>().questID, entity);
        }

        private void DestroyUnitInContext() {
            ScriptingUtils.DestroyUnitInContext(storeResult.Name);
        }
    }
}
