// Stands in for RTLTMPro: RTLSupport.FixRTL, which shapes right-to-left text (Arabic, Farsi) into
// the glyph forms a text renderer draws. There is no renderer here, so the text is given back as
// it came.
namespace RTLTMPro
{
    public static class RTLSupport
    {
        public static string FixRTL(string input, bool fixTextTags = true, bool preserveNumbers = false, bool farsi = true)
        {
            return input;
        }
    }
}
