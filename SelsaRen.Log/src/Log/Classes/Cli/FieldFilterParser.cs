/*
 * Turns command-line field filter strings into trees of FieldComparer objects, checking each table
 * and column name against a Database. FieldFilterParse runs one recursive-descent pass per string
 * through ParseSyntax. ParseSyntax handles parentheses and AND/OR, and hands each comparison to
 * ParseExpression. ParseExpression calls ParseObjectName (built on ParseQualifier and ParseName),
 * then ParseOperator, then ParseValue. All steps share one character index passed by reference,
 * and each leaves it at a known place, so whether a caller increments it afterwards or uses
 * continue decides which character is read next. The database is stored for the whole call, and a
 * failing step returns false up the chain, usually after recording a message in ParseError.
 */
namespace SelsaRen.Log.Classes.Cli
{
    using SelsaRen.Engine;
    using SelsaRen.Log.Classes.Auditing;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Class for field filters parsing
    /// </summary>
    public class FieldFilterParser
    {
        /// <summary>
        /// Parser states: ParseSyntax uses ReadChar and ReadSyntax, ParseExpression uses
        /// ReadObjectName, ReadOperator and ReadValue, and ParseName uses ReadChar and
        /// ReadEscapeChar.
        /// </summary>
        private enum ParseFieldsFilterState
        {
            ReadSyntax,
            ReadExpression,
            ReadObjectName,
            ReadQualifier,
            ReadName,
            ReadEscapeChar,
            ReadChar,
            ReadOperator,
            ReadValue,
        }

        /// <summary>
        /// Only space, tab and newline count as whitespace between tokens; any other character is
        /// significant.
        /// </summary>
        private char[] m_ignoredChars = { ' ', '\t', '\n' };
        /// <summary>
        /// Filled by the parse step that rejected the input and read through ParseError after
        /// FieldFilterParse returns null.
        /// </summary>
        private string m_parseError = string.Empty;
        /// <summary>
        /// Serves both as the spelling matched in ParseOperator (after upper-casing the input) and
        /// as the operator string that GetComparisonOperator maps to Like.
        /// </summary>
        private const string OPERATOR_LIKE = "LIKE";
        /// <summary>
        /// Set at the start of each FieldFilterParse call and used by ParseSyntax to resolve table
        /// and column names.
        /// </summary>
        private Database m_database;

        public string ParseError
        {
            get { return m_parseError; }
        }

        /// <summary>
        /// Parses field filters defined via "UI -> CLI"
        /// </summary>
        /// <param name="fieldFilter">Field filter</param>
        /// <param name="projectDatabase">Database for filters processing</param>
        /// <returns>Returns field filters</returns>
        public FieldComparer[] FieldFilterParse(string[] fieldFilter, Database projectDatabase)
        {
            // Each input string gives one FieldComparer in the result, in the same order. A null
            // array throws at the foreach.
            m_database = projectDatabase;
            List<FieldComparer> listFieldFilters = new List<FieldComparer>();
            foreach (var filter in fieldFilter)
            {
                FieldComparer fieldFilterComparer = new FieldComparer();
                // This root comparer is kept only if the filter does not start with a group;
                // otherwise ParseSyntax replaces it through the ref parameter.
                fieldFilterComparer.LogicalOp = DmlFilterFieldLogicalOperator.Or;
                int i = 0;
                // Each filter starts at index 0 with its own comparer; an empty or whitespace-only
                // filter still yields a comparer with no table or column set.
                if (ParseSyntax(filter, ref i, ref fieldFilterComparer) == false)
                {
                    // One bad filter discards the whole batch, including filters that parsed
                    // earlier.
                    return null;
                }
                listFieldFilters.Add(fieldFilterComparer);
            }
            return listFieldFilters.ToArray();
        }

        /// <summary>
        /// Maps the operator text produced by ParseOperator to the comparison enum; any other text
        /// throws ArgumentException.
        /// </summary>
        private static DmlFilterFieldComparisonOperator GetComparisonOperator(string op)
        {
            switch (op)
            {
                case ">":
                    return DmlFilterFieldComparisonOperator.GreaterThan;
                case "<":
                    return DmlFilterFieldComparisonOperator.LessThan;
                case "=":
                    return DmlFilterFieldComparisonOperator.Equal;
                case ">=":
                    return DmlFilterFieldComparisonOperator.GreaterThanOrEqual;
                case "<=":
                    return DmlFilterFieldComparisonOperator.LessThanOrEqual;
                case "<>":
                    return DmlFilterFieldComparisonOperator.NotEqual;
                case OPERATOR_LIKE:
                    return DmlFilterFieldComparisonOperator.Like;
                default:
                    throw new ArgumentException("Wrong parameter value for argument", "op");
            }
        }

