/*
 * Fills three fixed tables with starting rows: one filegroup row, eleven owner rows and twenty-six
 * type rows. Each method takes an ArrayTable from the caller and builds every row as an IField
 * array of ValueField objects in column order. It passes the rows one at a time to PrepareInsert
 * and ends with a single ExecutePrepared call. The methods share no state and none calls another,
 * so the caller picks the table for each one. Only the types method needs an extra value: the
 * collation number that goes into its string-like rows.
 */
using System;

using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Holds only static routines, and each one writes only to the table it is given, so calls on
    /// different tables don't affect each other.
    /// </summary>
    internal static class SystemTableHelper2000
    {
        /// <summary>
        /// Seeds the filegroup table with one row. A null table throws NullReferenceException at
        /// the PrepareInsert call. Nothing here checks for rows already present, so a second call
        /// on the same table passes the same row again.
        /// </summary>
        internal static void InitializeFilegroup2000(ArrayTable table)
        {
            // The four values are, in column order, two shorts, an int and the name string. The
            // casts fix which CLR type reaches ValueField, so 16 stays an int while the first two
            // values are shorts; dropping a cast would change the type handed over for that
            // column.
            table.PrepareInsert(new IField[] { new ValueField((short)1), new ValueField((short)0), new ValueField(16), new ValueField("PRIMARY") });
            // Called once, after the single row is passed, to close the prepared batch for this
            // table.
            table.ExecutePrepared();
        }
        
        /// <summary>
        /// Seeds the owners table with eleven rows of nine values each, always in the same order: a
        /// short id, a short zero, the name, a DBNull, a byte value from Hex2Byte, two timestamps,
        /// a short flag and a trailing DBNull.
        /// </summary>
        internal static void InitializeOwners2000(ArrayTable table)
        {
            // DateTime.Now is read separately for each of the two timestamp fields and again on
            // every row, so the timestamps within one row, and across rows, can differ by a few
            // ticks. Hex2Byte is also called anew for each row.
            table.PrepareInsert(new IField[] { new ValueField((short)0), new ValueField((short)0), new ValueField("public"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)0), new ValueField(DBNull.Value) });
            // The nine rows whose names start with db_ carry ids from 16384 upward and the value 1
            // in the eighth field. The first row and the guest row use small ids and 0 there. The
            // ids skip 16388.
            table.PrepareInsert(new IField[] { new ValueField((short)16384), new ValueField((short)0), new ValueField("db_owner"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)1), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField((short)16385), new ValueField((short)0), new ValueField("db_accessadmin"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)1), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField((short)16386), new ValueField((short)0), new ValueField("db_securityadmin"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)1), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField((short)16387), new ValueField((short)0), new ValueField("db_ddladmin"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)1), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField((short)16389), new ValueField((short)0), new ValueField("db_backupoperator"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)1), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField((short)16390), new ValueField((short)0), new ValueField("db_datareader"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)1), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField((short)16391), new ValueField((short)0), new ValueField("db_datawriter"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)1), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField((short)16392), new ValueField((short)0), new ValueField("db_denydatareader"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)1), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField((short)16393), new ValueField((short)0), new ValueField("db_denydatawriter"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)1), new ValueField(DBNull.Value) });
            // Rows are passed in the order written, not sorted by id, so guest, with id 2, is
            // passed after db_denydatawriter.
            table.PrepareInsert(new IField[] { new ValueField((short)2), new ValueField((short)0), new ValueField("guest"), new ValueField(DBNull.Value), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField((short)0), new ValueField(DBNull.Value) });
            
            // A single ExecutePrepared call follows all eleven PrepareInsert calls, rather than
            // one call per row.
            table.ExecutePrepared();
        }
        
        /// <summary>
        /// Seeds the types table with twenty-six rows of twelve values each, in alphabetical order
        /// by type name. The collation argument is written only into seven string-like rows: char,
        /// nchar, ntext, nvarchar, sysname, text and varchar. The other nineteen rows get DBNull in
        /// the last column, so the caller's collation has no effect on them.
        /// </summary>
        internal static void InitializeTypes2000(ArrayTable table, int collation)
        {
            // Every row uses the same layout: name, byte, byte, short, short length value, two
            // bytes, two int zeros, short 1, short 0, then collation or DBNull. In most rows the
            // first byte and the first short hold the same number; here both are 127.
            table.PrepareInsert(new IField[] { new ValueField("bigint"), new ValueField((byte)127), new ValueField((byte)0), new ValueField((short)127), new ValueField((short)8), new ValueField((byte)19), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("binary"), new ValueField((byte)173), new ValueField((byte)2), new ValueField((short)173), new ValueField((short)8000), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("bit"), new ValueField((byte)104), new ValueField((byte)0), new ValueField((short)104), new ValueField((short)1), new ValueField((byte)1), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            // Every row whose third value is 2 carries 8000 as its fifth value: binary, char,
            // nchar, nvarchar, varbinary and varchar. Of these, char, nchar, nvarchar and varchar
            // also take the collation.
            table.PrepareInsert(new IField[] { new ValueField("char"), new ValueField((byte)175), new ValueField((byte)2), new ValueField((short)175), new ValueField((short)8000), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(collation) });
            table.PrepareInsert(new IField[] { new ValueField("datetime"), new ValueField((byte)61), new ValueField((byte)0), new ValueField((short)61), new ValueField((short)8), new ValueField((byte)23), new ValueField((byte)3), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            // decimal and numeric match except for the name and the repeated number, 106 against
            // 108. Both have 17 as the length and 38 in both of the following bytes.
            table.PrepareInsert(new IField[] { new ValueField("decimal"), new ValueField((byte)106), new ValueField((byte)0), new ValueField((short)106), new ValueField((short)17), new ValueField((byte)38), new ValueField((byte)38), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("float"), new ValueField((byte)62), new ValueField((byte)0), new ValueField((short)62), new ValueField((short)8), new ValueField((byte)53), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("image"), new ValueField((byte)34), new ValueField((byte)0), new ValueField((short)34), new ValueField((short)16), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("int"), new ValueField((byte)56), new ValueField((byte)0), new ValueField((short)56), new ValueField((short)4), new ValueField((byte)10), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("money"), new ValueField((byte)60), new ValueField((byte)0), new ValueField((short)60), new ValueField((short)8), new ValueField((byte)19), new ValueField((byte)4), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("nchar"), new ValueField((byte)239), new ValueField((byte)2), new ValueField((short)239), new ValueField((short)8000), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(collation) });
            table.PrepareInsert(new IField[] { new ValueField("ntext"), new ValueField((byte)99), new ValueField((byte)0), new ValueField((short)99), new ValueField((short)16), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(collation) });
            table.PrepareInsert(new IField[] { new ValueField("numeric"), new ValueField((byte)108), new ValueField((byte)0), new ValueField((short)108), new ValueField((short)17), new ValueField((byte)38), new ValueField((byte)38), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("nvarchar"), new ValueField((byte)231), new ValueField((byte)2), new ValueField((short)231), new ValueField((short)8000), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(collation) });
            table.PrepareInsert(new IField[] { new ValueField("real"), new ValueField((byte)59), new ValueField((byte)0), new ValueField((short)59), new ValueField((short)4), new ValueField((byte)24), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("smalldatetime"), new ValueField((byte)58), new ValueField((byte)0), new ValueField((short)58), new ValueField((short)4), new ValueField((byte)16), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("smallint"), new ValueField((byte)52), new ValueField((byte)0), new ValueField((short)52), new ValueField((short)2), new ValueField((byte)5), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("smallmoney"), new ValueField((byte)122), new ValueField((byte)0), new ValueField((short)122), new ValueField((short)4), new ValueField((byte)10), new ValueField((byte)4), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("sql_variant"), new ValueField((byte)98), new ValueField((byte)0), new ValueField((short)98), new ValueField((short)8016), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            // sysname breaks the usual pattern. Its first byte is 231, the same as nvarchar, but
            // its fourth and fifth values are both 256 instead of repeating that number, and its
            // third value is 1. The first byte alone therefore doesn't tell the two rows apart;
            // the name or the fourth value does.
            table.PrepareInsert(new IField[] { new ValueField("sysname"), new ValueField((byte)231), new ValueField((byte)1), new ValueField((short)256), new ValueField((short)256), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(collation) });
            table.PrepareInsert(new IField[] { new ValueField("text"), new ValueField((byte)35), new ValueField((byte)0), new ValueField((short)35), new ValueField((short)16), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(collation) });
            // timestamp shares the third value 1 with sysname, but it keeps its fourth value equal
            // to its first byte, 189, and takes no collation.
            table.PrepareInsert(new IField[] { new ValueField("timestamp"), new ValueField((byte)189), new ValueField((byte)1), new ValueField((short)189), new ValueField((short)8), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("tinyint"), new ValueField((byte)48), new ValueField((byte)0), new ValueField((short)48), new ValueField((short)1), new ValueField((byte)3), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("uniqueidentifier"), new ValueField((byte)36), new ValueField((byte)0), new ValueField((short)36), new ValueField((short)16), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("varbinary"), new ValueField((byte)165), new ValueField((byte)2), new ValueField((short)165), new ValueField((short)8000), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(DBNull.Value) });
            table.PrepareInsert(new IField[] { new ValueField("varchar"), new ValueField((byte)167), new ValueField((byte)2), new ValueField((short)167), new ValueField((short)8000), new ValueField((byte)0), new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField((short)1), new ValueField((short)0), new ValueField(collation) });
            
            // Ends the batch after all twenty-six rows. A new type needs its own PrepareInsert
            // line before this call, with the same twelve values in the same order.
            table.ExecutePrepared();
        }
    }
}
