/*
 * Record made of public fields for one filter condition: a table and a column index, a comparison
 * and a logical operator, and a value or regex. Matching is case-sensitive by default.
 */
using System;
using System.Text.RegularExpressions;

namespace SelsaRen.Log.Classes.Auditing
{
    [Serializable]
    public class RowFieldComparisonItem
    {
        public bool matchCase = true;

        public int column;

        public DmlFilterFieldComparisonOperator comparisonOp;

        public DmlFilterFieldLogicalOperator logicalOp;

        public Regex regex;

        public int table;

        public bool useRegex;

        public string value = string.Empty;
    }
}
