/*
 * Fills an ArrayTable with the 2008-level type rows by first applying the 2005-level rows to the
 * same table and then adding seven more, named date, time, datetime2, datetimeoffset, hierarchyid,
 * geometry and geography. Each added row goes through PrepareInsert, and a single ExecutePrepared
 * call follows all of them.
 */
using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using System;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    static class SystemTableHelper2008
    {
        /// <summary>
        /// The collation argument is only passed on to the 2005 initializer; nothing else in this
        /// method reads it.
        /// </summary>
        internal static void InitializeTypes2008(ArrayTable table, int collation)
        {
            // Runs before the new rows, so the 2005-level rows are added to the table before
            // these.
            SystemTableHelper2005.InitializeTypes2005(table, collation);

            // Insert known types
            table.PrepareInsert(new Engine.IField[] { new ValueField(40), new ValueField(4), new ValueField("date"), new ValueField((byte)40), new ValueField((short)3), new ValueField((byte)10), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0) });
            // Every row keeps one 13-field layout: int, int, name, byte, short, byte, byte, int,
            // int, DateTime, DateTime, int, int. DateTime.Now is read separately for each field,
            // so the two timestamps in a row need not be equal.
            table.PrepareInsert(new Engine.IField[] { new ValueField(41), new ValueField(4), new ValueField("time"), new ValueField((byte)41), new ValueField((short)5), new ValueField((byte)16), new ValueField((byte)7), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0) });
            table.PrepareInsert(new Engine.IField[] { new ValueField(42), new ValueField(4), new ValueField("datetime2"), new ValueField((byte)42), new ValueField((short)8), new ValueField((byte)27), new ValueField((byte)7), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0) });
            table.PrepareInsert(new Engine.IField[] { new ValueField(43), new ValueField(4), new ValueField("datetimeoffset"), new ValueField((byte)43), new ValueField((short)10), new ValueField((byte)34), new ValueField((byte)7), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0) });
            // In these last three rows the fourth field is 240, while the date and time rows
            // repeat their first field there. The geometry and geography rows carry -1 in the
            // short field.
            table.PrepareInsert(new Engine.IField[] { new ValueField(128), new ValueField(4), new ValueField("hierarchyid"), new ValueField((byte)240), new ValueField((short)892), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0) });
            table.PrepareInsert(new Engine.IField[] { new ValueField(129), new ValueField(4), new ValueField("geometry"), new ValueField((byte)240), new ValueField((short)-1), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0) });
            table.PrepareInsert(new Engine.IField[] { new ValueField(130), new ValueField(4), new ValueField("geography"), new ValueField((byte)240), new ValueField((short)-1), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0) });

            // Called once, after all seven PrepareInsert calls.
            table.ExecutePrepared();
        }
    }
}
