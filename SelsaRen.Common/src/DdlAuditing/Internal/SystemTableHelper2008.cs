/*
 * Adds type rows to a metadata table: it first fills the table through
 * SystemTableHelper2005.InitializeTypes2005 with the same collation, then builds seven more rows
 * from constant fields, passes each to PrepareInsert, and applies them with one ExecutePrepared
 * call. TableNames2008 only holds two bracketed, schema-qualified table names as constants.
 */
using System;
using SelsaRen.Engine;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.ArrayOfflineMetadata;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    class TableNames2008
    {
        public const string CHANGE_TABLES = "[cdc].[change_tables]";
        public const string CAPTURED_COLUMNS = "[cdc].[captured_columns]";

        /// <summary>
        /// The private constructor keeps this constants holder from being instantiated.
        /// </summary>
        private TableNames2008() { }
    }

    static class SystemTableHelper2008
    {
        /// <summary>
        /// The collation is only forwarded to the 2005 initializer, so the base rows are added
        /// before the seven prepared here.
        /// </summary>
        internal static void InitializeTypes2008(ArrayTable table, int collation)
        {
            SystemTableHelper2005.InitializeTypes2005(table, collation);
            // Each row below gets a newly allocated IField array, so reusing this variable does
            // not overwrite rows already passed to PrepareInsert.
            IField[] newValues;

            // Every row has thirteen fields in the same order: an int, the int 4, a type name, a
            // byte, a short, two bytes, two ints, two DateTime values and two ints. Both DateTime
            // fields take DateTime.Now when the row is built.
            newValues = new IField[] {new ValueField(40), new ValueField(4), new ValueField("date"), new ValueField((byte)40), new ValueField((short)3),  
                                                    new ValueField((byte)10) , new ValueField((byte)0),  new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)};
            table.PrepareInsert(newValues);

            newValues = new IField[] {new ValueField(41), new ValueField(4), new ValueField("time"), new ValueField((byte)41), new ValueField((short)5),  
                                                    new ValueField((byte)16) , new ValueField((byte)7),  new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)};
            table.PrepareInsert(newValues);

            newValues = new IField[] {new ValueField(42), new ValueField(4), new ValueField("datetime2"), new ValueField((byte)42), new ValueField((short)8),  
                                                    new ValueField((byte)27) , new ValueField((byte)7),  new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)};
            table.PrepareInsert(newValues);

            newValues = new IField[] {new ValueField(43), new ValueField(4), new ValueField("datetimeoffset"), new ValueField((byte)43), new ValueField((short)10),  
                                                    new ValueField((byte)34) , new ValueField((byte)7),  new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)};
            table.PrepareInsert(newValues);

            // The last three rows take first values 128 to 130 instead of continuing from 43, and
            // all share the byte 240 in the fourth field.
            newValues = new IField[] {new ValueField(128), new ValueField(4), new ValueField("hierarchyid"), new ValueField((byte)240), new ValueField((short)892),  
                                                    new ValueField((byte)0) , new ValueField((byte)0),  new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)};
            table.PrepareInsert(newValues);

            newValues = new IField[] {new ValueField(129), new ValueField(4), new ValueField("geometry"), new ValueField((byte)240), new ValueField((short)-1),  
                                                    new ValueField((byte)0) , new ValueField((byte)0),  new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)};
            table.PrepareInsert(newValues);

            newValues = new IField[] {new ValueField(130), new ValueField(4), new ValueField("geography"), new ValueField((byte)240), new ValueField((short)-1),  
                                                    new ValueField((byte)0) , new ValueField((byte)0),  new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)};
            table.PrepareInsert(newValues);

            // All seven prepared rows are applied here in one call, after the last PrepareInsert.
            table.ExecutePrepared();
        }
    }
}
