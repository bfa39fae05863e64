// Stands in for I2 Localization (I2.Loc): the Localize component, which names the term its object's
// text shows; I2Utils.ReverseText; and the [TermsPopup] inspector attribute.
using System;
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        [SerializeField] private string mTerm = string.Empty;

        public string Term
        {
            get { return mTerm; }
            set { mTerm = value; }
        }
    }

    public static class I2Utils
    {
        /// <summary>The text with its characters in reverse order.</summary>
        public static string ReverseText(string source)
        {
            if (string.IsNullOrEmpty(source)) {
                return source;
            }
            char[] chars = source.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }
    }

    /// <summary>Shows a string field as a choice of the sources' terms, those under filter if given.</summary>
    public class TermsPopup : PropertyAttribute
    {
        public string Filter;

        public TermsPopup(string filter = "")
        {
            Filter = filter;
        }
    }
}
