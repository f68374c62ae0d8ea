/*
 * Stand-in for the Smart Localization asset (namespace SmartLocalization): LanguageManager reads
 * the game's language files, Language.{code}.xml (name/value pairs in the .resx layout) from the
 * program's folder. English is loaded first; asking for a language without a file logs an error
 * and keeps the current one. A key that the file lacks gives null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode, englishName;
    }

    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        public static string Folder = AppContext.BaseDirectory;

        public static LanguageManager Instance => instance ?? (instance = new LanguageManager());

        LanguageManager() { ChangeLanguage("en"); }

        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        public List<SmartCultureInfo> GetSupportedLanguages() =>
            Directory.GetFiles(Folder, "Language.*.xml").Select(f => Path.GetFileNameWithoutExtension(f).Substring("Language.".Length))
                .OrderBy(c => c, StringComparer.Ordinal).Select(c => new SmartCultureInfo { languageCode = c, englishName = c }).ToList();

        public bool IsLanguageSupported(string code) => code != null && File.Exists(FileOf(code));

        static string FileOf(string code) => Path.Combine(Folder, "Language." + code + ".xml");

        public void ChangeLanguage(string code)
        {
            if (!IsLanguageSupported(code))
            {
                Debug.LogError("LanguageManager: language '" + code + "' is not supported");
                return;
            }
            if (CurrentlyLoadedCulture != null && CurrentlyLoadedCulture.languageCode == code) return;
            texts = XDocument.Load(FileOf(code)).Root.Elements("data")
                .ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
            CurrentlyLoadedCulture = new SmartCultureInfo { languageCode = code, englishName = code };
        }

        public string GetTextValue(string key) => key != null && texts.TryGetValue(key, out var v) ? v : null;
    }
}
