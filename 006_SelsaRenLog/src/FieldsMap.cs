using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
    /// <summary>
    /// Wraps a collection of Field objects
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class FieldsMap
    {
        /// <summary>
        /// A <code>Field</code> with a key name
        /// </summary>
        [Serializable]
        [Obfuscation(Exclude = true, ApplyToMembers = true)]
        internal sealed class Pair
        {
            private Field m_field;
            private String m_key;

            /// <summary>
            /// Create a new instance with a name and a field value
            /// </summary>
            /// <param name="key">Field name</param>
            /// <param name="field">Field value</param>
            internal Pair(String key, Field field)
            {
                m_key = key;
                m_field = field;
            }

            /// <summary>
            /// Field value
            /// </summary>
            internal Field Field
            {
                get { return m_field; }
            }

            /// <summary>
            /// Field name
            /// </summary>
            internal String Key
            {
                get { return m_key; }
            }
        }

        /// <summary>
        /// Create a new instance from a list of pairs
        /// </summary>
        /// <param name="fields">A list of <code>Pair</code>s</param>
        internal FieldsMap(List<Pair> fields)
        {
            // AsReadOnly wraps the caller's list without copying it, so changes the caller still
            // makes to that list show through this map.
            m_fields = fields.AsReadOnly();
        }

        /// <summary>
        /// Create a new instance from a SQL server data row
        /// </summary>
        /// <param name="row">An <code>IRow</code></param>
        internal FieldsMap(IRow row)
        {
            List<Pair> fields = new List<Pair>();

            // Pairs keep the row's field order, which makes an index refer to the same field in
            // GetKey and GetField.
            foreach (Field f in row)
            {
                // Keys are column names and are not checked for duplicates, so two columns with
                // the same name give two entries.
                fields.Add(new Pair(f.Column.Name, f));
            }

            m_fields = fields.AsReadOnly();
        }

        /// <summary>
        /// Zero-created instance with no name/value pairs contained in it
        /// </summary>
        internal FieldsMap()
        {
            // An empty map has Count 0, and every index lookup on it throws.
            m_fields = new List<Pair>().AsReadOnly();
        }

        /// <summary>
        /// Returns the number of Fields contained in this instance
        /// </summary>
        public int Count
        {
            get
            {
                return m_fields.Count;
            }
        }

        /// <summary>
        /// Returns the <code>i</code>-th field in the collection
        /// </summary>
        /// <param name="i">Index of the field</param>
        /// <returns>The <code>i</code>-th field</returns>
        /// <seealso cref="GetKey"/>
        public Field GetField(int i)
        {
            // Throws ArgumentOutOfRangeException when i is negative or not less than Count.
            return m_fields[i].Field;
        }

        /// <summary>
        /// Returns the <code>i</code>-th key in the collection
        /// </summary>
        /// <param name="i">Index of the field</param>
        /// <returns>The <code>i</code>-th key</returns>
        /// <seealso cref="GetField"/>
        public String GetKey(int i)
        {
            return m_fields[i].Key;
        }

        #region Member data

        /// <summary>
        /// Read-only only through this wrapper; the Field objects inside are the same objects as in
        /// the source row and are not copied.
        /// </summary>
        ReadOnlyCollection<Pair> m_fields;

        #endregion
    }
}
