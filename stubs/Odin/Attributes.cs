// Stands in for Odin Inspector (Sirenix.OdinInspector): the inspector attributes src puts on its
// fields, properties and methods, with the constructors and named properties used. They only
// describe how the editor draws a member; nothing reads them at run time.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Has Error as its only member; Odin's InfoMessageType also has None, Info and Warning, so a
    /// [ValidateInput] or other attribute that names one of those will not compile against this
    /// stub.
    /// </summary>
    public enum InfoMessageType
    {
        Error
    }

    public enum InlineEditorModes
    {
        GUIOnly,
        GUIAndPreview,
        LargePreview,
        FullEditor
    }

    public enum InlineEditorObjectFieldModes
    {
        Boxed
    }

    public enum ObjectFieldAlignment
    {
        Left
    }

    public class AssetListAttribute : Attribute
    {
        public string Path;
    }

    public class AssetsOnlyAttribute : Attribute
    {
    }

    public class BoxGroupAttribute : Attribute
    {
        public string GroupID;
        public bool ShowLabel;
        public bool CenterLabel;
        public float Order;

        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, float order = 0f)
        {
            GroupID = group;
            ShowLabel = showLabel;
            CenterLabel = centerLabel;
            Order = order;
        }
    }

    public class ButtonAttribute : Attribute
    {
        public string Name;

        public ButtonAttribute(string name = null)
        {
            Name = name;
        }
    }

    public class DisableInEditorModeAttribute : Attribute
    {
    }

    public class DrawWithUnityAttribute : Attribute
    {
    }

    public class EnumToggleButtonsAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HideIfAttribute : Attribute
    {
        public string MemberName;
        public object Value;
        public bool Animate;

        public HideIfAttribute(string memberName, bool animate = true)
        {
            MemberName = memberName;
            Animate = animate;
        }

        public HideIfAttribute(string memberName, object optionalValue, bool animate = true)
        {
            MemberName = memberName;
            Value = optionalValue;
            Animate = animate;
        }
    }

    public class HideLabelAttribute : Attribute
    {
    }

    public class HorizontalGroupAttribute : Attribute
    {
        public string GroupID;
        public float Width;

        public HorizontalGroupAttribute(string group, float width = 0f)
        {
            GroupID = group;
            Width = width;
        }
    }

    public class InfoBoxAttribute : Attribute
    {
        public string Message;

        public InfoBoxAttribute(string message)
        {
            Message = message;
        }
    }

    public class InlineButtonAttribute : Attribute
    {
        public string MemberMethod;
        public string Label;

        public InlineButtonAttribute(string memberMethod, string label = null)
        {
            MemberMethod = memberMethod;
            Label = label;
        }
    }

    public class InlineEditorAttribute : Attribute
    {
        public bool Expanded;
        public InlineEditorModes EditorMode;
        public InlineEditorObjectFieldModes ObjectFieldMode;

        public InlineEditorAttribute(InlineEditorModes inlineEditorMode = InlineEditorModes.GUIOnly, InlineEditorObjectFieldModes objectFieldMode = InlineEditorObjectFieldModes.Boxed)
        {
            EditorMode = inlineEditorMode;
            ObjectFieldMode = objectFieldMode;
        }
    }

    public class LabelTextAttribute : Attribute
    {
        public string Text;

        public LabelTextAttribute(string text)
        {
            Text = text;
        }
    }

    public class LabelWidthAttribute : Attribute
    {
        public float Width;

        public LabelWidthAttribute(float width)
        {
            Width = width;
        }
    }

    public class ListDrawerSettingsAttribute : Attribute
    {
        public bool Expanded;
        public bool ShowPaging = true;
        public bool HideAddButton;
        public string OnTitleBarGUI;
        public int NumberOfItemsPerPage;
    }

    public class MinValueAttribute : Attribute
    {
        public double MinValue;

        public MinValueAttribute(double minValue)
        {
            MinValue = minValue;
        }
    }

    public class OnValueChangedAttribute : Attribute
    {
        public string MethodName;
        public bool IncludeChildren;

        public OnValueChangedAttribute(string methodName, bool includeChildren = false)
        {
            MethodName = methodName;
            IncludeChildren = includeChildren;
        }
    }

    public class PreviewFieldAttribute : Attribute
    {
        public float Height;
        public ObjectFieldAlignment Alignment;

        public PreviewFieldAttribute(float height, ObjectFieldAlignment alignment)
        {
            Height = height;
            Alignment = alignment;
        }
    }

    public class PropertyOrderAttribute : Attribute
    {
        public float Order;

        public PropertyOrderAttribute(float order)
        {
            Order = order;
        }
    }

    public class ReadOnlyAttribute : Attribute
    {
    }

    public class RequiredAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public string MemberName;
        public object Value;
        public bool Animate;

        public ShowIfAttribute(string memberName, bool animate = true)
        {
            MemberName = memberName;
            Animate = animate;
        }

        public ShowIfAttribute(string memberName, object optionalValue, bool animate = true)
        {
            MemberName = memberName;
            Value = optionalValue;
            Animate = animate;
        }
    }

    public class ShowInInspectorAttribute : Attribute
    {
    }

    public class TableListAttribute : Attribute
    {
        public int NumberOfItemsPerPage;
    }

    public class TitleAttribute : Attribute
    {
        public string Title;

        public TitleAttribute(string title)
        {
            Title = title;
        }
    }

    public class TitleGroupAttribute : Attribute
    {
        public string GroupID;

        public TitleGroupAttribute(string title)
        {
            GroupID = title;
        }
    }

    public class ValidateInputAttribute : Attribute
    {
        public string Condition;
        public string DefaultMessage;
        public InfoMessageType InfoMessageType;

        public ValidateInputAttribute(string condition, string defaultMessage = null, InfoMessageType infoMessageType = InfoMessageType.Error)
        {
            Condition = condition;
            DefaultMessage = defaultMessage;
            InfoMessageType = infoMessageType;
        }
    }

    public class ValueDropdownAttribute : Attribute
    {
        public string MemberName;
        /// <summary>
        /// Starts at 0 here because the stub's constructor leaves it unset; Odin's constructor sets
        /// it to 10, so a dropdown that does not set it gets search from the first item in this
        /// stub but only past ten items in Odin.
        /// </summary>
        public int NumberOfItemsBeforeEnablingSearch;

        public ValueDropdownAttribute(string memberName)
        {
            MemberName = memberName;
        }
    }

    public class VerticalGroupAttribute : Attribute
    {
        public string GroupID;

        public VerticalGroupAttribute(string groupId)
        {
            GroupID = groupId;
        }
    }
}
