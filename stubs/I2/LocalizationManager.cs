// Stands in for I2 Localization (I2.Loc): LocalizationManager keeps the current language and the
// language sources (their languages, terms and translated assets) and answers translations from
// them; a term a source does not hold gets no translation (null). A change of language raises
// OnLocalizeEvent. Written from the calls in src.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        /// <summary>The name of the project's global source asset in Resources.</summary>
        private const string GlobalSourceName = "I2Languages";

        // Codes of the languages written right to left.
        private static readonly HashSet<string> rightToLeftCodes = new HashSet<string> { "ar", "he", "fa", "ur", "ps", "yi", "dv", "ku" };

        private static string mCurrentLanguage;

        public delegate void OnLocalizeCallback();

        /// <summary>Raised when the current language changes.</summary>
        public static event OnLocalizeCallback OnLocalizeEvent;

        public static List<LanguageSourceData> Sources { get; } = new List<LanguageSourceData>();

        /// <summary>
        /// The language translations are given in. Until one is set it is the first language the
        /// sources offer.
        /// </summary>
        public static string CurrentLanguage
        {
            get {
                if (string.IsNullOrEmpty(mCurrentLanguage)) {
                    var languages = GetAllLanguages();
                    if (languages.Count > 0) {
                        mCurrentLanguage = languages[0];
                    }
                }
                return mCurrentLanguage;
            }
            set {
                if (!string.IsNullOrEmpty(value) && value != mCurrentLanguage) {
                    mCurrentLanguage = value;
                    OnLocalizeEvent?.Invoke();
                }
            }
        }

        /// <summary>Whether the current language is written right to left, by its code.</summary>
        public static bool IsRight2Left => rightToLeftCodes.Contains(GetLanguageCode(CurrentLanguage).Split('-')[0]);

        /// <summary>Adds the global source from Resources, if it is there and not yet added.</summary>
        public static void UpdateSources()
        {
            var asset = Resources.Load<LanguageSourceAsset>(GlobalSourceName);
            if (asset != null && !Sources.Contains(asset.mSource)) {
                Sources.Add(asset.mSource);
            }
        }

        /// <summary>The names of the sources' languages, each once; the disabled ones left out if SkipDisabled.</summary>
        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            var names = new List<string>();
            foreach (var source in Sources) {
                foreach (var language in source.mLanguages) {
                    if ((!SkipDisabled || language.Enabled) && !names.Contains(language.Name)) {
                        names.Add(language.Name);
                    }
                }
            }
            return names;
        }

        /// <summary>The code of the named language (e.g. "en"); empty when no source holds it.</summary>
        public static string GetLanguageCode(string Language)
        {
            foreach (var source in Sources) {
                foreach (var language in source.mLanguages) {
                    if (language.Name == Language) {
                        return language.Code;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The term's translation in the current language (or overrideLanguage), from the first
        /// source that holds one; null when none does. The text is given as stored: no
        /// right-to-left shaping is done here.
        /// </summary>
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            string language = overrideLanguage ?? CurrentLanguage;
            if (string.IsNullOrEmpty(Term) || string.IsNullOrEmpty(language)) {
                return null;
            }
            foreach (var source in Sources) {
                string translation = source.GetTranslation(Term, language);
                if (!string.IsNullOrEmpty(translation)) {
                    return translation;
                }
            }
            return null;
        }

        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            return GetTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage);
        }

        /// <summary>The source asset of type T with this name; null when no source holds one.</summary>
        public static T GetTranslatedObject<T>(string AssetName) where T : Object
        {
            if (string.IsNullOrEmpty(AssetName)) {
                return null;
            }
            foreach (var source in Sources) {
                foreach (var asset in source.Assets) {
                    if (asset is T found && found != null && found.name == AssetName) {
                        return found;
                    }
                }
            }
            return null;
        }
    }
}
