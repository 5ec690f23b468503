/*
 * Replaces the resource manager inside a resx-generated strings class with one that looks a name
 * up first in strings read from a .resx file in the program's base directory, and otherwise asks
 * the class's own manager. The file is read once during injection and held in memory, so later
 * edits to it are not seen until injection runs again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Lets a .resx file beside the program replace strings of a generated strings class (its
    /// own text takes precedence; names it lacks keep the built-in text).
    /// </summary>
    public class ResourceManagerEx : ResourceManager
    {
        readonly ResourceManager m_inner;
        readonly Dictionary<string, string> m_strings;

        ResourceManagerEx(ResourceManager inner, Dictionary<string, string> strings)
        {
            m_inner = inner;
            m_strings = strings;
        }

        /// <summary>Does nothing when the file is not there.</summary>
        public static void InjectCustomResourceManagers(Type resourceClass, string resxFileName)
        {
            // The file is looked up beside the program, not in the current directory, so the
            // result does not depend on where the program was started from.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, resxFileName);
            if (!File.Exists(path))
                return;

            var strings = new Dictionary<string, string>();
            // Non-string entries are skipped, and when a key repeats, the later entry overwrites
            // the earlier one.
            using (var reader = new System.Resources.ResXResourceReader(path))
                foreach (DictionaryEntry entry in reader)
                    if (entry.Value is string text)
                        strings[(string)entry.Key] = text;

            const BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            // The generated ResourceManager property builds the built-in manager into resourceMan
            // on first use, so reading it first keeps that manager as the fallback. Once the field
            // holds the replacement, the property returns the replacement instead.
            var inner = (ResourceManager)resourceClass.GetProperty("ResourceManager", flags).GetValue(null, null);
            resourceClass.GetField("resourceMan", flags).SetValue(null, new ResourceManagerEx(inner, strings));
        }

        public override string GetString(string name) => GetString(name, null);

        public override string GetString(string name, CultureInfo culture) =>
            m_strings.TryGetValue(name, out string text) ? text : m_inner.GetString(name, culture);

        /// <summary>
        /// A name found in the file yields its string even where the built-in resource is some
        /// other object.
        /// </summary>
        public override object GetObject(string name, CultureInfo culture) =>
            m_strings.TryGetValue(name, out string text) ? text : m_inner.GetObject(name, culture);
    }
}
