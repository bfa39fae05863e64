/*
 * Declares an Entitas context attribute whose constructor supplies the context name Quest.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public sealed class QuestAttribute : ContextAttribute {

    public QuestAttribute() : base("Quest") {
    }

}
