// Stand-in for the I2 Localization plug-in (I2.Loc): the term look-up and the current language.
// The project holds no localized text, so a term without text stands for itself: Get returns the
// term's own name. The current language is kept in PlayerPrefs, as the plug-in does.
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string PrefsKey = "I2 Language";
        const string DefaultLanguage = "English";

        public static string CurrentLanguage
        {
            get { return PlayerPrefs.GetString(PrefsKey, DefaultLanguage); }
            set { PlayerPrefs.SetString(PrefsKey, value); }
        }
    }

    public static class ScriptLocalization
    {
        /// <summary>The term's text in the current language; the term itself when it has none.</summary>
        public static string Get(string Term)
        {
            return Term;
        }
    }
}
