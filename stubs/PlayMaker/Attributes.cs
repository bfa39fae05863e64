// Stand-in for HutongGames.PlayMaker's action attributes (PlayMaker, runtime for state machines
// made in its editor): they tell PlayMaker's editor how to list and show an action's fields, and
// nothing at run time reads them.
using System;

namespace HutongGames.PlayMaker
{
    public enum UIHint { TextArea, FsmObject, Variable }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text) { }
    }

    /// <summary>The editor hides the field while the named bool method of the action answers true.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string test) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ObjectTypeAttribute : Attribute
    {
        public ObjectTypeAttribute(Type objectType) { }
    }

    /// <summary>How the editor shows an array field: its variable or element type, element name and sizes.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ArrayEditorAttribute : Attribute
    {
        public ArrayEditorAttribute(VariableType variableType, string elementName = "", int fixedSize = 0, int minSize = 0, int maxSize = 65536) { }

        public ArrayEditorAttribute(Type objectType, string elementName = "", int fixedSize = 0, int minSize = 0, int maxSize = 65536) { }
    }
}
