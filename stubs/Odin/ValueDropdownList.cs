// Stands in for Odin Inspector (Sirenix.OdinInspector): ValueDropdownList<T>, the named values a
// [ValueDropdown] member offers in the editor.
using System.Collections.Generic;

namespace Sirenix.OdinInspector
{
    public struct ValueDropdownItem<T>
    {
        public string Text;
        public T Value;

        public ValueDropdownItem(string text, T value)
        {
            Text = text;
            Value = value;
        }
    }

    public class ValueDropdownList<T> : List<ValueDropdownItem<T>>
    {
        public void Add(string text, T value)
        {
            Add(new ValueDropdownItem<T>(text, value));
        }
    }
}
