// Stand-in for the I2 Localization plug-in (I2.Loc): one source read from the game's own terms file,
// Resources/I2Languages.tsv (a Key column, then one column a language), the current language, and
// lookups that fall back to the first language where a cell is empty. Not I2's code: written from
// the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace I2.Loc
{
    public enum eTermType { Text }

    public class TermData
    {
        public string Term;
        public eTermType TermType;
        public string[] Languages;
    }

    public class LanguageSourceData
    {
        public List<string> Languages = new List<string>();
        public List<TermData> Terms = new List<TermData>();

        public static LanguageSourceData Read(string path)
        {
            var lines = File.ReadAllLines(path).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToList();
            var source = new LanguageSourceData { Languages = lines[0].Skip(1).ToList() };
            foreach (var l in lines.Skip(1))
                source.Terms.Add(new TermData { Term = l[0], Languages = Enumerable.Range(1, source.Languages.Count).Select(i => i < l.Length ? l[i] : "").ToArray() });
            return source;
        }

        public TermData GetTermData(string term) { return Terms.FirstOrDefault(t => t.Term == term); }
        public bool ContainsTerm(string term) { return GetTermData(term) != null; }

        public TermData AddTerm(string term, eTermType termType)
        {
            var data = new TermData { Term = term, TermType = termType, Languages = new string[Languages.Count] };
            Terms.Add(data);
            return data;
        }
    }

    public static class LocalizationManager
    {
        public static List<LanguageSourceData> Sources = new List<LanguageSourceData>();
        static string current = "";

        public static void UpdateSources()
        {
            if (Sources.Count == 0) Sources.Add(LanguageSourceData.Read(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.tsv")));
        }

        /// <summary>A name that no source has (such as "" for auto-detect) reads the first language.</summary>
        public static string CurrentLanguage
        {
            get { UpdateSources(); return Sources[0].Languages.Contains(current) ? current : Sources[0].Languages[0]; }
            set { current = value; }
        }

        public static string GetTranslation(string Term)
        {
            UpdateSources();
            var data = Sources[0].GetTermData(Term);
            if (data == null) return null;
            var text = data.Languages[Math.Max(0, Sources[0].Languages.IndexOf(CurrentLanguage))];
            return string.IsNullOrEmpty(text) ? data.Languages[0] : text.Replace("\\n", "\n");
        }

        public static string GetTermTranslation(string Term) { return GetTranslation(Term); }
    }
}
