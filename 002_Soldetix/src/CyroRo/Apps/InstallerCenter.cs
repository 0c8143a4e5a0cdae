/*
 * Works out which GUI languages are installed and fills, reads and sets the language and culture
 * combo boxes of a settings UI. Adapter wraps each choice in a small item class whose ToString
 * gives the shown name and whose Code is the value callers read and write. The Set and Get methods
 * cast items back to these classes, so each combo must first be filled by its matching Initialize
 * method. The instance part scans the assembly folder lazily, once, caching the result in
 * guiLanguages, and MatchGuiLc falls back to LcEnglish for any code not found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using Belsavo.Apps.Defs;
using Soldetix.Auriga.App.Services;
using Soldetix.Builder.Framework.DvExpress;

namespace CyroRo.Apps
{
    public sealed class InstallerCenter
    {
        public static class Adapter
        {
            #region comboBoxHelpLanguage
            /// <summary>
            /// The display name is fetched from CoreCtx.Language when the item is built. A code
            /// that CultureInfo rejects gets an empty name.
            /// </summary>
            private sealed class HelpComboItem
            {
                public string Code { get; private set; }

                public string Name { get; private set; }

                internal HelpComboItem(string code)
                {
                    this.Code = code;
                    this.Name = CoreCtx.Language.GetLanguageDisplayName(code);
                }

                public override string ToString()
                {
                    return this.Name;
                }
            }

            /// <summary>
            /// Selects the first item whose Code equals languageCode, compared ordinally and
            /// case-sensitively. If nothing matches, the first item is selected, and an empty combo
            /// is left as it is.
            /// </summary>
            public static void SetSelectedHelpLanguage(ComboBoxWrapper combo, string languageCode)
            {
                if (combo.Count == 0) { return; }

                for (int i = 0; i < combo.Count; i++)
                {
                    if (((HelpComboItem)combo[i]).Code == languageCode)
                    {
                        combo.SelectedIndex = i;
                        return;
                    }
                }

                combo.SelectedIndex = 0;
            }

            /// <summary>
            /// Works like the help version but walks Items with a separate counter. Because the
            /// system-default item sits at index 0, a code with no match falls back to that entry.
            /// </summary>
            public static void SetSelectedGuiLanguage(ComboBoxWrapper combo, string languageCode)
            {
                if (combo.Count == 0) { return; }

                int index = 0;
                foreach (GuiComboItem item in combo.Items)
                {
                    if (item.Code == languageCode)
                    {
                        combo.SelectedIndex = index;
                        return;
                    }
                    index++;
                }

                combo.SelectedIndex = 0;
            }

            /// <summary>
            /// Returns an empty string when nothing is selected; otherwise returns the selected
            /// item's language code.
            /// </summary>
            public static string GetSelectedHelpLanguage(ComboBoxWrapper combo)
            {
                if (combo.SelectedIndex < 0)
                {
                    return string.Empty;
                }
                else
                {
                    return ((HelpComboItem)combo.SelectedItem).Code;
                }
            }

            /// <summary>
            /// Relies on an item being selected, which SetSelectedGuiLanguage ensures on a filled
            /// combo. If the system-default entry is selected, this returns an empty code.
            /// </summary>
            public static string GetSelectedGuiLanguage(ComboBoxWrapper combo)
            {
                return ((GuiComboItem)combo.SelectedItem).Code;
            }

            /// <summary>
            /// Help codes come from the IApkHelpConfigurator service. The combo is sorted by
            /// display name and disabled when no help files are installed.
            /// </summary>
            public static void InitializeHelpLanguageCombo(ComboBoxWrapper combo)
            {
                foreach (string code in ServiceHub.Ptr.Get<IApkHelpConfigurator>(false).GetLanguageCodesOfInstalledHelpFiles())
                {
                    combo.Add(new HelpComboItem(code));
                }

                combo.Sorted = true;
                combo.Enabled = combo.Count > 0;
            }
            #endregion

            #region comboBoxGuiLanguage
            private sealed class GuiComboItem
            {
                public string Code { get; private set; }

                public string Name { get; private set; }

                internal GuiComboItem(string code, string name)
                {
                    this.Code = code;
                    this.Name = name;
                }

                /// <summary>
                /// Stands for the system default UI language. Its code is empty so callers can tell
                /// it apart from a real language.
                /// </summary>
                internal GuiComboItem()
                {
                    this.Code = string.Empty;
                    this.Name = InstallerCenterResx.UseSystemDefaultUILang;
                }

                public override string ToString()
                {
                    return this.Name;
                }
            }

            public static void InitializeGuiLanguageCombo(ComboBoxWrapper combo)
            {
                foreach (string code in CoreCtx.Installer.GetInstalledGuiLanguages())
                {
                    combo.Add(new GuiComboItem(code, CoreCtx.Language.GetLanguageDisplayName(code)));
                }

                // Sorting is switched on and then off: the installed languages are ordered by name
                // once, and the Insert at index 0 keeps the default entry at the top.
                combo.Sorted = true;
                combo.Sorted = false;
                combo.Insert(0, new GuiComboItem());
            }
            #endregion

            #region comboBoxDateCulture
            /// <summary>
            /// Unlike the language setters, a code with no match clears the selection (-1).
            /// GetSelectedCultureCode then returns an empty string, the same code the default item
            /// carries.
            /// </summary>
            public static void SetSelectedCulture(ComboBoxWrapper combo, string cultureCode)
            {
                for (int i = 0; i < combo.Count; i++)
                {
                    if (((CultureComboItem)combo[i]).Code == cultureCode)
                    {
                        combo.SelectedIndex = i;
                        return;
                    }
                }

                combo.SelectedIndex = -1;
            }

            private sealed class CultureComboItem : IComparable<CultureComboItem>, IComparable
            {
                public string Code { get; }

                private string Name { get; }

                public CultureComboItem(CultureInfo cultureInfo)
                {
                    this.Code       = cultureInfo.Name;
                    this.Name       = cultureInfo.DisplayName;
                }

                public CultureComboItem()
                {
                    this.Code       = string.Empty;
                    this.Name       = InstallerCenterResx.UseSystemDefaultCulture;
                }

                /// <summary>
                /// Items with equal codes compare as 0, and the empty-code default item sorts
                /// before any other. Other items are ordered by display name, ignoring case, under
                /// the current culture; for example, the default item against "de-DE" gives -1.
                /// </summary>
                public int CompareTo(CultureComboItem other)
                {
                    if (this.Code == other.Code)
                    {
                        return 0;
                    }
                    else if (this.Code == string.Empty)
                    {
                        return -1;
                    }
                    else
                    {
                        return string.Compare(this.Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
                    }
                }

                public int CompareTo(object obj)
                {
                    return CompareTo((CultureComboItem)obj);
                }

                public override string ToString()
                {
                    return this.Name;
                }
            }

            /// <summary>
            /// Lists each specific culture known to .NET, such as "de-DE" but not the neutral "de",
            /// sorted by display name, then puts the system-default entry at the top.
            /// </summary>
            public static void InitializeCultureCombo(ComboBoxWrapper comboBox)
            {
                foreach (CultureInfo cultureInfo in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                {
                    comboBox.Add(new CultureComboItem(cultureInfo));
                }

                comboBox.Sorted = true;
                comboBox.Sorted = false;
                comboBox.Insert(0, new CultureComboItem());
            }

            public static string GetSelectedCultureCode(ComboBoxWrapper combo)
            {
                if (combo.SelectedItem == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ((CultureComboItem)combo.SelectedItem).Code;
                }
            }
            #endregion
        }

        #region members
        /// <summary>
        /// Stays null until the first EnsureGuiLanguages call and is then reused.
        /// GetInstalledGuiLanguages returns this same list, so a caller that changes it also
        /// changes what MatchGuiLc sees.
        /// </summary>
        private List<string> guiLanguages;
        #endregion
        
        /// <summary>
        /// The neutral language is always installed; another GUI language counts as installed when
        /// a folder of its name beside this assembly holds satellite resources.
        /// </summary>
        private void EnsureGuiLanguages()
        {
            // The scan runs once per instance; later calls return here.
            if (this.guiLanguages != null)
            {
                return;
            }

            this.guiLanguages = new List<string> { LanguageCenter.LcEnglish };

            string folder = Path.GetDirectoryName(typeof(InstallerCenter).Assembly.Location);
            foreach (string directory in Directory.GetDirectories(folder))
            {
                // Each subfolder name is read as a language code, lowercased, so a folder "PL"
                // gives "pl". It counts only if IsGuiLanguage accepts it and the folder holds at
                // least one *.resources.dll.
                string code = Path.GetFileName(directory).ToLower();
                if (code != LanguageCenter.LcEnglish && CoreCtx.Language.IsGuiLanguage(code) && Directory.GetFiles(directory, "*.resources.dll").Length > 0)
                {
                    this.guiLanguages.Add(code);
                }
            }
        }

        /// <summary>
        /// Returns langCode on an exact, case-sensitive match and LcEnglish otherwise. For example,
        /// "pl" comes back unchanged when a pl resource folder was found, while "PL" gives
        /// LcEnglish because the scanned codes are lowercase.
        /// </summary>
        public string MatchGuiLc(string langCode)
        {
            EnsureGuiLanguages();

            if (this.guiLanguages.Any(installedGuiLanguage => installedGuiLanguage == langCode))
            {
                return langCode;
            }
            else
            {
                return LanguageCenter.LcEnglish;
            }
        }

        public IList<string> GetInstalledGuiLanguages()
        {
            EnsureGuiLanguages();
            return this.guiLanguages;
        }
    }
}
