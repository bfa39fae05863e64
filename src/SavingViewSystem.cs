/*
 * On each frame that any entity holds a catnap command, asks the GUI to show the saving panel.
 */
using Entitas;
using UnityEngine;

public class SavingViewSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> catnappers;

    public SavingViewSystem(Contexts contexts)
    {
        catnappers = contexts.game.GetGroup(GameMatcher.CatnapCommand);
    }

    public void Execute()
    {
        if (catnappers.count > 0)
        {
            Contexts.sharedInstance.gUI.gUIBase.value.ShowSavingPanel();
        }
    }
}
