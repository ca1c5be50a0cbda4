using System.Globalization;
using PublicLibrary.Common;

namespace PublicLibrary.Utils
{
    public class LanguageUtils
    {
        public const string LANGUAGE_ZH_CN = "zh-CN";

        /// <summary>
        /// The language stored with ConfigSetting.SetLanguage; when none is stored, the system's UI
        /// language: zh-CN for simplified Chinese, otherwise its two-letter code such as "en".
        /// </summary>
        public static string GetCurrentLanguage()
        {
            string lang = ConfigSetting.GetLanguage();
            if (!StringUtils.IsNullOrEmpty(lang))
            {
                return lang;
            }
            CultureInfo culture = CultureInfo.CurrentUICulture;
            if (culture.Name == LANGUAGE_ZH_CN)
            {
                return LANGUAGE_ZH_CN;
            }
            return culture.TwoLetterISOLanguageName;
        }
    }
}
