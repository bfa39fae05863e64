/*
 * Gives each combat entity that gains a Spell component a pooled SpellViewController built from
 * the configured prefab. It then attaches the controller to the entity and initializes it with
 * that entity.
 */
using Entitas;
using System.Collections.Generic;

public class CreateSpellVFXSystem: ReactiveSystem<CombatEntity>, IInitializeSystem{
    private readonly ConfigContext configContext;
    private IGameObjectPoolService poolService;

    public CreateSpellVFXSystem(Contexts contexts): base(contexts.combat){
        configContext = contexts.config;
    }

    /// <summary>
    /// Initialize must run before the first Execute, because the pool service is only fetched here.
    /// </summary>
    public void Initialize(){
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    protected override void Execute(List<CombatEntity> entities){
        foreach(var e in entities){
            var spellViewController = poolService.GetInstance<SpellViewController>(
                configContext.gameConfig.value.prefabs.spellViewController
            );

            // This component is what UpdateSpellViewControllerSystem's group matches, so the
            // controller is driven on each of that system's Execute calls.
            e.AddSpellViewController(spellViewController);
            spellViewController.Initialize(e);
        }
    }

    protected override bool Filter(CombatEntity entity){
        return true;
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context){
        return context.CreateCollector(CombatMatcher.AllOf(
            CombatMatcher.Spell
        ));
    }
}
