/*
 * Whenever the InputState component is set or replaced, disables every Rewired map of all
 * non-system players, then enables only the category matching the state: World maps, UI maps, or
 * none.
 */
using System.Collections;
using System.Collections.Generic;
using Entitas;
using Rewired;
using UnityEngine;

public sealed class UpdateInputStateSystem : ReactiveSystem<InputEntity>
{
    private readonly InputContext _context;

    public UpdateInputStateSystem(Contexts contexts) : base(contexts.input) { 
        _context = contexts.input;
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) {
        return context.CreateCollector(InputMatcher.InputState);
    }

    protected override bool Filter(InputEntity entity) {
        return entity.hasInputState;
    }

    protected override void Execute(List<InputEntity> entities) {

        // First disable everything
        IList<Player> players = ReInput.players.GetPlayers(false);
        // GetPlayers(false) excludes the Rewired system player, whose maps this system never
        // changes; clearing all others first means moving from World to UI leaves no World map
        // active.
        foreach (var p in players)
        {
            p.controllers.maps.SetAllMapsEnabled(false);
        }

        switch (_context.inputState.value) {
            case InputState.None:
                // Already disabled everything. Nothing to do.
                break;
            case InputState.World:
                foreach (var p in players)
                {
                    p.controllers.maps.SetMapsEnabled(true, RewiredConsts.Category.World);
                }
                break;
            case InputState.UI:
                foreach (var p in players)
                {
                    p.controllers.maps.SetMapsEnabled(true, RewiredConsts.Category.UI);
                }
                break;
        }
    }
}
