/*
 * Holds one serializable DML filter condition: a value, table and column numbers, comparison and
 * logical operators, and optional regex matching.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Log
{
    /// <summary>
    /// DML filter row item
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class RowFieldComparisonItem
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string value = string.Empty;
        public int table;
        public int column;
        /// <summary>
        /// Defaults to true until a caller clears it.
        /// </summary>
        public bool matchCase = true;
        public DmlFilterFieldComparisonOperator comparisonOp;
        public DmlFilterFieldLogicalOperator logicalOp;
        public bool useRegex;
        public Regex regex;
    }
}
