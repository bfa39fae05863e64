/// <summary>
/// Callback that receives a game entity and the combat entity of its spell.
/// </summary>
public interface ILastSpellUsedListener {
    void OnLastSpellUsed(GameEntity entity, CombatEntity spellEntity);
}
