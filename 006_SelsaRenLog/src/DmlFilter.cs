using System;using System.Globalization;using System.CodeDom.Compiler;using System.ComponentModel;using System.Diagnostics;using System.Collections.Generic;using System.Linq;using System.Text.RegularExpressions;
using Microsoft.SqlServer.Server;

namespace SelsaRen.Log
{
    /// <summary>
    /// Operator inside where function of filtering tool
    /// </summary>
    public enum DmlFilterFieldComparisonOperator
    {
        /// <summary>
        /// Equal to
        /// </summary>
        Equal = 20050530,
        /// <summary>
        /// Not equal to
        /// </summary>
        NotEqual = 20050531,
        /// <summary>
        /// Greater than
        /// </summary>
        GreaterThan = 20050532,
        /// <summary>
        /// Less than
        /// </summary>
        LessThan = 20050533,
        /// <summary>
        /// Greater than or equal to
        /// </summary>
        GreaterThanOrEqual = 20050534,
        /// <summary>
        /// Less than or equal to
        /// </summary>
        LessThanOrEqual = 20050535,
        /// <summary>
        /// Like operator
        /// </summary>
        Like = 20050536,
		/// <summary>
		/// Is null
		/// </summary>
		IsNull = 20050537
    }

    /// <summary>
    /// Logical operator inside filter portion of a filter setting for filtering library
    /// </summary>
    public enum DmlFilterFieldLogicalOperator
    {
        /// <summary>
        /// Logical and
        /// </summary>
        And = 20050530,
        /// <summary>
        /// Logical or
        /// </summary>
        Or = 20050531
    }   
}
