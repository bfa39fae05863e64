/*
 * Calls Execute on the SpellViewController attached to each combat entity that has one, once per
 * system Execute.
 */
using Entitas;

public class UpdateSpellViewControllerSystem: IExecuteSystem{
    private readonly IGroup<CombatEntity> group;
    public UpdateSpellViewControllerSystem(Contexts contexts){
        group = contexts.combat.GetGroup(CombatMatcher.SpellViewController);
    }

    public void Execute(){
        foreach(var e in group){
            e.spellViewController.value.Execute();
        }
    }
}
