/*
 * Fills three system tables with fixed rows for a database in SQL Server 2000 compatibility mode:
 * one filegroup row, the built-in users and fixed roles, and the built-in data types. Each method
 * takes an ArrayTable from the caller and stages every row with PrepareInsert, passing values by
 * position. It then makes a single ExecutePrepared call at the end. The methods share no state and
 * do not depend on one another's order. Besides the table, the only input is the collation id that
 * InitializeTypes2000 writes into its character-type rows. The numeric casts pick which ValueField
 * constructor is used, so they are part of each row's layout.
 */
using System;
using SelsaRen.Engine;
using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.ArrayOfflineMetadata.Interfaces;
using SelsaRen.Common.DdlAuditing.Helpers;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Contains method that helps inserting the correct data into system tables sys.filegroup,sys.systypes and sys.sysusers in databases with compatibility mode set to SQL Server 2000
    /// </summary>
    static internal class SystemTableHelper2000
    {
        /// <summary>
        /// Inserts a row into the sys.filegroups table
        /// </summary>
        /// <param name="table">the table into which the rows should be inserted</param>
        internal static void InitializeFilegroup2000(ArrayTable table)
        {
            // Stages the only row: the short values 1 and 0, the int 16 and the name "PRIMARY".
            // Values are matched to columns by position alone, so the order must follow the target
            // table. The literal 16 has no cast, unlike its neighbours, so it goes through the int
            // ValueField overload; adding or removing a cast changes which overload is chosen.
            table.PrepareInsert(
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(16),
                new ValueField("PRIMARY")
            );
            // Executes the staged insert. A new row added to this method has to be staged before
            // this call to be part of it.
            table.ExecutePrepared();
        }

        /// <summary>
        /// Inserts the default users and fixed database roles into the sys.sysusers table
        /// </summary>
        /// <param name="table">the table into which the rows should be inserted</param>
        internal static void InitializeOwners2000(ArrayTable table)
        {
            // Each row passes nine values by position: a short id, a short 0, the name, a null,
            // the Hex2Byte result for "0x00", two DateTime.Now readings, a short flag and a
            // trailing null. This row is public, with id 0 and flag 0. DateTime.Now is read
            // separately for every field, so the two timestamps in one row, and those across rows,
            // can differ by the time between calls. They are local time, not UTC.
            table.PrepareInsert(
                new ValueField((short)0),
                new ValueField((short)0),
                new ValueField("public"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );
            // db_owner opens the fixed-role rows, which use ids from 16384 upward and set the
            // eighth value to 1. Public and guest use 0 there. A role row differs from the others
            // only in its id and name.
            table.PrepareInsert(
                new ValueField((short)16384),
                new ValueField((short)0),
                new ValueField("db_owner"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)1),
                new ValueField(DBNull.Value)
            );
            // db_accessadmin, id 16385. All nine role rows share every value except id and name,
            // so a change to one shared value has to be repeated in each of them.
            table.PrepareInsert(
                new ValueField((short)16385),
                new ValueField((short)0),
                new ValueField("db_accessadmin"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)1),
                new ValueField(DBNull.Value)
            );
            // db_securityadmin, id 16386, in the same role layout with flag 1.
            table.PrepareInsert(
                new ValueField((short)16386),
                new ValueField((short)0),
                new ValueField("db_securityadmin"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)1),
                new ValueField(DBNull.Value)
            );
            // db_ddladmin, id 16387, in the same role layout with flag 1.
            table.PrepareInsert(
                new ValueField((short)16387),
                new ValueField((short)0),
                new ValueField("db_ddladmin"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)1),
                new ValueField(DBNull.Value)
            );
            // db_backupoperator takes id 16389, so the ids here are listed explicitly and cannot
            // be derived from a row's position in this list.
            table.PrepareInsert(
                new ValueField((short)16389),
                new ValueField((short)0),
                new ValueField("db_backupoperator"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)1),
                new ValueField(DBNull.Value)
            );
            // db_datareader, id 16390. Only the indentation differs from its neighbours; the nine
            // values follow the same order.
            table.PrepareInsert(
               new ValueField((short)16390),
               new ValueField((short)0),
               new ValueField("db_datareader"),
               new ValueField(DBNull.Value),
               new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
               new ValueField(DateTime.Now),
               new ValueField(DateTime.Now),
               new ValueField((short)1),
               new ValueField(DBNull.Value)
                );
            // db_datawriter, id 16391, in the same role layout with flag 1.
            table.PrepareInsert(
                new ValueField((short)16391),
                new ValueField((short)0),
                new ValueField("db_datawriter"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)1),
                new ValueField(DBNull.Value)
            );
            // db_denydatareader, id 16392, in the same role layout with flag 1.
            table.PrepareInsert(
                new ValueField((short)16392),
                new ValueField((short)0),
                new ValueField("db_denydatareader"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)1),
                new ValueField(DBNull.Value)
            );
            // db_denydatawriter, id 16393, the last of the nine fixed-role rows.
            table.PrepareInsert(
                new ValueField((short)16393),
                new ValueField((short)0),
                new ValueField("db_denydatawriter"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)1),
                new ValueField(DBNull.Value)
            );
            // guest has id 2 and flag 0, like public. It is staged last even though its id is
            // lower than the roles', so the rows are not in id order.
            table.PrepareInsert(
                new ValueField((short)2),
                new ValueField((short)0),
                new ValueField("guest"),
                new ValueField(DBNull.Value),
                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                new ValueField(DateTime.Now),
                new ValueField(DateTime.Now),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );
            // A single ExecutePrepared covers all eleven staged rows.
            table.ExecutePrepared();
        }

        /// <summary>
        /// Inserts systypes values into the sys.systypes table
        /// </summary>
        /// <param name="table">the table into which the rows should be inserted</param>
        /// <param name="collation">the database collation id</param>
        internal static void InitializeTypes2000(ArrayTable table, int collation)
        {
            // Each type row passes twelve values by position: the name, a byte and a short, a
            // short size, two bytes, two int zeros, a short 1, a short 0, and either the collation
            // id or null. The byte and short hold the same number in every row except sysname.
            // Rows appear in alphabetical order of name, 26 in all. bigint uses 127 in both id
            // positions, size 8, then 19 and 0.
            table.PrepareInsert(
                new ValueField("bigint"),
                new ValueField((byte)127),
                new ValueField((byte)0),
                new ValueField((short)127),
                new ValueField((short)8),
                new ValueField((byte)19),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // binary puts 2 in the third position and has size 8000. The same 2 and 8000 pairing
            // appears in char, nchar, nvarchar, varbinary and varchar. Binary rows pass null
            // rather than the collation.
            table.PrepareInsert(
                new ValueField("binary"),
                new ValueField((byte)173),
                new ValueField((byte)2),
                new ValueField((short)173),
                new ValueField((short)8000),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // bit uses 104, size 1 and 1 in the sixth position. The byte cast on 104 keeps the
            // value in range, since a byte holds 0 to 255.
            table.PrepareInsert(
               new ValueField("bit"),
               new ValueField((byte)104),
               new ValueField((byte)0),
               new ValueField((short)104),
               new ValueField((short)1),
               new ValueField((byte)1),
               new ValueField((byte)0),
               new ValueField(0),
               new ValueField(0),
               new ValueField((short)1),
               new ValueField((short)0),
               new ValueField(DBNull.Value)
            );

            // char is the first row to receive the collation argument instead of DBNull. Seven
            // rows do so: char, nchar, ntext, nvarchar, sysname, text and varchar. The int is
            // written unchanged, so whatever id the caller passes appears as is in all seven.
            table.PrepareInsert(
                new ValueField("char"),
                new ValueField((byte)175),
                new ValueField((byte)2),
                new ValueField((short)175),
                new ValueField((short)8000),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(collation)
            );

            // datetime uses 61, size 8, then 23 and 3. Its seventh value is nonzero, which is true
            // only of datetime, decimal, money, numeric and smallmoney.
            table.PrepareInsert(
                new ValueField("datetime"),
                new ValueField((byte)61),
                new ValueField((byte)0),
                new ValueField((short)61),
                new ValueField((short)8),
                new ValueField((byte)23),
                new ValueField((byte)3),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // decimal uses 106, size 17, and 38 in both the sixth and seventh positions. The
            // numeric row repeats these values under id 108.
            table.PrepareInsert(
                new ValueField("decimal"),
                new ValueField((byte)106),
                new ValueField((byte)0),
                new ValueField((short)106),
                new ValueField((short)17),
                new ValueField((byte)38),
                new ValueField((byte)38),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // float uses 62, size 8, and 53 in the sixth position.
            table.PrepareInsert(
                new ValueField("float"),
                new ValueField((byte)62),
                new ValueField((byte)0),
                new ValueField((short)62),
                new ValueField((short)8),
                new ValueField((byte)53),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // image uses 34 and size 16, the same size as ntext, text and uniqueidentifier. Unlike
            // ntext and text, it passes null instead of the collation.
            table.PrepareInsert(
                new ValueField("image"),
                new ValueField((byte)34),
                new ValueField((byte)0),
                new ValueField((short)34),
                new ValueField((short)16),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // int uses 56, size 4, and 10 in the sixth position. Across tinyint, smallint, int and
            // bigint the size and sixth value grow together: 1 and 3, 2 and 5, 4 and 10, 8 and 19.
            table.PrepareInsert(
                new ValueField("int"),
                new ValueField((byte)56),
                new ValueField((byte)0),
                new ValueField((short)56),
                new ValueField((short)4),
                new ValueField((byte)10),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // money uses 60, size 8, then 19 and 4. smallmoney mirrors it with 122, size 4, then
            // 10 and 4.
            table.PrepareInsert(
                new ValueField("money"),
                new ValueField((byte)60),
                new ValueField((byte)0),
                new ValueField((short)60),
                new ValueField((short)8),
                new ValueField((byte)19),
                new ValueField((byte)4),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // nchar uses 239, which still fits in a byte, and 2 with size 8000. It takes the
            // collation.
            table.PrepareInsert(
                new ValueField("nchar"),
                new ValueField((byte)239),
                new ValueField((byte)2),
                new ValueField((short)239),
                new ValueField((short)8000),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(collation)
            );

            // ntext uses 99 and size 16 with the collation. Its third value is 0, unlike the 2
            // used by nchar and nvarchar.
            table.PrepareInsert(
                new ValueField("ntext"),
                new ValueField((byte)99),
                new ValueField((byte)0),
                new ValueField((short)99),
                new ValueField((short)16),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(collation)
            );

            // numeric uses 108 and otherwise carries the same size 17 and 38/38 values as decimal.
            table.PrepareInsert(
                new ValueField("numeric"),
                new ValueField((byte)108),
                new ValueField((byte)0),
                new ValueField((short)108),
                new ValueField((short)17),
                new ValueField((byte)38),
                new ValueField((byte)38),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // nvarchar uses 231 in both id positions. The sysname row reuses 231 in the byte
            // position.
            table.PrepareInsert(
                new ValueField("nvarchar"),
                new ValueField((byte)231),
                new ValueField((byte)2),
                new ValueField((short)231),
                new ValueField((short)8000),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(collation)
            );

            // real uses 59, size 4, and 24 in the sixth position.
            table.PrepareInsert(
                new ValueField("real"),
                new ValueField((byte)59),
                new ValueField((byte)0),
                new ValueField((short)59),
                new ValueField((short)4),
                new ValueField((byte)24),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // smalldatetime uses 58, size 4, and 16 in the sixth position, with a zero seventh
            // value, unlike datetime.
            table.PrepareInsert(
                new ValueField("smalldatetime"),
                new ValueField((byte)58),
                new ValueField((byte)0),
                new ValueField((short)58),
                new ValueField((short)4),
                new ValueField((byte)16),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // smallint uses 52, size 2, and 5 in the sixth position.
            table.PrepareInsert(
                new ValueField("smallint"),
                new ValueField((byte)52),
                new ValueField((byte)0),
                new ValueField((short)52),
                new ValueField((short)2),
                new ValueField((byte)5),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // smallmoney uses 122, size 4, then 10 and 4, paralleling money at half its size.
            table.PrepareInsert(
                new ValueField("smallmoney"),
                new ValueField((byte)122),
                new ValueField((byte)0),
                new ValueField((short)122),
                new ValueField((short)4),
                new ValueField((byte)10),
                new ValueField((byte)4),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // sql_variant uses 98 and size 8016, the only size here above 8000, and passes null
            // for collation.
            table.PrepareInsert(
                new ValueField("sql_variant"),
                new ValueField((byte)98),
                new ValueField((byte)0),
                new ValueField((short)98),
                new ValueField((short)8016),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // sysname is the one row whose byte and short ids differ. The byte is 231, matching
            // nvarchar, and the short is 256, which is also its size. Its third value is 1, shared
            // only with timestamp. It takes the collation.
            table.PrepareInsert(
                new ValueField("sysname"),
                new ValueField((byte)231),
                new ValueField((byte)1),
                new ValueField((short)256),
                new ValueField((short)256),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(collation)
            );

            // text uses 35, size 16 and the collation, with third value 0.
            table.PrepareInsert(
                new ValueField("text"),
                new ValueField((byte)35),
                new ValueField((byte)0),
                new ValueField((short)35),
                new ValueField((short)16),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(collation)
            );

            // timestamp uses 189, size 8, third value 1, and null instead of the collation.
            table.PrepareInsert(
                new ValueField("timestamp"),
                new ValueField((byte)189),
                new ValueField((byte)1),
                new ValueField((short)189),
                new ValueField((short)8),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // tinyint uses 48, size 1, and 3 in the sixth position.
            table.PrepareInsert(
                new ValueField("tinyint"),
                new ValueField((byte)48),
                new ValueField((byte)0),
                new ValueField((short)48),
                new ValueField((short)1),
                new ValueField((byte)3),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // uniqueidentifier uses 36 and size 16, with null collation.
            table.PrepareInsert(
                new ValueField("uniqueidentifier"),
                new ValueField((byte)36),
                new ValueField((byte)0),
                new ValueField((short)36),
                new ValueField((short)16),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // varbinary uses 165, third value 2 and size 8000, with null collation.
            table.PrepareInsert(
                new ValueField("varbinary"),
                new ValueField((byte)165),
                new ValueField((byte)2),
                new ValueField((short)165),
                new ValueField((short)8000),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(DBNull.Value)
            );

            // varchar uses 167, third value 2, size 8000 and the collation. It is the last row
            // alphabetically.
            table.PrepareInsert(
                new ValueField("varchar"),
                new ValueField((byte)167),
                new ValueField((byte)2),
                new ValueField((short)167),
                new ValueField((short)8000),
                new ValueField((byte)0),
                new ValueField((byte)0),
                new ValueField(0),
                new ValueField(0),
                new ValueField((short)1),
                new ValueField((short)0),
                new ValueField(collation)
            );
            // A single ExecutePrepared covers all 26 staged type rows. Any row added to this
            // method has to be staged above it.
            table.ExecutePrepared();
        }
    }
}
