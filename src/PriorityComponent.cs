/*
 * Audio-context component carrying a single integer priority value.
 */
using Entitas;


[Audio]
public class PriorityComponent : IComponent {

    public int value;
}