        /// <summary>
        /// Linear scan: returns true when c equals any character in stopChars.
        /// </summary>
        private static bool InStopParseCharList(char c, char[] stopChars)
        {
            foreach (var stopChar in stopChars)
            {
                if (c == stopChar)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies characters into resultName until a stop character or the end of the text, and
        /// leaves index on that stop character so the caller can see what ended the name.
        /// </summary>
        private static bool ParseName(string fieldFilter, ref int index, out string resultName, char[] stopChars)
        {
            string strParse = string.Empty;
            while (index < fieldFilter.Length)
            {
                char c = fieldFilter[index];
                // Because state is set to ReadChar for every character, a backslash is kept as a
                // normal character and any stop character ends the name.
                ParseFieldsFilterState state = ParseFieldsFilterState.ReadChar;
                if (c == '\\')
                {
                    if (state == ParseFieldsFilterState.ReadChar)
                    {
                        strParse += c.ToString();
                    }
                    else
                    {
                        state = ParseFieldsFilterState.ReadEscapeChar;
                    }
                }
                else if (InStopParseCharList(c, stopChars))
                {
                    if (state == ParseFieldsFilterState.ReadChar)
                    {
                        break;
                    }
                    else
                    {
                        strParse += c.ToString();
                        state = ParseFieldsFilterState.ReadChar;
                    }
                }
                else
                {
                    strParse += c.ToString();
                }
                // A stop character never reaches this increment, so it is left for the caller to
                // consume.
                index++;
            }
            // Always succeeds; an empty name comes back when the first character is already a stop
            // character.
            resultName = strParse;
            return true;
        }

        /// <summary>
        /// Reads either a bracketed name such as "[My Table]", which may contain spaces, dots and
        /// quotes, or a bare name ending at one of the stop characters below.
        /// </summary>
        private static bool ParseQualifier(string fieldFilter, ref int index, out string resultName)
        {
            bool parserSessionOn = true;
            bool parseResult = false;
            bool parseQualifierBracketOpen = false;
            resultName = string.Empty;
            while (index < fieldFilter.Length && parserSessionOn)
            {
                char c = fieldFilter[index];
                // Only after '[' does the bracket branch read a name up to ']'.
                if (c == '[')
                {
                    parseQualifierBracketOpen = true;
                }
                else if (c == ']')
                {
                    // A ']' with no open bracket is skipped.
                    if (parseQualifierBracketOpen)
                    {
                        parseQualifierBracketOpen = false;
                        parserSessionOn = false;
                    }
                }
                else if (parseQualifierBracketOpen)
                {
                    // ParseName stops on the ']', and continue lets the next pass close the
                    // bracket; the increment after the close then steps past ']'.
                    parseResult = ParseName(fieldFilter, ref index, out resultName, new char[] { ']' });
                    continue;
                }
                else
                {
                    // A bare name needs no brackets; it also ends at '=' or a quote, so
                    // "t.col='x'" splits correctly.
                    parseResult = ParseName(fieldFilter, ref index, out resultName, new char[] { '=', ' ', '.', '[', ']', ')', '(', '\'' });
                    return parseResult;
                }
                index++;
            }
            // False when the text ends first or the brackets hold nothing, as in "[]".
            return parseResult;
        }

        /// <summary>
        /// Instance counterpart of InStopParseCharList, testing against m_ignoredChars.
        /// </summary>
        private bool InIgnoreParseCharList(char c)
        {
            foreach (var ignoredChar in m_ignoredChars)
            {
                if (c == ignoredChar)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Parses one comparison such as "Table.Column = 'value'" into its four parts, skipping
        /// whitespace between them. On success index is just past the value's closing quote.
        /// </summary>
        private bool ParseExpression(string fieldFilter, ref int index, out string tableName, out string columnName, out string op, out string value)
        {
            bool parserSessionOn = true;
            bool parseResult = false;
            tableName = string.Empty;
            columnName = string.Empty;
            value = string.Empty;
            op = string.Empty;
            ParseFieldsFilterState state = ParseFieldsFilterState.ReadObjectName; ;
            while (index < fieldFilter.Length && parserSessionOn)
            {
                char c = fieldFilter[index];
                if (!InIgnoreParseCharList(c))
                {
                    // ParseObjectName leaves index on the character after the column name, so
                    // continue avoids skipping it; that character may already be the operator, as
                    // in "t.c='1'".
                    if (state == ParseFieldsFilterState.ReadObjectName)
                    {
                        parseResult = ParseObjectName(fieldFilter, ref index, out tableName, out columnName);
                        if (parseResult == false)
                        {
                            return false;
                        }
                        state = ParseFieldsFilterState.ReadOperator;
                        continue;
                    }
                    else if (state == ParseFieldsFilterState.ReadOperator)
                    {
                        // ParseOperator leaves index on the operator's last character, or on the
                        // whitespace after LIKE, and the increment below steps past it.
                        if (ParseOperator(fieldFilter, ref index, out op) == false)
                        {
                            m_parseError = string.Format(Properties.CliStrings.FieldFilterParserWrongOperator, op, fieldFilter);
                            return false;
                        }
                        state = ParseFieldsFilterState.ReadValue;
                    }
                    else if (state == ParseFieldsFilterState.ReadValue)
                    {
                        // ParseValue starts on a non-whitespace character and must find a quote
                        // there.
                        parseResult = ParseValue(fieldFilter, ref index, out value);
                        return parseResult;
                    }
                }
                index++;
            }
            // The text ended before the value: the operator or the quoted value is missing.
            m_parseError = op.Length == 0
                ? string.Format(Properties.CliStrings.FieldFilterParserWrongOperator, op, fieldFilter)
                : string.Format(Properties.CliStrings.FieldFilterParserValueFormatWrong, value, fieldFilter);
            return false;
        }

        /// <summary>
        /// Reads "table.column", where either part may be bracketed. The table part is stored
        /// first; after a dot the column is read and its result is returned directly.
        /// </summary>
        private bool ParseObjectName(string fieldFilter, ref int index, out string tableName, out string columnName)
        {
            bool parserSessionOn = true;
            bool dotFlag = false;

            tableName = string.Empty;
            columnName = string.Empty;
            while (index < fieldFilter.Length && parserSessionOn)
            {
                char c = fieldFilter[index];
                if (!InIgnoreParseCharList(c))
                {
                    if (c == '.')
                    {
                        dotFlag = true;
                    }
                    else
                    {
                        if (dotFlag)
                        {
                            // A dot has been seen, so this qualifier is the column and ends the
                            // object name.
                            return ParseQualifier(fieldFilter, ref index, out columnName);
                        }
                        else
                        {
                            // If the qualifier consumed nothing, for example because the character
                            // is '=' or '(', there is no table name and the expression is
                            // rejected.
                            int start = index;
                            ParseQualifier(fieldFilter, ref index, out tableName);
                            if (index == start)
                            {
                                return false;
                            }
                            continue;
                        }
                    }
                }
                index++;
            }
            // The text ended before a column was read, as in "t." or "t".
            return false;
        }

        /// <summary>
        /// Reads one of =, &lt;, &gt;, &lt;=, &gt;=, &lt;&gt; or LIKE, starting at a non-whitespace
        /// character. For example "&lt;= '5'" returns "&lt;=" with index on '='.
        /// </summary>
        private bool ParseOperator(string fieldFilter, ref int index, out string op)
        {
            op = string.Empty;
            bool parserSessionOn = true;
            bool lessGreaterFlag = false;
            while (index < fieldFilter.Length && parserSessionOn)
            {
                char c = fieldFilter[index];
                if ((c == '<') || (c == '>'))
                {
                    // The first '<' or '>' is stored, and the next character decides whether the
                    // operator has two characters.
                    if (lessGreaterFlag == false)
                    {
                        op = op + c;
                        lessGreaterFlag = true;
                    }
                    else
                    {
                        // Only "<>" is built this way; for "<<" or "><" the first character is
                        // returned alone with index on the second one.
                        if (op == "<" && c == '>')
                        {
                            op = op + c;
                        }
                        return true;
                    }
                }
                else if (c == '=')
                {
                    // '=' ends the operator, alone or after '<' or '>'.
                    op = op + c;
                    return true;
                }
                else
                {
                    // Whitespace after '<' or '>' ends a one-character operator. With "<'5'" the
                    // quote falls through to the LIKE check below and fails it.
                    if (InIgnoreParseCharList(c))
                    {
                        return true;
                    }

                    // LIKE matches in any letter case but needs whitespace right after it, so
                    // "LIKE'a%'" is not read as LIKE. Index then points at that whitespace. Fewer
                    // than four characters left cannot be LIKE.
                    if (index + 4 <= fieldFilter.Length && fieldFilter.Substring(index, 4).ToUpper(CultureInfo.InvariantCulture).Equals(OPERATOR_LIKE))
                    {
                        int nextCharPosition = index + 4;
                        if (nextCharPosition < fieldFilter.Length && InIgnoreParseCharList(fieldFilter[nextCharPosition]))
                        {
                            op = OPERATOR_LIKE;
                            index = index + 4;
                            return true;
                        }
                    }
                    else
                    {
                        m_parseError = Properties.CliStrings.FieldFilterParserWrongOperator;
                        return false;
                    }
                }
                index++;
            }
            return true;
        }

        /// <summary>
        /// Parses one nesting level, from the current index to a matching ')' or the end of the
        /// text. The first expression or group fills fieldComparer, and each later one is added to
        /// its Conditions with the operator read before it. For example "a.x = '1' AND (b.y &gt;
        /// '2' OR b.z = '3')" gives a root for a.x whose Conditions hold one And group; that group
        /// is b.y with child b.z joined by Or.
        /// </summary>
        private bool ParseSyntax(string fieldFilter, ref int index, ref FieldComparer fieldComparer)
        {
            string tableName;
            string columnName;
            string op;
            string value;
            // expressionFlag marks that this level already has its first item; logicalOpFlag marks
            // that an AND or OR must come next.
            bool expressionFlag = false;
            bool logicalOpFlag = false;
            // The operator read before an expression or group joins it to the first one of this level.
            DmlFilterFieldLogicalOperator nextOp = DmlFilterFieldLogicalOperator.Or;

            ParseFieldsFilterState state = ParseFieldsFilterState.ReadChar;
            while (index < fieldFilter.Length)
            {
                char c = fieldFilter[index];
                if (state == ParseFieldsFilterState.ReadChar)
                {
                    if (InIgnoreParseCharList(c))
                    {
                        index++;
                        continue;
                    }
                    else if (c == '(')
                    {
                        // The increment below steps past '(', and the ReadSyntax branch then
                        // parses the group from the next character.
                        state = ParseFieldsFilterState.ReadSyntax;
                    }
                    else if (c == ')')
                    {
                        // Index stays on ')' so the caller's increment consumes it; at the top
                        // level this ends the parse and ignores the rest.
                        return true;
                    }
                    else
                    {
                        // The word is read ahead only to test for AND/OR; save lets the expression
                        // parser start again from its first character.
                        int save = index;
                        string resultName = string.Empty;
                        ParseName(fieldFilter, ref index, out resultName, new char[] { ' ', '.', '[', ']', ')', '(', '\'' });
                        if (resultName.ToUpperInvariant() == "AND" || resultName.ToUpperInvariant() == "OR")
                        {
                            // The operator joins the next expression or group of this level to the
                            // ones before it, left to right: "a AND b OR c" is (a AND b) OR c.
                            if (logicalOpFlag)
                            {
                                if (resultName.ToUpperInvariant() == "AND")
                                {
                                    nextOp = DmlFilterFieldLogicalOperator.And;
                                }
                                else if (resultName.ToUpperInvariant() == "OR")
                                {
                                    nextOp = DmlFilterFieldLogicalOperator.Or;
                                }
                                else
                                {
                                    m_parseError = string.Format(Properties.CliStrings.FieldFilterParserWrongOperator, resultName, fieldFilter);
                                    return false;
                                }
                                logicalOpFlag = false;
                            }
                            else
                            {
                                m_parseError = string.Format(Properties.CliStrings.FieldFilterParserNotExpectingLogicalOp, fieldFilter);
                                return false;
                            }
                        }
                        else
                        {
                            if (logicalOpFlag == false)
                            {
                                // The word was the start of a table name, so the scan rewinds to
                                // it.
                                index = save;
                                if (ParseExpression(fieldFilter, ref index, out tableName, out columnName, out op, out value) == false)
                                {
                                    return false;
                                }
                                // The table must exist in the database before the column can be
                                // resolved within it.
                                Table table = LogConsoleHelper.GetTableFromDb(tableName, m_database);
                                if (table == null)
                                {
                                    m_parseError = string.Format(Properties.CliStrings.ErrorFieldsFilterTableNotFound, tableName, fieldFilter);
                                    return false;
                                }
                                FieldComparer target = fieldComparer;
                                // After the first item of this level, each expression becomes a
                                // child comparer carrying the pending logical operator.
                                if (expressionFlag)
                                {
                                    target = new FieldComparer();
                                    target.LogicalOp = nextOp;
                                    fieldComparer.Conditions.Add(target);
                                }
                                target.Table = table.Id;
                                Database.ColumnName column = LogConsoleHelper.GetColumnFromTable(columnName, table, m_database, true);
                                if (column == null)
                                {
                                    m_parseError = string.Format(Properties.CliStrings.ErrorFieldsFilterColumnNotFound,
                                        columnName, fieldFilter);
                                    return false;
                                }
                                target.Column = column.id;
                                target.Value = value;
                                target.ComparisonOp = GetComparisonOperator(op);
                                expressionFlag = true;
                                logicalOpFlag = true;
                                // ParseExpression already stepped past the closing quote, so the
                                // increment is skipped.
                                continue;
                            }
                            else
                            {
                                m_parseError = string.Format(Properties.CliStrings.FieldFilterParserExpectingLogicalOp, fieldFilter);
                                return false;
                            }
                        }
                    }
                }
                else if (state == ParseFieldsFilterState.ReadSyntax)
                {
                    // Each group starts its own comparer and recurses from the character after
                    // '('.
                    FieldComparer fieldComparerNew = new FieldComparer();
                    fieldComparerNew.LogicalOp = DmlFilterFieldLogicalOperator.Or;
                    if (ParseSyntax(fieldFilter, ref index, ref fieldComparerNew))
                    {
                        state = ParseFieldsFilterState.ReadChar;
                        // The recursive call returned with index on ')', which the increment below
                        // consumes.
                        if (expressionFlag)
                        {
                            fieldComparerNew.LogicalOp = nextOp;
                            fieldComparer.Conditions.Add(fieldComparerNew);
                        }
                        else
                        {
                            // A group that opens a level replaces the level's comparer, so "(a)"
                            // gives the group itself and not a wrapper around it.
                            fieldComparer = fieldComparerNew;
                            expressionFlag = true;
                        }
                        logicalOpFlag = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                index++;
            }
            return true;
        }

        /// <summary>
        /// Reads a single-quoted value starting at the current character. Any other first character
        /// is an error, and on success index ends just past the closing quote. For example
        /// "'O''Brien'" gives O'Brien.
        /// </summary>
        private bool ParseValue(string fieldFilter, ref int index, out string value)
        {
            value = string.Empty;
            bool parserSessionOn = true;
            bool parseStringValueFoundQuote = false;
            while (index < fieldFilter.Length && parserSessionOn)
            {
                char c = fieldFilter[index];
                if (c == '\'')
                {
                    if (parseStringValueFoundQuote)
                    {
                        // A doubled quote inside the value is one quote, as CliTranslator writes it.
                        if (index + 1 < fieldFilter.Length && fieldFilter[index + 1] == '\'')
                        {
                            value += "'";
                            index += 2;
                            continue;
                        }
                        parseStringValueFoundQuote = false;
                        parserSessionOn = false;
                    }
                    else
                    {
                        parseStringValueFoundQuote = true;
                    }
                }
                else
                {
                    // Text between the quotes is copied by ParseName up to the next quote,
                    // backslashes included, and continue lets the quote branch handle that quote.
                    if (parseStringValueFoundQuote)
                    {
                        string part;
                        ParseName(fieldFilter, ref index, out part, new char[] { '\'' });
                        value += part;
                        continue;
                    }
                    else
                    {
                        // The value did not start with a quote, as in "= 5".
                        m_parseError = string.Format(Properties.CliStrings.FieldFilterParserValueFormatWrong, value, fieldFilter);
                        return false;
                    }
                }
                index++;
            }
            // Also reached when the text ends inside the quotes, with the characters read so far
            // as the value.
            return true;
        }
    }
}
