// Stand-in for I2 Localization (namespace I2.Loc), a Unity package that no registry here serves.
// It translates from Localization.csv, which ships beside the program: the header is "Term" and
// then the languages' English names, each row a term and its translations, plain comma-separated
// values without quotes.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static List<string> languages;
        private static Dictionary<string, string[]> translations;
        private static string currentLanguage;

        /// <summary>
        /// The English name of the language in use; the table's first language until set.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                Load();
                return currentLanguage;
            }
            set
            {
                Load();
                currentLanguage = value;
            }
        }

        /// <summary>
        /// Every language of the table is enabled, so skipDisabled changes nothing.
        /// </summary>
        public static List<string> GetAllLanguages(bool skipDisabled = true)
        {
            Load();
            return new List<string>(languages);
        }

        /// <summary>
        /// The term in the current language, or null for a term the table lacks.
        /// </summary>
        public static string GetTranslation(string term)
        {
            Load();

            if (!translations.TryGetValue(term, out string[] values))
            {
                return null;
            }

            return values[languages.IndexOf(currentLanguage)];
        }

        public static string GetTermTranslation(string term)
        {
            return GetTranslation(term);
        }

        /// <summary>
        /// Reads the table on first use, once.
        /// </summary>
        private static void Load()
        {
            if (translations != null)
            {
                return;
            }

            string[] lines = File.ReadAllLines(AppContext.BaseDirectory + "Localization.csv");
            string[] header = lines[0].Split(',');
            languages = new List<string>(header[1..]);
            currentLanguage = languages[0];

            translations = new Dictionary<string, string[]>();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                translations[cells[0]] = cells[1..];
            }
        }
    }
}
