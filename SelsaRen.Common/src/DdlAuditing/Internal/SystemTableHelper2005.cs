/*
 * Seeds in-memory system catalog tables with fixed rows. It fills object reference rows from a
 * tab-separated embedded resource, then a fixed list of users and roles, the matching schema and
 * filegroup rows, and the built-in data type rows. Each method takes an ArrayTable from its
 * caller, builds each row as an array of ValueField, hands it to PrepareInsert and calls
 * ExecutePrepared once at the end. No method calls another. The link between methods is that the
 * owner ids and names in InitializeOwners2005 must match the rows with leading byte 50 in
 * InitializeSysClsObjs2005.
 */
using System;
using System.Reflection;
using System.IO;
using SelsaRen.Engine;
using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using System.Globalization;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Holds only static methods and no fields, so every call works only on the table passed in.
    /// </summary>
    internal static class SystemTableHelper2005
    {
        /// <summary>
        /// Fills the table from a resource embedded in the assembly that defines
        /// DmlOperationProcessor, one row per text line. When the resource is not found, no rows
        /// are prepared, but ExecutePrepared is still called.
        /// </summary>
        internal static void InitializeSysSingleObjRefs2005(ArrayTable table)
        {
            // The name must match the resource's full manifest name exactly, namespace prefix
            // included. On a mismatch GetManifestResourceStream returns null rather than throwing,
            // which the null check below handles.
            Stream file = Assembly.GetAssembly(typeof(DmlOperationProcessor)).GetManifestResourceStream("SelsaRen.Common.DdlAuditing.Internal.SystemTables.SysSingleObjRefs2005");
            if (file != null)
            {
                StreamReader sr = new StreamReader(file);
                // ReadLine returns no empty final line for a trailing newline, so a file ending in
                // a newline adds no extra row. A blank line in the middle splits into one empty
                // column, and byte.Parse then throws FormatException.
                while (!sr.EndOfStream)
                {
                    // Each line needs at least six tab-separated columns: fewer makes columns[i]
                    // throw IndexOutOfRangeException, and any columns after the sixth are ignored.
                    // Example: "5\t100\t7\t0\t1\t2" becomes a byte 5 followed by the ints 100, 7,
                    // 0, 1 and 2.
                    string[] columns = sr.ReadLine().Split('\t');
                    IField[] fields = new IField[6];
                    // The first column must fit a byte (0 to 255), or Parse throws
                    // OverflowException. InvariantCulture keeps the parsing independent of the
                    // machine's regional settings, as it does for the five int columns.
                    fields[0] = new ValueField(byte.Parse(columns[0], CultureInfo.InvariantCulture));
                    for (int i = 1; i < 6; i++)
                        fields[i] = new ValueField(Int32.Parse(columns[i], CultureInfo.InvariantCulture));
                    // If a later line fails to parse, the lines before it have already been passed
                    // to PrepareInsert, and both Close and ExecutePrepared are skipped.
                    table.PrepareInsert(fields);
                }
                // Closing the reader also closes the resource stream it wraps.
                sr.Close();
            }
            // Placed outside the null check so the prepare-then-execute sequence finishes even for
            // an empty or absent resource.
            table.ExecutePrepared();
        }

        /// <summary>
        /// Adds the fixed users and roles. Each row has nine fields in this order: id, name, type
        /// ("R" or "S"), a binary value from Hex2Byte or DBNull, DBNull, a default schema name or
        /// DBNull, 0, then two timestamps. The ids and names here must stay the same as the schema
        /// rows added by InitializeSysClsObjs2005.
        /// </summary>
        internal static void InitializeOwners2005(ArrayTable table)
        {
            // Ids run from 0 to 4, then from 16384 upward with 16388 absent;
            // InitializeSysClsObjs2005 leaves out the same id. DateTime.Now is read separately for
            // each field, so the two timestamps of one row, and those of different rows, can
            // differ by a few ticks.
            table.PrepareInsert(new IField[]{new ValueField(0), new ValueField("public"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x010500000000000904000000731D6F70B3BF1142820A0404FBFD6A61")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            // dbo and guest are the only rows whose sixth field names a default schema, each
            // naming itself; every other row leaves that field DBNull.
            table.PrepareInsert(new IField[]{new ValueField(1), new ValueField("dbo"), new ValueField("S"), new ValueField(DdlAuditingHelper.Hex2Byte("0x0105000000000005150000000F3D23FAE0F4BE136C765C8842080000")),
                new ValueField(System.DBNull.Value), new ValueField("dbo"), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(2), new ValueField("guest"), new ValueField("S"), new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(System.DBNull.Value), new ValueField("guest"), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            // INFORMATION_SCHEMA and sys, like public's neighbours here, are type "S", but unlike
            // dbo and guest they get DBNull in the binary field instead of a Hex2Byte value.
            table.PrepareInsert(new IField[]{new ValueField(3), new ValueField("INFORMATION_SCHEMA"), new ValueField("S"), new ValueField(System.DBNull.Value),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(4), new ValueField("sys"), new ValueField("S"), new ValueField(System.DBNull.Value),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            // The role rows from here on differ only in id, name and hex literal. When adding or
            // editing one, keep the literal with its own row and add the matching schema row in
            // InitializeSysClsObjs2005.
            table.PrepareInsert(new IField[]{new ValueField(16384), new ValueField("db_owner"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000000400000")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(16385), new ValueField("db_accessadmin"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000001400000")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(16386), new ValueField("db_securityadmin"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000002400000")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(16387), new ValueField("db_ddladmin"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000003400000")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(16389), new ValueField("db_backupoperator"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000005400000")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(16390), new ValueField("db_datareader"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000006400000")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(16391), new ValueField("db_datawriter"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000007400000")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(16392), new ValueField("db_denydatareader"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000008400000")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField(16393), new ValueField("db_denydatawriter"), new ValueField("R"), new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000009400000")),
                new ValueField(System.DBNull.Value), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            // Runs once, after all fourteen PrepareInsert calls above.
            table.ExecutePrepared();
        }

        /// <summary>
        /// Adds one row with leading byte 31, named PRIMARY, and thirteen rows with leading byte
        /// 50. These thirteen are one for each owner from InitializeOwners2005 except id 0, public.
        /// Each row holds a byte, an id, a name, an int, a string or DBNull, 0 and two timestamps.
        /// </summary>
        internal static void InitializeSysClsObjs2005(ArrayTable table)
        {
            // The (byte) cast selects the byte overload of ValueField; without it the literal
            // would be stored as an int. PRIMARY is the only row with 1 in the fourth field and a
            // string, "FG", in the fifth. It shares id 1 with dbo, but its leading byte differs
            // (31 versus 50).
            table.PrepareInsert(new IField[]{new ValueField((byte)31), new ValueField(1), new ValueField("PRIMARY"), new ValueField(1), new ValueField("FG"), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            // An owner added to InitializeOwners2005 needs a row here with the same id and name,
            // as that method's summary requires; ids and names are repeated by hand, not shared.
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(1), new ValueField("dbo"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(2), new ValueField("guest"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(3), new ValueField("INFORMATION_SCHEMA"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(4), new ValueField("sys"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(16384), new ValueField("db_owner"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(16385), new ValueField("db_accessadmin"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(16386), new ValueField("db_securityadmin"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(16387), new ValueField("db_ddladmin"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(16389), new ValueField("db_backupoperator"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(16390), new ValueField("db_datareader"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(16391), new ValueField("db_datawriter"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(16392), new ValueField("db_denydatareader"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            table.PrepareInsert(new IField[]{new ValueField((byte)50), new ValueField(16393), new ValueField("db_denydatawriter"), new ValueField(0), new ValueField(System.DBNull.Value), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now)});
            // Same pattern as the other methods: every row is prepared first, then one
            // ExecutePrepared.
            table.ExecutePrepared();
        }

        /// <summary>
        /// Adds 27 built-in type rows in ascending order of the first field. Each has 13 fields: an
        /// id, 4, a name, a byte, a short, two more bytes, a collation int, an int flag, two
        /// timestamps, then 0 and 0. For example int is 56, 4, "int", 56, 4, 10, 0. The collation
        /// argument is written only into text, varchar, char, nvarchar, nchar and sysname; the
        /// other rows have 0 there.
        /// </summary>
        internal static void InitializeTypes2005(ArrayTable table, int collation)
        {
            // In every row but sysname the byte field repeats the id. The explicit (byte) and
            // (short) casts select the matching ValueField overloads, so these fields carry those
            // types instead of int.
            table.PrepareInsert(new IField[]{new ValueField(34), new ValueField(4), new ValueField("image"), new ValueField((byte)34), new ValueField((short)16), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(35), new ValueField(4), new ValueField("text"), new ValueField((byte)35), new ValueField((short)16), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(collation), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(36), new ValueField(4), new ValueField("uniqueidentifier"), new ValueField((byte)36), new ValueField((short)16), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(48), new ValueField(4), new ValueField("tinyint"), new ValueField((byte)48), new ValueField((short)1), new ValueField((byte)3),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(52), new ValueField(4), new ValueField("smallint"), new ValueField((byte)52), new ValueField((short)2), new ValueField((byte)5),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(56), new ValueField(4), new ValueField("int"), new ValueField((byte)56), new ValueField((short)4), new ValueField((byte)10),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(58), new ValueField(4), new ValueField("smalldatetime"), new ValueField((byte)58), new ValueField((short)4), new ValueField((byte)16),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(59), new ValueField(4), new ValueField("real"), new ValueField((byte)59), new ValueField((short)4), new ValueField((byte)24),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            // money and smallmoney are the only rows with 4 in the second byte field; datetime has
            // 3, decimal and numeric 38, and every other row 0.
            table.PrepareInsert(new IField[]{new ValueField(60), new ValueField(4), new ValueField("money"), new ValueField((byte)60), new ValueField((short)8), new ValueField((byte)19),
                new ValueField((byte)4), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(61), new ValueField(4), new ValueField("datetime"), new ValueField((byte)61), new ValueField((short)8), new ValueField((byte)23),
                new ValueField((byte)3), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(62), new ValueField(4), new ValueField("float"), new ValueField((byte)62), new ValueField((short)8), new ValueField((byte)53),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            // sql_variant's short value 8016 is the largest in the table; the variable-length
            // binary and character rows use 8000.
            table.PrepareInsert(new IField[]{new ValueField(98), new ValueField(4), new ValueField("sql_variant"), new ValueField((byte)98), new ValueField((short)8016), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            // ntext's collation field is the literal 53269 rather than the collation argument, so
            // it stays the same whatever collation the caller passes.
            table.PrepareInsert(new IField[]{new ValueField(99), new ValueField(4), new ValueField("ntext"), new ValueField((byte)99), new ValueField((short)16), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(53269), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(104), new ValueField(4), new ValueField("bit"), new ValueField((byte)104), new ValueField((short)1), new ValueField((byte)1),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(106), new ValueField(4), new ValueField("decimal"), new ValueField((byte)106), new ValueField((short)17), new ValueField((byte)38),
                new ValueField((byte)38), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(108), new ValueField(4), new ValueField("numeric"), new ValueField((byte)108), new ValueField((short)17), new ValueField((byte)38),
                new ValueField((byte)38), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(122), new ValueField(4), new ValueField("smallmoney"), new ValueField((byte)122), new ValueField((short)4), new ValueField((byte)10),
                new ValueField((byte)4), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(127), new ValueField(4), new ValueField("bigint"), new ValueField((byte)127), new ValueField((short)8), new ValueField((byte)19),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(165), new ValueField(4), new ValueField("varbinary"), new ValueField((byte)165), new ValueField((short)8000), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(167), new ValueField(4), new ValueField("varchar"), new ValueField((byte)167), new ValueField((short)8000), new ValueField((byte)0), 
                new ValueField((byte)0), new ValueField(collation), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(173), new ValueField(4), new ValueField("binary"), new ValueField((byte)173), new ValueField((short)8000), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(175), new ValueField(4), new ValueField("char"), new ValueField((byte)175), new ValueField((short)8000), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(collation), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            // timestamp and sysname are the only rows with 1 in the ninth field; all others have
            // 0.
            table.PrepareInsert(new IField[]{new ValueField(189), new ValueField(4), new ValueField("timestamp"), new ValueField((byte)189), new ValueField((short)8), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(0), new ValueField(1), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(231), new ValueField(4), new ValueField("nvarchar"), new ValueField((byte)231), new ValueField((short)8000), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(collation), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            table.PrepareInsert(new IField[]{new ValueField(239), new ValueField(4), new ValueField("nchar"), new ValueField((byte)239), new ValueField((short)8000), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(collation), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            // xml's short value is -1, which fits only because short is signed; a (byte) cast here
            // would not compile.
            table.PrepareInsert(new IField[]{new ValueField(241), new ValueField(4), new ValueField("xml"), new ValueField((byte)241), new ValueField((short)-1), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(0), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            // sysname's id 256 is outside a byte's range of 0 to 255, so its byte field reuses 231
            // from the nvarchar row. Its short value is 256 instead of nvarchar's 8000.
            table.PrepareInsert(new IField[]{new ValueField(256), new ValueField(4), new ValueField("sysname"), new ValueField((byte)231), new ValueField((short)256), new ValueField((byte)0),
                new ValueField((byte)0), new ValueField(collation), new ValueField(1), new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(0), new ValueField(0)});
            // Runs once, after all 27 rows have been passed to PrepareInsert.
            table.ExecutePrepared();
        }
    }
}
