// Stand-in for Unity's Localization package (UnityEngine.Localization): a localized string names a
// table and an entry, and the stand-in's string tables, filled by the program as the table assets
// would be, hold the text.
using System;
using System.Collections.Generic;

namespace UnityEngine.Localization
{
    [Serializable]
    public class LocalizedString
    {
        [SerializeField]
        private string _table;

        [SerializeField]
        private string _entry;

        public LocalizedString(string p_table, string p_entry)
        {
            _table = p_table;
            _entry = p_entry;
        }

        public string GetLocalizedString() { return StringTables.Get(_table, _entry); }
    }

    public static class StringTables
    {
        private static readonly Dictionary<(string, string), string> s_entries = new Dictionary<(string, string), string>();

        public static void Set(string p_table, string p_entry, string p_text) { s_entries[(p_table, p_entry)] = p_text; }

        public static string Get(string p_table, string p_entry)
        {
            return s_entries.TryGetValue((p_table, p_entry), out var l_text) ? l_text : $"No translation found for '{p_entry}' in {p_table}";
        }
    }
}
