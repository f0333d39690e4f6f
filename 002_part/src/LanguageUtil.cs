/*
 * Maps Unity's SystemLanguage to the code that LanguageManager uses verbatim as a file name under
 * Resources/Language, so every code returned needs a matching text asset there. Generic and
 * simplified Chinese share zh_Hans, traditional Chinese uses zh_Hant, and any language not listed,
 * including Unknown, also falls back to zh_Hans. The switch has no side effects and never returns
 * null or an empty string. Adding a language means adding a case here and a file with the returned
 * name. SetLanguage(string) skips this mapping and takes a code directly.
 */
using UnityEngine;

public class LanguageUtil
{
    public static string SystemLanguageToCode(SystemLanguage lang)
    {
        switch (lang)
        {
            case SystemLanguage.Afrikaans:
                return "af";
            case SystemLanguage.Arabic:
                return "ar";
            case SystemLanguage.Basque:
                return "eu";
            case SystemLanguage.Belarusian:
                return "be";
            case SystemLanguage.Bulgarian:
                return "bg";
            case SystemLanguage.Catalan:
                return "ca";
            // Both cases fall through to the same code.
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                return "zh_Hans";
            case SystemLanguage.Czech:
                return "cs";
            case SystemLanguage.Danish:
                return "da";
            case SystemLanguage.Dutch:
                return "nl";
            case SystemLanguage.English:
                return "en";
            case SystemLanguage.Estonian:
                return "et";
            case SystemLanguage.Faroese:
                return "fo";
            case SystemLanguage.Finnish:
                return "fi";
            case SystemLanguage.French:
                return "fr";
            case SystemLanguage.German:
                return "de";
            case SystemLanguage.Greek:
                return "el";
            case SystemLanguage.Hebrew:
                return "he";
            case SystemLanguage.Hungarian:
                return "hu";
            case SystemLanguage.Icelandic:
                return "is";
            case SystemLanguage.Indonesian:
                return "id";
            case SystemLanguage.Italian:
                return "it";
            case SystemLanguage.Japanese:
                return "ja";
            case SystemLanguage.Korean:
                return "ko";
            case SystemLanguage.Latvian:
                return "lv";
            case SystemLanguage.Lithuanian:
                return "lt";
            case SystemLanguage.Norwegian:
                return "nn";
            case SystemLanguage.Polish:
                return "pl";
            case SystemLanguage.Portuguese:
                return "pt";
            case SystemLanguage.Romanian:
                return "ro";
            case SystemLanguage.Russian:
                return "ru";
            case SystemLanguage.SerboCroatian:
                return "sr";
            case SystemLanguage.Slovak:
                return "sk";
            case SystemLanguage.Slovenian:
                return "sl";
            case SystemLanguage.Spanish:
                return "es";
            case SystemLanguage.Swedish:
                return "sv";
            case SystemLanguage.Thai:
                return "th";
            case SystemLanguage.Turkish:
                return "tr";
            case SystemLanguage.Ukrainian:
                return "uk";
            case SystemLanguage.Vietnamese:
                return "vi";
            case SystemLanguage.ChineseTraditional:
                return "zh_Hant";
            // Unlisted languages load the Simplified Chinese file.
            default:
                return "zh_Hans";
        }
    }
}
