/*
 * Extension helpers for log entry flag bit masks, for parsing a transaction id from text, and for
 * testing whether a log operation matches a search. The flag helpers combine or clear bits,
 * casting to byte when clearing. Matches runs up to three searches: the grid columns, the row
 * details and the row history. Each search loads data from the AuditorController by the
 * operation's Lsn and tests it with Utils.MatchesValue.
 */
using System;
using System.Data;
using SelsaRen.Log.Gui.Classes.Controller;

namespace SelsaRen.Log.Gui.Classes.VirtualData
{
    internal static class Extensions
    {
        /// <summary>
        /// True only when every bit of flag is also set in value, so a flag of 0 always gives true.
        /// </summary>
        public static bool HasFlag(this LogEntryFlag value, LogEntryFlag flag)
        {
            return (value & flag) == flag;
        }


        public static bool Matches(this ILogOperation operation,
        AuditorController auditor, SearchOptions searchOptions,
        bool searchGrid, bool searchDetails, bool searchHistory)
        {
            // The searches run in the order grid, details, history and stop at the first match, so
            // later searches are skipped. With all three switches false the result is false.
            if((searchGrid && SearchGrid(auditor, operation, searchOptions)) ||
                (searchDetails && SearchDetails(auditor, operation, searchOptions)) ||
                (searchHistory && SearchHistory(auditor, operation, searchOptions)))
                return true;

            return false;
        }


        public static LogEntryFlag Set(this LogEntryFlag value, LogEntryFlag flag)
        {
            return value | flag;
        }


        /// <summary>
        /// Sets the bits when option is true and clears them otherwise; the clear branch works on
        /// the byte values, like Unset.
        /// </summary>
        public static LogEntryFlag Set(this LogEntryFlag value, LogEntryFlag flag, bool option)
        {
            if(option)
                return value | flag;
            else
                return (LogEntryFlag)((byte)value & ~(byte)flag);
        }


        public static TransactionId TransactionFromString(string value)
        {
            // Expects two hex parts separated by a colon, for example "1A:FF", which gives
            // sequence 26 and low 255; any parts after the second are ignored.
            string[] splittedValue = value.Split(':');

            try
            {
                // A missing colon, a non-hex part or a value too large for its type throws here
                // and falls through to the catch.
                ushort sequence = Convert.ToUInt16(splittedValue[0], 16);
                uint low = Convert.ToUInt32(splittedValue[1], 16);

                return new TransactionId(sequence, low);
            }
            catch 
            {
                // Zero marks text that could not be parsed.
                return TransactionId.Zero;
            }
        }


        public static LogEntryFlag Unset(this LogEntryFlag value, LogEntryFlag flag)
        {
            // Gives the same result as Set with option false.
            return (LogEntryFlag)((byte)value & ~(byte)flag);
        }



        private static bool SearchDetails(AuditorController auditor, ILogOperation operation, SearchOptions searchOptions)
        {
            DataTable rowDetails;
            DmlOperationType operationType;

            //get the row's details
            if(operation is DmlLogOperation)
            {
                // DML rows get their full details, while other operations get DDL details limited
                // to the selected columns.
                rowDetails = auditor.GetRowDetails(operation.Lsn, out operationType);
            }
            else
            {
                rowDetails = auditor.GetDdlRowDetails(operation.Lsn, searchOptions.SelectedColumns);
            }

            if(rowDetails == null)
                return false;

            //search all row detail cells
            foreach(DataRow row in rowDetails.Rows)
                for(int i = 0; i < rowDetails.Columns.Count; i++)
                    if(Utils.MatchesValue(row[i].ToString(), searchOptions))
                        return true;

            return false;
        }


        private static bool SearchGrid(AuditorController auditor, ILogOperation operation, SearchOptions searchOptions)
        {
            //iterate over all searched columns
            foreach(LocalAuditorForLogClient.Column column in searchOptions.SelectedColumns)
            {
                 //get the value of the current column in the current row
                object data = auditor.GetCellData(operation.Lsn, column);

                //check if this value satisfies the search options
                if(Utils.MatchesValue(data, searchOptions))
                    return true;
            }

            return false;
        }


        private static bool SearchHistory(AuditorController auditor, ILogOperation operation, SearchOptions searchOptions)
        {
            //only DML operations have history
            if(!(operation is DmlLogOperation))
                return false;

            RowHistory history = auditor.GetRowHistory(operation.Lsn);

            if(history == null)
                return false;

            // For each history entry, its type, date, user name and Lsn are checked before its
            // stored values.
            for(uint i = 0; i < history.GetOperationsCount(); i++)
            {
                if(Utils.MatchesValue(history.GetOperationType(i).ToString(), searchOptions) ||
                    Utils.MatchesValue(history.GetOperationDate(i).ToString(), searchOptions) ||
                    Utils.MatchesValue(history.GetOperationUserName(i).ToString(), searchOptions) ||
                    Utils.MatchesValue(history.GetOperationLsn(i).ToString(), searchOptions))
                    return true;

                for(uint j = 0; j < history.GetValuesCount(); j++)
                {
                    Field value = history.GetHistoricValue(i, j);

                    // Blob, null and invalid fields are skipped, so their contents never produce a
                    // match.
                    if(value == null || value.IsBlob || value.IsNull || !value.IsValid)
                        continue;

                    object objectValue = value.GetValue();

                    if(objectValue != null && Utils.MatchesValue(objectValue.ToString(), searchOptions))
                        return true;
                }
            }

            return false;
        }
    }
}
