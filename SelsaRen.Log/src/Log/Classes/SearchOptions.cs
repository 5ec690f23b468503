using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SelsaRen.Log.Classes.Auditing;

// Ported from the older GUI tree (Log/Gui/GuiOptions.cs); the selected columns are the grid's OutputColumns.
namespace SelsaRen.Log.Classes
{
    /// <summary>
    /// Contains search options
    /// </summary>
    public class SearchOptions : IEquatable<SearchOptions>
    {
        /// <summary>
        /// True if there is a problem with regular expression, otherwise false.
        /// </summary>
        public bool RegularExpressionWarning
        {
            get;
            private set;
        }

        #region private fields
        /// <summary>
        /// The string or regular expression string to find
        /// </summary>
        private string m_findExpression = null;

        /// <summary>
        /// True if search is case sensitive, otherwise false.
        /// </summary>
        private bool m_isMatchCase;

        /// <summary>
        /// True if search must match whole word, otherwise false.
        /// </summary>
        private bool m_isMatchWholeWord;

        /// <summary>
        /// True if the search uses regular expressions, otherwise false. 
        /// </summary>
        private bool m_isRegularExpressionSearch;

        /// <summary>
        /// True if all previous positions of the search text must be specified, otherwise false. 
        /// </summary>
        private bool m_isSearchUp;

        /// <summary>
        /// Regular expression parsed from the FindWhat string, or null if the expression contains errors 
        /// or IsRegularExpressionSearch is not set to true.
        /// </summary>
        private Regex m_regExp;
        #endregion

        #region constructors
        /// <summary>
        /// A regular expression that fails to compile sets RegularExpressionWarning and leaves
        /// RegExp null. Callers should check the flag before using RegExp.
        /// </summary>
        internal SearchOptions(bool isRegularExpressionSearch, bool isMatchWholeWord, bool isMatchCase, bool isSearchUp,
            string findExpression, IEnumerable<OutputColumn> selectedColumns)
        {
            IsRegularExpressionSearch = isRegularExpressionSearch;
            IsMatchWholeWord = isMatchWholeWord;
            IsMatchCase = isMatchCase;
            IsSearchUp = isSearchUp;
            FindExpression = findExpression;
            SelectedColumns = selectedColumns;
            RegularExpressionWarning = false;

            if (isRegularExpressionSearch)
            {
                try
                {
                    // The pattern is built from findExpression as passed in, not from the
                    // upper-cased FindExpression getter. Leading asterisks are trimmed because a
                    // pattern starting with a quantifier throws ArgumentException. For example,
                    // "*abc" becomes "abc". A null findExpression here throws
                    // NullReferenceException, which is not caught.
                    m_regExp = new Regex(findExpression.TrimStart(new char[] { '*' }));
                }
                catch (System.ArgumentException)
                {
                    RegularExpressionWarning = true;
                }
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets FindExpression
        /// </summary>
        public string FindExpression
        {
            get
            {
                // Without match case the upper-invariant form is returned so comparisons can
                // ignore case. FindWhat returns the text as typed.
                return IsMatchCase ? m_findExpression : m_findExpression.ToUpperInvariant();
            }
            set
            {
                m_findExpression = value;
            }
        }

        /// <summary>
        /// Gets FindWhat
        /// </summary>
        public string FindWhat
        {
            get
            {
                return m_findExpression;
            }
            set
            {
                m_findExpression = value;
            }
        }

        /// <summary>
        /// True if search is case sensitive, otherwise false.
        /// </summary>
        public bool IsMatchCase
        {
            get
            {
                return m_isMatchCase;
            }
            set
            {
                m_isMatchCase = value;
            }
        }

        /// <summary>
        /// True if search must match whole word, otherwise false.
        /// </summary>
        public bool IsMatchWholeWord
        {
            get
            {
                return m_isMatchWholeWord;
            }
            set
            {
                m_isMatchWholeWord = value;
            }
        }

        /// <summary>
        /// True if the search uses regular expressions, otherwise false. 
        /// </summary>
        public bool IsRegularExpressionSearch
        {
            get
            {
                return m_isRegularExpressionSearch;
            }
            set
            {
                m_isRegularExpressionSearch = value;
            }
        }

        /// <summary>
        /// True if IsSearchUp all previous positions of the search text must be specified, otherwise false. 
        /// </summary>
        public bool IsSearchUp
        {
            get
            {
                return m_isSearchUp;
            }
            set
            {
                m_isSearchUp = value;
            }
        }

        /// <summary>
        /// Gets RegExp
        /// </summary>
        public Regex RegExp
        {
            get
            {
                return m_regExp;
            }
        }

        /// <summary>
        /// Gets SelectedColumns
        /// </summary>
        public IEnumerable<OutputColumn> SelectedColumns
        {
            get;
            private set;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Used in Log find-next search. If not equal to another, it means that a new search should be executed.
        /// </summary>
        /// <param name="otherOptions"></param>
        /// <returns></returns>
        public bool Equals(SearchOptions otherOptions)
        {
            // RegExp and SelectedColumns are not compared, so a change only in the selected
            // columns does not start a new search. A null argument throws.
            if (FindExpression == otherOptions.FindExpression &&
                FindWhat == otherOptions.FindWhat &&
                IsMatchCase == otherOptions.IsMatchCase &&
                IsMatchWholeWord == otherOptions.IsMatchWholeWord &&
                IsRegularExpressionSearch == otherOptions.IsRegularExpressionSearch &&
                IsSearchUp == otherOptions.IsSearchUp)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
