/*
 * Turns InputStateCommand entities into the InputState of the input context, using a stack that
 * lives as long as the system. Push adds a state, Pop removes the top if there is one, and Set
 * replaces the whole stack. After a batch, only the resulting top is compared with the current
 * state. A change also discards pending Rewired action entities and halts both player characters
 * when the new state is not World.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

using DG.Tweening;

public class ProcessInputStateCommandSystem : ReactiveSystem<InputEntity>
{
    private InputContext inputContext;
    private IGroup<InputEntity> inputActions;
    private GameContext gameContext;
    /// <summary>
    /// Example: Set World, Push UI, Pop leaves [World], so the state returns to World; Pop on an
    /// empty stack is ignored and leaves the state as is.
    /// </summary>
    private Stack<InputState> inputStates = new Stack<InputState>();

    private List<InputEntity> inputActionEntities = new List<InputEntity>();

    public ProcessInputStateCommandSystem(Contexts contexts) : base(contexts.input) {
        inputContext = contexts.input;
        gameContext = contexts.game;

        inputActions = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.InputPlayerId, InputMatcher.InputAction, InputMatcher.InputActionData));
    }

    protected override void Execute(List<InputEntity> entities) {
        foreach (var e in entities) {

            var command = e.inputStateCommand.value;
            var inputState = e.inputStateCommand.state;

            switch (command) {
                case InputStateCommand.Push:
                    inputStates.Push(inputState);
                    break;
                case InputStateCommand.Pop:
                    if (inputStates.Count > 0) {
                        inputStates.Pop();
                    }
                    break;
                case InputStateCommand.Set:
                    inputStates.Clear();
                    inputStates.Push(inputState);
                    break;
            }

            e.Destroy();
        }

        // An empty stack, before any command or after everything is popped, leaves the current
        // state untouched.
        if (inputStates.Count > 0) {
            var oldUserInputState = inputContext.inputState.value;
            var newUserInputState = inputStates.Peek();
            if (newUserInputState != oldUserInputState) {
                inputContext.ReplaceInputState(newUserInputState);

                // remove all pending actions
                inputActions.GetEntities(inputActionEntities);
                // Dropping queued actions keeps input pressed under the old state from being
                // applied under the new one.
                foreach (var i in inputActionEntities)
                {
                    i.Destroy();
                }

                if(inputContext.inputState.value != InputState.World)
                {
                    StopPlayerCharacter(PlayerCharacter.Cat);
                    StopPlayerCharacter(PlayerCharacter.Dog);
                }
            }
        }
    }

    protected override bool Filter(InputEntity entity) {
        return entity.hasInputStateCommand;
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) {
        return context.CreateCollector(InputMatcher.InputStateCommand);
    }

    private void StopPlayerCharacter(PlayerCharacter character) {
        var e = gameContext.GetEntityWithPlayerCharacter(character);

        if(e != null) {

            if(e.hasRollCommand) {
                e.RemoveRollCommand();
            }

            // Killing the rigidbody's DOTween tweens halts motion already in progress, not just a
            // queued roll.
            e.rigidbody2D.value.DOKill();
            e.isMoving = false;
        }
    }
}
