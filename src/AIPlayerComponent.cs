/*
 * Data-less game-context flag; camera following and companion AI branch on isAIPlayer.
 */
using Entitas;

[Game]
public class AIPlayerComponent : IComponent { }
