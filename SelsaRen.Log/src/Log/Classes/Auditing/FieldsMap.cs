/*
 * Holds an ordered, read-only list of key and field pairs, which callers read by index through
 * Count, GetField and GetKey. A map can be built from a supplied pair list, from a row, or empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Log.Classes.Auditing
{
    [Serializable]
    public sealed class FieldsMap {
        [Serializable]
        internal sealed class Pair {
            internal Pair(string key, SelsaRen.Log.Field field) {
                this.Key = key;
                this.Field = field;
            }

            internal SelsaRen.Log.Field Field {
                get;
            }

            internal string Key {
                get;
            }
        }

        ReadOnlyCollection<Pair> m_fields;

        /// <summary>
        /// Wraps the caller's list instead of copying it, so later changes to that list show
        /// through the map.
        /// </summary>
        internal FieldsMap(List<Pair> fields) {
            this.m_fields = fields.AsReadOnly ();
        }

        internal FieldsMap(SelsaRen.Engine.IRow row) {
            List<Pair> fields = new List<Pair> ();
            foreach (SelsaRen.Log.Field f in row) {
                // Each field is keyed by its column name, in row order, and duplicate names stay
                // as separate pairs.
                fields.Add (new Pair (f.Column.Name, f));
            }
            this.m_fields = fields.AsReadOnly ();
        }

        internal FieldsMap() => this.m_fields = new List<Pair> ().AsReadOnly ();

        public int Count => this.m_fields.Count;

        /// <summary>
        /// The index must be in 0 to Count-1, or the read-only collection throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public SelsaRen.Log.Field GetField(int i) => this.m_fields[i].Field;

        public string GetKey(int i) => this.m_fields[i].Key;
    }
}
