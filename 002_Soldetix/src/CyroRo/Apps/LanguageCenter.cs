/*
 * Holds the fixed set of supported GUI language codes, caches culture display names and sets the
 * current thread's UI culture. SetupRuntimeLc uses the forced code when IsRegular holds for it;
 * otherwise it uses the configured code passed through CoreCtx.Installer.MatchGuiLc. It then
 * stores the resulting culture name in RuntimeLc and clears the name cache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

using Soldetix.Auriga.Bs.Core.Extensions;

namespace CyroRo.Apps
{
    public sealed class LanguageCenter
    {
        // supported lang codes:
        public const string LcEnglish   = "en"   ;
        public const string LcPolish    = "pl"   ;
        public const string LcGerman    = "de"   ;
        public const string LcChinese   = "zh-cn";

        private static string[] guiLanguages = { LcEnglish, LcPolish, LcGerman, LcChinese };

        private Dictionary<string, string> langNamesCache = new Dictionary<string, string>();

        internal LanguageCenter()
        {
        }

        public bool IsGuiLanguage(string langCode)
        {
            // The check ignores case: "ZH-CN" is lowered to "zh-cn" and matches.
            return Array.IndexOf(guiLanguages, langCode.ToLower()) >= 0;
        }

        public string GetLanguageDisplayName(string langCode)
        {
            if (langNamesCache.ContainsKey(langCode))
            {
                return langNamesCache[langCode];
            }

            string langDisplayName;

            try
            {
                langDisplayName = CultureInfo.GetCultureInfo(langCode).DisplayName;
            }
            catch (ArgumentException)
            {
                // A code that CultureInfo rejects gets an empty name. That empty name is cached
                // too, so the failing lookup is not retried.
                langDisplayName = string.Empty;
            }
            
            langNamesCache.Add(langCode,langDisplayName);
            return langDisplayName;
        }

        public string RuntimeLc { get; private set; }

        public void SetupRuntimeLc(string configuredLc, string forcedLc)
        {
            if (forcedLc.IsRegular())
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(forcedLc);
            }
            else
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(CoreCtx.Installer.MatchGuiLc(configuredLc));
            }

            this.RuntimeLc = Thread.CurrentThread.CurrentUICulture.Name;
            // Cached names were made under the previous UI culture, so they are dropped.
            langNamesCache.Clear();
        }
    }
}
