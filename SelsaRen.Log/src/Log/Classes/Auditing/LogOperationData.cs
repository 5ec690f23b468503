/*
 * Holds one operation's output values keyed by OutputColumn, plus a flag marking it as DML.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Log.Classes.Auditing
{
    [Serializable]
    public class LogOperationData
    {
        public LogOperationData() => Columns = new Dictionary<OutputColumn, string>();

        public Dictionary<OutputColumn, string> Columns { get; set; }
        public bool DmlOperation { get; set; }

        public string this[OutputColumn column]
        {
            // A column that was never set throws KeyNotFoundException, so check ContainsKey first.
            get => Columns[column];
            // Adds the column if it is missing and overwrites it otherwise.
            set => Columns[column] = value;
        }

        public bool ContainsKey(OutputColumn column)
            => Columns.ContainsKey(column);
    }
}
