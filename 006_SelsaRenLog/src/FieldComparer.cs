using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SelsaRen.Log
{
    /// <summary>
    /// Class specifying comparison rules
    /// </summary>
    [Serializable]
    public class FieldComparer
    {
        #region private member

        /// <summary>
        /// Only the parameterless constructor creates this list; an instance built from a
        /// comparison item leaves it null until Conditions is set.
        /// </summary>
        private List<FieldComparer> m_conditions;

        #endregion
        /// <summary>
        /// Creates a comparer from a row field comparison item.
        /// </summary>
        public FieldComparer(RowFieldComparisonItem rowFieldComparisonItem)
        {
            // This constructor copies all eight settings but sets neither the nested conditions
            // nor HasBeenInitialized, which stays false.
            Column = rowFieldComparisonItem.column;
            ComparisonOp = rowFieldComparisonItem.comparisonOp;
            LogicalOp = rowFieldComparisonItem.logicalOp;
            MatchCase = rowFieldComparisonItem.matchCase;
            // The compiled regex is taken as given and is not rebuilt from Value here, so the two
            // can disagree.
            Regex = rowFieldComparisonItem.regex;
            Table = rowFieldComparisonItem.table;
            UseRegex = rowFieldComparisonItem.useRegex;
            Value = rowFieldComparisonItem.value;
        }

        /// <summary>
        /// Parametersless constructor.
        /// </summary>
        public FieldComparer()
        {
            m_conditions = new List<FieldComparer>();
            // Starts false; the comparable forms below are meant to be filled in later, before
            // matching.
            HasBeenInitialized = false;
        }

        /// <value>Indicates whether matching against <see cref="Value"/> should be case sensitive. Only applicable for
        /// comparisons against constant values and not for comparisons against other columns.</value>
        public Boolean MatchCase
        {
            get;
            set;
        }

        /// <value>Indicates whether to use the value of <see cref="Value"/> as a regular expression in order to
        /// match column values. Only applicable for comparisons against constant values and not for comparisons
        /// against other columns.</value>
        public Boolean UseRegex
        {
            get;
            set;
        }

        /// <value>Comparison operation to perform</value>
        public DmlFilterFieldComparisonOperator ComparisonOp
        {
            get;
            set;
        }

        /// <value>Logical operator to use when <see cref="ComparisonOp"/> is a logical operator</value>
        public DmlFilterFieldLogicalOperator LogicalOp
        {
            get;
            set;
        }

        /// <value>Specifies either the column to match or the column to match against when <see cref="Value"/>
        /// is null. Columns are in ascending order in the order in which they were added or they occur in the
        /// data row. A value of 0 means that this argument is disabled</value>
        public int Column
        {
            get;
            set;
        }

        /// <value>Specifies either the table in the row represented by <see cref="Column"/> to match or the
        /// table in the row represented by <see cref="Column"/> to match against when <see cref="Value"/>
        /// is null. Tables are in ascending order in the order in which they were added to the
        /// queries. A value of 0 means that this argument is disabled</value>
        public int Table
        {
            get;
            set;
        }

        /// <value>The set of nested conditions; setting <see langword="null"/> yields an empty set</value>
        public List<FieldComparer> Conditions
        {
            get
            {
                return m_conditions;
            }
            set
            {
                if (value == null)
                {
                    // Swapping null for an empty list means callers can iterate Conditions without
                    // a null check after any assignment.
                    m_conditions = new List<FieldComparer>();
                }
                else
                {
                    // A non-null list is kept by reference, so later changes the caller makes to
                    // it show up in this condition.
                    m_conditions = value;
                }
            }
        }

        /// <value>Compiled regex representing expression <see cref="Value"/></value>
        public Regex Regex { get; set; }

        /// <value>The value to compared against if not <see langword="null"/> (value
        /// semantics). Otherwise a comparison is made against another field (reference
        /// semantics)</value>
        public String Value { get; set; }

        /// <summary>
        /// Indicates whether the condition has been properly initialized
        /// </summary>
        internal bool HasBeenInitialized
        {
            get;
            set;
        }

        /// <summary>
        /// Array of bytes representing the compared value converted to a byte array
        /// </summary>
        internal Byte[] ComparableByteArray
        {
            get;
            set;
        }

        /// <summary>
        /// Value of the field converted to and IComparable type in order to compare it with <code>Value</code>
        /// </summary>
        internal IComparable ComparableValue
        {
            get;
            set;
        }

    }
}
