/*
 * Spawns one NPC entity from the assigned unit data at this object's position and facing. Despawn
 * gives that entity a despawn command with a fade duration and forgets it. Holding the reference
 * makes a repeated Spawn or Despawn do nothing.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using Sirenix.OdinInspector;
using UnityEngine;

[ExecuteInEditMode]
public class NPCSpawner : MonoBehaviour
{
    [Required]
    [OnValueChanged("RefreshPreview")]
    [AssetList(Path = "CQ2/Data/Units")]
    public UnitData unit;
    private GameEntity npc;

    [OnValueChanged("RefreshPreview"),
        ValueDropdown("Facings")]
    public Vector2 facing = Vector2.right;

    public void Spawn(float fadeInDuration)
    {
        if(npc == null)
        {
            // Facing is normalized, so only the direction of the inspector value matters.
            npc = Contexts.sharedInstance.game.CreateNPC(unit, transform.position, facing.normalized, fadeInDuration);
        }
    }

    public void Despawn(float fadeOutDuration)
    {
        if(npc != null)
        {
            npc.AddDespawnCommand(fadeOutDuration);
            npc = null;
        }
    }
}
