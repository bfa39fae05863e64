using TMPro;

namespace Gardaro.Localization
{
    /// <summary>
    /// Puts translated text on TextMesh Pro labels through LocalizationHelper, and sets the label's
    /// reading direction for the current language, as LocalizationHelper.Bind does.
    /// </summary>
    public static class TextLocalizationExtensions
    {
        public static void Translate(this TMP_Text text, string term)
        {
            text.SetTranslatedText(LocalizationHelper.Translate(term));
        }

        /// <summary>
        /// Shows fallback when localization is off or the term is empty.
        /// </summary>
        public static void TranslateOrDefault(this TMP_Text text, string term, string fallback)
        {
            text.SetTranslatedText(LocalizationHelper.TranslateOrDefault(term, fallback));
        }

        /// <summary>
        /// For text that is already translated.
        /// </summary>
        public static void SetTranslatedText(this TMP_Text text, string translated)
        {
            text.text = translated;
            text.isRightToLeftText = LocalizationHelper.IsRightToLeft;
        }
    }
}
