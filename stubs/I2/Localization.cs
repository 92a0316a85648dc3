// Stand-in for I2 Localization: terms and their translations come from the data file
// Resources/I2Languages.txt (a header "Term<TAB>English<TAB>Chinese", then one term a line).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static List<string> languages;
        static Dictionary<string, string[]> terms;
        static string current;

        static void Init()
        {
            if (terms != null) return;
            terms = new Dictionary<string, string[]>();
            string[] lines = File.ReadAllLines(Path.Combine(Engine.ResourcesPath, "I2Languages.txt"));
            string[] head = lines[0].Split('\t');
            languages = new List<string>(head);
            languages.RemoveAt(0);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split('\t');
                if (cells.Length > 1) terms[cells[0]] = cells;
            }
            string system = Application.systemLanguage.ToString().StartsWith("Chinese") ? "Chinese" : Application.systemLanguage.ToString();
            current = languages.Contains(system) ? system : languages[0];
        }

        public static string CurrentLanguage
        {
            get { Init(); return current; }
            set
            {
                Init();
                if (!languages.Contains(value) || value == current) return;
                current = value;
                foreach (GameObject go in Engine.Live())
                    foreach (Localize l in go.GetComponents<Localize>()) l.OnLocalize();
            }
        }

        public static bool HasLanguage(string language, bool initialized = true, bool skipDisabled = true)
        {
            Init();
            return language != null && languages.Contains(language);
        }

        /// <summary>The term's text in the current language, or null when the term is unknown.</summary>
        public static string GetTermTranslation(string term, bool fixForRTL = true, int maxLineLengthForRTL = 0)
        {
            // fixForRTL and maxLineLengthForRTL are ignored here, whereas I2 uses them to reshape
            // right-to-left text.
            Init();
            if (term == null || !terms.TryGetValue(term, out string[] cells)) return null;
            int i = languages.IndexOf(current) + 1;
            return i < cells.Length && cells[i].Length > 0 ? cells[i] : null;
        }
    }

    /// <summary>Shows its term's translation on the UILabel beside it, and again on a language change.</summary>
    public class Localize : MonoBehaviour
    {
        public string Term;

        void Start() => OnLocalize();

        public void SetTerm(string primary) => SetTerm(primary, null);
        public void SetTerm(string primary, string secondary)
        {
            // The secondary term is dropped; in I2 it names a secondary asset such as the font to
            // apply.
            Term = primary;
            OnLocalize();
        }

        public void OnLocalize()
        {
            // Only a UILabel gets the text, whereas I2 also localizes other targets such as Unity
            // UI Text.
            UILabel label = GetComponent<UILabel>();
            string text = LocalizationManager.GetTermTranslation(Term);
            if (label != null && text != null) label.text = text;
        }
    }
}
