/*
 * Shows a fixed "100%" combat text at each game entity's position when its CatnapCommand component
 * is removed. The text object is drawn from the shared pool and destroyed once the configured
 * catnap animation finishes. Initialize must run before Execute, because the pool service is only
 * fetched there.
 */
using Entitas;
using Gardaro.Localization;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class CatNapTextSystem : ReactiveSystem<GameEntity>, IInitializeSystem {
    private static readonly string text = "100%";

    private IGameObjectPoolService poolService;

    public CatNapTextSystem(Contexts contexts) : base(contexts.game) {
    }

    public void Initialize() {
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (GameEntity e in entities) {
            CombatTextBehaviour combatText = poolService.GetInstance<CombatTextBehaviour>(Contexts.sharedInstance.config.gameConfig.value.prefabs.combatText);
            if (combatText != null) {
                combatText.transform.position = e.position.value;
                combatText.textMesh.text = text;
                combatText.Play(Contexts.sharedInstance.config.gameConfig.value.catnapTextAnimation, OnAnimationComplete);
            }
        }
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        // Fires when CatnapCommand is removed, not when it is added. Filter accepts every
        // collected entity, so each one still needs a position component for Execute.
        return context.CreateCollector(GameMatcher.CatnapCommand.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        return true;
    }

    private void OnAnimationComplete(CombatTextBehaviour instance) {
        instance.Destroy();
    }
}
