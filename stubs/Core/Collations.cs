// Part of the stand-in for SQL Server: its table of collations (sys.fn_helpcollations with
// COLLATIONPROPERTY(name, 'CollationID') and 'CodePage'), holding the collations the stand-in server's files name.
using System;
using System.Collections.Generic;

namespace SelsaRen.EngineCore
{
    public static class Collations
    {
        private static readonly Dictionary<int, string> s_names = new Dictionary<int, string>
        {
            { 872468488, "SQL_Latin1_General_CP1_CI_AS" },
            { 53256, "Latin1_General_CI_AS" }
        };

        /// <summary>Code pages of the collation families (by name prefix); the rest use 1252.</summary>
        private static readonly KeyValuePair<string, int>[] s_codePages =
        {
            new KeyValuePair<string, int>("Cyrillic", 1251),
            new KeyValuePair<string, int>("Greek", 1253),
            new KeyValuePair<string, int>("Turkish", 1254),
            new KeyValuePair<string, int>("Hebrew", 1255),
            new KeyValuePair<string, int>("Arabic", 1256),
            new KeyValuePair<string, int>("Estonian", 1257),
            new KeyValuePair<string, int>("Vietnamese", 1258),
            new KeyValuePair<string, int>("Thai", 874),
            new KeyValuePair<string, int>("Japanese", 932),
            new KeyValuePair<string, int>("Chinese_PRC", 936),
            new KeyValuePair<string, int>("Korean", 949),
            new KeyValuePair<string, int>("Chinese_Taiwan", 950),
            new KeyValuePair<string, int>("Polish", 1250),
            new KeyValuePair<string, int>("Czech", 1250),
            new KeyValuePair<string, int>("Hungarian", 1250),
            new KeyValuePair<string, int>("Croatian", 1250),
            new KeyValuePair<string, int>("Romanian", 1250),
            new KeyValuePair<string, int>("Slovak", 1250),
            new KeyValuePair<string, int>("Slovenian", 1250),
            new KeyValuePair<string, int>("Albanian", 1250)
        };

        private const int DEFAULT_CODE_PAGE = 1252;

        /// <summary>Adds a collation a file names with its id.</summary>
        public static void Register(string name, int id)
        {
            lock (s_names)
                s_names[id] = name;
        }

        /// <summary>The id of a known collation, else 0.</summary>
        public static int Id(string name)
        {
            lock (s_names)
                foreach (KeyValuePair<int, string> collation in s_names)
                    if (string.Equals(collation.Value, name, StringComparison.OrdinalIgnoreCase))
                        return collation.Key;
            return 0;
        }

        public static string Name(int id)
        {
            lock (s_names)
                return s_names.TryGetValue(id, out string name) ? name : null;
        }

        /// <summary>The code page of a collation's non-Unicode text (1252 for unknown ids).</summary>
        public static int CodePage(int id)
        {
            string name = Name(id);
            if (name != null)
                foreach (KeyValuePair<string, int> family in s_codePages)
                    if (name.StartsWith(family.Key, StringComparison.OrdinalIgnoreCase)
                        || name.StartsWith("SQL_" + family.Key, StringComparison.OrdinalIgnoreCase))
                        return family.Value;
            return DEFAULT_CODE_PAGE;
        }
    }
}
