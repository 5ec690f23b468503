/*
 * Holds one row-field filter condition: table and column indexes, a comparison operator and a
 * logical operator, and a value compared literally or as a regular expression, with optional case
 * matching. It can also hold nested sub-conditions.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Auditing;

[Serializable]
public class FieldComparer {
    private List<FieldComparer> m_conditions;

    /// <summary>
    /// Chains to the parameterless constructor first, so the conditions list exists before the
    /// item's fields are copied over.
    /// </summary>
    public FieldComparer(RowFieldComparisonItem rowFieldComparisonItem) : this() {
        Column = rowFieldComparisonItem.column;
        ComparisonOp = rowFieldComparisonItem.comparisonOp;
        LogicalOp = rowFieldComparisonItem.logicalOp;
        MatchCase = rowFieldComparisonItem.matchCase;
        Regex = rowFieldComparisonItem.regex;
        Table = rowFieldComparisonItem.table;
        UseRegex = rowFieldComparisonItem.useRegex;
        Value = rowFieldComparisonItem.value;
    }

    public FieldComparer() {
        m_conditions = [];
        HasBeenInitialized = false;
    }

    public int Column { get; set; }

    /// <summary>
    /// Internal comparable forms of the value, kept alongside the HasBeenInitialized flag that the
    /// constructors set to false.
    /// </summary>
    internal byte[] ComparableByteArray { get; set; }

    internal System.IComparable ComparableValue { get; set; }

    public DmlFilterFieldComparisonOperator ComparisonOp { get; set; }

    /// <summary>
    /// Assigning null stores a new empty list, so Conditions is never null after construction.
    /// </summary>
    public List<FieldComparer> Conditions {
        get => m_conditions;
        set {
            if (value == null) {
                m_conditions = [];
                return;
            }

            m_conditions = value;
        }
    }

    internal bool HasBeenInitialized { get; set; }

    public DmlFilterFieldLogicalOperator LogicalOp { get; set; }

    public bool MatchCase { get; set; }

    public Regex Regex { get; set; }

    public int Table { get; set; }

    public bool UseRegex { get; set; }

    public string Value { get; set; }
}
