// Stands in for I2 Localization (I2.Loc): the data a language source holds (its languages, its
// terms with a translation per language, and the assets terms may name) and the asset that carries
// the project's global source in Resources.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    [Serializable]
    public class LanguageData
    {
        public string Name;
        /// <summary>e.g. "en", "ar", "zh-CN".</summary>
        public string Code;
        public bool Enabled = true;
    }

    [Serializable]
    public class TermData
    {
        /// <summary>e.g. "Script/LEVEL_FORMAT".</summary>
        public string Term;
        /// <summary>One translation per language of the source, in the source's order.</summary>
        public string[] Languages = new string[0];
    }

    [Serializable]
    public class LanguageSourceData
    {
        public List<LanguageData> mLanguages = new List<LanguageData>();
        public List<TermData> mTerms = new List<TermData>();
        public List<UnityEngine.Object> Assets = new List<UnityEngine.Object>();

        /// <summary>The term's text in the language; null when this source lacks the term or the language.</summary>
        internal string GetTranslation(string term, string language)
        {
            int index = mLanguages.FindIndex(l => l.Name == language);
            if (index < 0) {
                return null;
            }
            foreach (var data in mTerms) {
                if (data.Term == term) {
                    return index < data.Languages.Length ? data.Languages[index] : null;
                }
            }
            return null;
        }
    }

    /// <summary>The project's global source, kept in Resources as "I2Languages".</summary>
    public class LanguageSourceAsset : ScriptableObject
    {
        public LanguageSourceData mSource = new LanguageSourceData();
    }
}
