/*
 * Extension helpers for log entry flags and transaction ids, plus the row matching used by
 * DataManager's search. Matches tries each enabled scope in turn: the grid cells of the selected
 * columns, the detail table of the row, then the row's history. It stops at the first scope in
 * which some text satisfies Utils.MatchesValue for the search options.
 */
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Data;
using SelsaRen.Log.Classes.Controller;
using SelsaRen.Log.Classes;
using System;
using System.Data;

namespace SelsaRen.Log.Classes.VirtualData
{
    internal static class Extensions
    {
        /// <summary>
        /// True only when every bit of flag is set in value; a flag of zero always gives true.
        /// </summary>
        public static bool HasFlag(this LogEntryFlag value, LogEntryFlag flag)
        {
            return (value & flag) == flag;
        }

        /// <summary>
        /// Checks if logoperation passes search criteria
        /// </summary>
        /// <param name="operation">Logoperation</param>
        /// <param name="auditor">Auditor controller</param>
        public static bool Matches(this ILogOperation operation, AuditorController auditor, SearchOptions searchOptions,
            bool searchGrid, bool searchDetails, bool searchHistory)
        {
            // The || operators short-circuit, so a later scope is loaded from the auditor only
            // when the earlier ones found no match.
            return
                (searchGrid &&
                SearchGrid(auditor, operation, searchOptions))
                || (searchDetails &&
                SearchDetails(auditor, operation, searchOptions))
                || (searchHistory &&
                SearchHistory(auditor, operation, searchOptions));
        }

        public static LogEntryFlag Set(this LogEntryFlag value, LogEntryFlag flag)
        {
            return value | flag;
        }

        /// <summary>
        /// With option false the bits of flag are cleared instead; the arithmetic goes through
        /// byte, so only the low eight bits survive.
        /// </summary>
        public static LogEntryFlag Set(this LogEntryFlag value, LogEntryFlag flag, bool option)
        {
            if (option)
            {
                return value | flag;
            }
            else
            {
                return (LogEntryFlag)(byte)(((byte)value & (byte)~(byte)flag));
            }
        }
            

        /// <summary>
        /// Parses "high:low" with both parts in hexadecimal; for example "A1:FF02" gives high 161
        /// and low 65282. A missing part, non-hex text or an out-of-range value returns
        /// TransactionId.Zero, and parts after the second are ignored. Split runs outside the try,
        /// so a null string still throws.
        /// </summary>
        public static TransactionId TransactionFromString(this string value)
        {
            string[] split = value.Split(':');
            try
            {
                ushort highId = Convert.ToUInt16(split[0], 16);
                uint lowId = Convert.ToUInt32(split[1], 16);
                return new TransactionId(highId, lowId);
            }
            catch
            {
                return TransactionId.Zero;
            }
        }

        /// <summary>
        /// Clears the bits of flag, keeping the low eight bits of the result.
        /// </summary>
        public static LogEntryFlag Unset(this LogEntryFlag value, LogEntryFlag flag)
        {
            return (LogEntryFlag)(byte)((byte)value & ~(byte)flag);
        }

        /// <summary>
        /// DML rows use the row detail table and DDL rows the DDL details for the selected columns;
        /// every cell of every row is compared as text, and a null table means no match.
        /// </summary>
        private static bool SearchDetails(AuditorController auditor, ILogOperation operation, SearchOptions searchOptions)
        {
            DataTable dt;

            if (operation is DmlLogOperation)
            {
                dt = auditor.GetRowDetails(operation.Lsn, out _);
            }
            else
            {
                dt = auditor.GetDdlRowDetails(operation.Lsn, searchOptions.SelectedColumns, out _);
            }

            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (Utils.MatchesValue(row[i].ToString(), searchOptions))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the grid text of each selected column of the row.
        /// </summary>
        private static bool SearchGrid(AuditorController auditor, ILogOperation operation, SearchOptions searchOptions)
        {
            foreach (SelsaRen.Log.Classes.Auditing.OutputColumn column in searchOptions.SelectedColumns)
            {
                if (Utils.MatchesValue(auditor.GetCellData(operation.Lsn, column), searchOptions))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only DML rows have history. Each historic operation is compared by its type, date, user
        /// name and LSN text, then by each of its values that is valid, not a blob and not null.
        /// </summary>
        private static bool SearchHistory(AuditorController auditor, ILogOperation operation, SearchOptions searchOptions)
        {
            if (operation is DmlLogOperation == false)
            {
                return false;
            }

            RowHistory history = auditor.GetRowHistory(operation.Lsn);

            if (history == null)
            {
                return false;
            }

            for (uint i = 0; i < history.GetOperationsCount(); ++i)
            {
                if (Utils.MatchesValue(history.GetOperationType(i).ToString(), searchOptions) ||
                    Utils.MatchesValue(history.GetOperationDate(i).ToString(), searchOptions) ||
                    Utils.MatchesValue(history.GetOperationUserName(i), searchOptions) ||
                    Utils.MatchesValue(history.GetOperationLsn(i).ToString(), searchOptions)
                    )
                {
                    return true;
                }

                for (uint j = 0; j < history.GetValuesCount(); ++j)
                {
                    Field field = history.GetHistoricValue(i, j);
                    if (field != null)
                    {
                        if (!field.IsBlob && !field.IsNull && field.IsValid)
                        {
                            object val = field.GetValue();

                            if (val != null)
                            {
                                if (Utils.MatchesValue(val.ToString(), searchOptions))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                } //end inner for
            } //end out for

            return false;
        }
    }
}
