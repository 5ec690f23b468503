/*
 * Seeds empty metadata tables with the fixed rows a new 2005-level catalog starts with:
 * object-reference rows read from an embedded tab-separated resource, principals and schemas,
 * class rows for one filegroup and the schemas, and the built-in data types. Every method takes
 * its target table from the caller, queues rows one at a time with PrepareInsert and ends with a
 * single ExecutePrepared call. The methods share no state and none calls another, so the caller
 * decides their order. Each date field is filled by its own DateTime.Now call, so times inside one
 * row or one batch can differ slightly.
 */
using System;
using System.Reflection;
using System.IO;
using System.Data.SqlClient;
using System.Globalization;
using SelsaRen.Engine;
using ADS = SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.DdlAuditing.Helpers;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Stateless holder of the seeding routines. Each method writes a fixed row shape, so the
    /// column order of the table passed in must match the field order built here.
    /// </summary>
    internal static class SystemTableHelper2005
    {
        /// <summary>
        /// Turns each line of the embedded resource into a six-field row: column 0 parsed as a
        /// Byte, columns 1 to 5 as Int32. Columns past the sixth are ignored. A line with fewer
        /// than six columns throws IndexOutOfRangeException. A blank or non-numeric column throws
        /// FormatException, and an out-of-range value throws OverflowException. Any of these stops
        /// seeding before ExecutePrepared is reached.
        /// </summary>
        internal static void InitializeSysSingleObjRefs2005(ADS.Types.ArrayTable table)
        {
            Stream manifestResourceStream;

            // The lookup uses the exact manifest name in the assembly that defines
            // DmlOperationProcessor. If that type moves to another assembly, or the resource is
            // renamed, the call returns null and no rows are read.
            manifestResourceStream = Assembly.GetAssembly(typeof(DmlOperationProcessor)).GetManifestResourceStream("SelsaRen.Common.DdlAuditing.Internal.SystemTables.SysSingleObjRefs2005");
            // A missing resource is not an error here. The loop is skipped and the table still
            // receives the ExecutePrepared call with nothing queued.
            if (manifestResourceStream != null)
            {
                StreamReader sr;
                String[] strValues;

                // With no encoding given, StreamReader reads UTF-8 and honours a byte-order mark.
                // Closing this reader also closes the manifest stream under it.
                sr = new StreamReader(manifestResourceStream);
                while (!sr.EndOfStream)
                {
                    // ReadLine already strips the line ending, so only tabs separate the values. A
                    // file saved with spaces instead of tabs yields a single column, and
                    // Byte.Parse then fails on the whole line.
                    strValues = sr.ReadLine().Split(new Char[] { '\t' });
                    IField[] valField;

                    // A fresh array is built for every line. A queued row is never changed by the
                    // next iteration, even if the table keeps a reference to the array.
                    valField = new IField[6];
                    // InvariantCulture keeps parsing independent of the machine's regional
                    // settings. For the line "1\t2\t3\t4\t5\t6" this field gets Byte 1, and a
                    // value such as "300" would overflow Byte.
                    valField[0] = new ADS.ValueField(Byte.Parse(strValues[0], CultureInfo.InvariantCulture));
                    // Fills positions 1 to 5 in order. With the sample line above they receive
                    // Int32 values 2, 3, 4, 5 and 6.
                    for (int i = 1; i < 6; i++)
                    {
                        valField[i] = new ADS.ValueField(Int32.Parse(strValues[i], CultureInfo.InvariantCulture));
                    }
                    // The row is only queued here. Nothing reaches the table's stored contents
                    // until ExecutePrepared at the end.
                    table.PrepareInsert(valField);
                }
                sr.Close();
            }
            // Called exactly once, after every line or none, so all rows from the resource are
            // handed over together.
            table.ExecutePrepared();
        }

        /// <summary>
        /// Seeds the built-in schemas and fixed database roles, one row each. The ids and names
        /// here must stay identical to the schema rows in InitializeSysClsObjs2005, because both
        /// methods describe the same principals.
        /// </summary>
        internal static void InitializeOwners2005(ADS.Types.ArrayTable table)
        {
            // Reassigned for each row. Every assignment creates a new array, so earlier queued
            // rows keep their own values.
            IField[] row;

            // Each row has nine fields: Int32 id, name, a one-letter kind, bytes produced by
            // Hex2Byte or DBNull, DBNull, a name or DBNull, 0, and two timestamps. The kind is "R"
            // for public and the db_ entries and "S" for dbo, guest, INFORMATION_SCHEMA and sys.
            row = new IField[] { new ADS.ValueField(0), new ADS.ValueField("public"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x010500000000000904000000731D6F70B3BF1142820A0404FBFD6A61")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            // dbo uses id 1 and repeats its own name in the sixth field. Of the nine rows with
            // kind "S" or "R", only dbo and guest fill that field.
            row = new IField[] { new ADS.ValueField(1), new ADS.ValueField("dbo"), new ADS.ValueField("S"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x0105000000000005150000000F3D23FAE0F4BE136C765C8842080000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField("dbo"), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            // guest passes the text "0x00" through Hex2Byte instead of DBNull, so its fourth field
            // holds whatever that helper returns for that input.
            row = new IField[] { new ADS.ValueField(2), new ADS.ValueField("guest"), new ADS.ValueField("S"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ADS.ValueField(DBNull.Value), new ADS.ValueField("guest"), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            // INFORMATION_SCHEMA and sys, ids 3 and 4, are the only rows whose fourth field is
            // DBNull rather than converted bytes.
            row = new IField[] { new ADS.ValueField(3), new ADS.ValueField("INFORMATION_SCHEMA"), new ADS.ValueField("S"), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(4), new ADS.ValueField("sys"), new ADS.ValueField("S"), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            // The db_ roles start at id 16384 and run up to 16393. No row here uses id 16389's
            // predecessor, 16388.
            row = new IField[] { new ADS.ValueField(16384), new ADS.ValueField("db_owner"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000000400000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(16385), new ADS.ValueField("db_accessadmin"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000001400000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(16386), new ADS.ValueField("db_securityadmin"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000002400000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(16387), new ADS.ValueField("db_ddladmin"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000003400000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(16389), new ADS.ValueField("db_backupoperator"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000005400000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(16390), new ADS.ValueField("db_datareader"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000006400000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(16391), new ADS.ValueField("db_datawriter"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000007400000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(16392), new ADS.ValueField("db_denydatareader"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000008400000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(16393), new ADS.ValueField("db_denydatawriter"), new ADS.ValueField("R"), new ADS.ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000009400000")), new ADS.ValueField(DBNull.Value), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            // Hands all thirteen queued rows over in one call. Any row added above must be queued
            // before this line to be included.
            table.ExecutePrepared();
        }

        /// <summary>
        /// Seeds one filegroup row plus one schema-class row for every principal seeded by
        /// InitializeOwners2005. Each row has eight fields.
        /// </summary>
        internal static void InitializeSysClsObjs2005(ADS.Types.ArrayTable table)
        {
            // Reassigned per row like the other methods. Each row has eight fields: Byte class,
            // Int32 id, name, Int32, string or DBNull, 0, and two timestamps.
            IField[] row;

            // The only row with class 31: id 1, name "PRIMARY", fourth field 1 and fifth field
            // "FG". The Byte cast makes the literal pass as a Byte rather than the int a bare
            // literal would be, matching the Byte type used for the class field in every row.
            row = new IField[] { new ADS.ValueField((Byte)31), new ADS.ValueField(1), new ADS.ValueField("PRIMARY"), new ADS.ValueField(1), new ADS.ValueField("FG"), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            // Every row with class 50 reuses an id and name from InitializeOwners2005. If one
            // side is added, removed or renamed, the other must change with it.
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(1), new ADS.ValueField("dbo"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            // Class-50 rows carry 0 in the fourth field and DBNull in the fifth, unlike the
            // class-31 row. They cover ids 1 to 4 and 16384 to 16393. Id 0, used for public in
            // InitializeOwners2005, has no row here.
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(2), new ADS.ValueField("guest"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(3), new ADS.ValueField("INFORMATION_SCHEMA"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(4), new ADS.ValueField("sys"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(16384), new ADS.ValueField("db_owner"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(16385), new ADS.ValueField("db_accessadmin"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(16386), new ADS.ValueField("db_securityadmin"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(16387), new ADS.ValueField("db_ddladmin"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(16389), new ADS.ValueField("db_backupoperator"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(16390), new ADS.ValueField("db_datareader"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(16391), new ADS.ValueField("db_datawriter"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(16392), new ADS.ValueField("db_denydatareader"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField((Byte)50), new ADS.ValueField(16393), new ADS.ValueField("db_denydatawriter"), new ADS.ValueField(0), new ADS.ValueField(DBNull.Value), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now) };
            table.PrepareInsert(row);
            // Hands over one class-31 row and thirteen class-50 rows together.
            table.ExecutePrepared();
        }

        /// <summary>
        /// Writes one thirteen-field row per built-in type. The caller's collation value goes into
        /// the eighth field of text, varchar, char, nvarchar, nchar and sysname. ntext gets the
        /// fixed 53269 instead, and every other type gets 0. For example, a call with collation c
        /// gives the varchar row c in that field.
        /// </summary>
        internal static void InitializeTypes2005(ADS.Types.ArrayTable table, Int32 collation)
        {
            // Each row holds: Int32 id, 4, name, Byte id, Int16 size, Byte precision, Byte scale,
            // Int32 collation or 0, Int32 flag, two timestamps, 0, 0.
            IField[] row;

            // For image the first and fourth fields are both 34. Every row repeats its first value
            // as the Byte fourth field, except sysname.
            row = new IField[] { new ADS.ValueField(34), new ADS.ValueField(4), new ADS.ValueField("image"), new ADS.ValueField((Byte)34), new ADS.ValueField((Int16)16), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(35), new ADS.ValueField(4), new ADS.ValueField("text"), new ADS.ValueField((Byte)35), new ADS.ValueField((Int16)16), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(collation), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(36), new ADS.ValueField(4), new ADS.ValueField("uniqueidentifier"), new ADS.ValueField((Byte)36), new ADS.ValueField((Int16)16), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            // The sixth and seventh Byte fields give each numeric type its own pair. For tinyint
            // they are 3 and 0; money further down uses 19 and 4.
            row = new IField[] { new ADS.ValueField(48), new ADS.ValueField(4), new ADS.ValueField("tinyint"), new ADS.ValueField((Byte)48), new ADS.ValueField((Int16)1), new ADS.ValueField((Byte)3), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(52), new ADS.ValueField(4), new ADS.ValueField("smallint"), new ADS.ValueField((Byte)52), new ADS.ValueField((Int16)2), new ADS.ValueField((Byte)5), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(56), new ADS.ValueField(4), new ADS.ValueField("int"), new ADS.ValueField((Byte)56), new ADS.ValueField((Int16)4), new ADS.ValueField((Byte)10), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(58), new ADS.ValueField(4), new ADS.ValueField("smalldatetime"), new ADS.ValueField((Byte)58), new ADS.ValueField((Int16)4), new ADS.ValueField((Byte)16), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(59), new ADS.ValueField(4), new ADS.ValueField("real"), new ADS.ValueField((Byte)59), new ADS.ValueField((Int16)4), new ADS.ValueField((Byte)24), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(60), new ADS.ValueField(4), new ADS.ValueField("money"), new ADS.ValueField((Byte)60), new ADS.ValueField((Int16)8), new ADS.ValueField((Byte)19), new ADS.ValueField((Byte)4), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            // datetime gets size 8, precision 23 and scale 3. smalldatetime above gets 4, 16 and
            // 0.
            row = new IField[] { new ADS.ValueField(61), new ADS.ValueField(4), new ADS.ValueField("datetime"), new ADS.ValueField((Byte)61), new ADS.ValueField((Int16)8), new ADS.ValueField((Byte)23), new ADS.ValueField((Byte)3), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(62), new ADS.ValueField(4), new ADS.ValueField("float"), new ADS.ValueField((Byte)62), new ADS.ValueField((Int16)8), new ADS.ValueField((Byte)53), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            // sql_variant is the only row with size 8016. The variable-length and fixed-length
            // character and binary types below use 8000.
            row = new IField[] { new ADS.ValueField(98), new ADS.ValueField(4), new ADS.ValueField("sql_variant"), new ADS.ValueField((Byte)98), new ADS.ValueField((Int16)8016), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            // ntext does not use the collation parameter. Its eighth field is the fixed 53269,
            // unlike text, varchar and the other character types.
            row = new IField[] { new ADS.ValueField(99), new ADS.ValueField(4), new ADS.ValueField("ntext"), new ADS.ValueField((Byte)99), new ADS.ValueField((Int16)16), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(53269), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(104), new ADS.ValueField(4), new ADS.ValueField("bit"), new ADS.ValueField((Byte)104), new ADS.ValueField((Int16)1), new ADS.ValueField((Byte)1), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            // decimal and numeric share size 17 with precision and scale both 38. They differ only
            // in their ids, 106 and 108.
            row = new IField[] { new ADS.ValueField(106), new ADS.ValueField(4), new ADS.ValueField("decimal"), new ADS.ValueField((Byte)106), new ADS.ValueField((Int16)17), new ADS.ValueField((Byte)38), new ADS.ValueField((Byte)38), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(108), new ADS.ValueField(4), new ADS.ValueField("numeric"), new ADS.ValueField((Byte)108), new ADS.ValueField((Int16)17), new ADS.ValueField((Byte)38), new ADS.ValueField((Byte)38), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(122), new ADS.ValueField(4), new ADS.ValueField("smallmoney"), new ADS.ValueField((Byte)122), new ADS.ValueField((Int16)4), new ADS.ValueField((Byte)10), new ADS.ValueField((Byte)4), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(127), new ADS.ValueField(4), new ADS.ValueField("bigint"), new ADS.ValueField((Byte)127), new ADS.ValueField((Int16)8), new ADS.ValueField((Byte)19), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(165), new ADS.ValueField(4), new ADS.ValueField("varbinary"), new ADS.ValueField((Byte)165), new ADS.ValueField((Int16)8000), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(167), new ADS.ValueField(4), new ADS.ValueField("varchar"), new ADS.ValueField((Byte)167), new ADS.ValueField((Int16)8000), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(collation), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(173), new ADS.ValueField(4), new ADS.ValueField("binary"), new ADS.ValueField((Byte)173), new ADS.ValueField((Int16)8000), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(175), new ADS.ValueField(4), new ADS.ValueField("char"), new ADS.ValueField((Byte)175), new ADS.ValueField((Int16)8000), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(collation), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            // timestamp is one of only two rows whose ninth field is 1; sysname is the other. It
            // also takes 0 rather than the collation in the eighth field.
            row = new IField[] { new ADS.ValueField(189), new ADS.ValueField(4), new ADS.ValueField("timestamp"), new ADS.ValueField((Byte)189), new ADS.ValueField((Int16)8), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(1), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(231), new ADS.ValueField(4), new ADS.ValueField("nvarchar"), new ADS.ValueField((Byte)231), new ADS.ValueField((Int16)8000), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(collation), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            row = new IField[] { new ADS.ValueField(239), new ADS.ValueField(4), new ADS.ValueField("nchar"), new ADS.ValueField((Byte)239), new ADS.ValueField((Int16)8000), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(collation), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            // xml is the only row with a negative size. The explicit Int16 cast makes -1 pass as
            // an Int16 like every other size.
            row = new IField[] { new ADS.ValueField(241), new ADS.ValueField(4), new ADS.ValueField("xml"), new ADS.ValueField((Byte)241), new ADS.ValueField((Int16)(-1)), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(0), new ADS.ValueField(0), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            // sysname's first field, 256, is larger than a Byte can hold, which is why the first
            // field is Int32 while the fourth is a Byte. Its fourth field is 231, the same as
            // nvarchar's, and it carries the caller's collation with flag 1.
            row = new IField[] { new ADS.ValueField(256), new ADS.ValueField(4), new ADS.ValueField("sysname"), new ADS.ValueField((Byte)231), new ADS.ValueField((Int16)256), new ADS.ValueField((Byte)0), new ADS.ValueField((Byte)0), new ADS.ValueField(collation), new ADS.ValueField(1), new ADS.ValueField(DateTime.Now), new ADS.ValueField(DateTime.Now), new ADS.ValueField(0), new ADS.ValueField(0) };
            table.PrepareInsert(row);
            // Hands all twenty-six queued type rows over together. A type added above must appear
            // before this call.
            table.ExecutePrepared();
        }
    }
}
