/*
 * Seeds a table with a fixed set of fourteen rows by queuing each row with PrepareInsert and
 * applying them together with one ExecutePrepared call. Each row is ten positional ValueField
 * values: an integer id, a name, a one-letter code, an optional binary value built by
 * DdlAuditingHelper.Hex2Byte from a hex literal, an always-null value, an optional second name, a
 * zero, two timestamps from the local clock and a trailing null. The ids run 0 to 4, then 16384 to
 * 16393 with 16388 absent.
 */
using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Static and stateless: the only effect of its method is on the table passed in. That table is
    /// used without a null check, so it must be non-null.
    /// </summary>
    internal static class SystemTableHelper2011
    {
        // [sys].[database_principals]

        internal static void InitializeOwners2011(ArrayTable table)
        {
            // Values are positional. Adding, removing or reordering a column means changing all
            // fourteen calls the same way. Each System.DateTime.Now is evaluated separately, so
            // the two timestamps in a row, and those of different rows, can differ by the time
            // between evaluations. They are local time, not UTC.
            table.PrepareInsert(new ValueField(0),
                                new ValueField("public"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000083741B006749C04BA943C02702F2A762")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            // The dbo and guest rows are the only ones that fill the sixth position, each
            // repeating its own name there. The role rows put DBNull in that position.
            table.PrepareInsert(new ValueField(1),
                                new ValueField("dbo"),
                                new ValueField("S"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01")),
                                new ValueField(System.DBNull.Value),
                                new ValueField("dbo"),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            // Like dbo, this row carries code S together with a binary value. The remaining S rows
            // leave the binary value null.
            table.PrepareInsert(new ValueField(2),
                                new ValueField("guest"),
                                new ValueField("S"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x00")),
                                new ValueField(System.DBNull.Value),
                                new ValueField("guest"),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            // INFORMATION_SCHEMA and sys carry DBNull in the binary position and in both optional
            // name positions, so anything reading these rows must accept nulls there.
            table.PrepareInsert(new ValueField(3),
                                new ValueField("INFORMATION_SCHEMA"),
                                new ValueField("S"),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            table.PrepareInsert(new ValueField(4),
                                new ValueField("sys"),
                                new ValueField("S"),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            // From this row on, every row uses code R, DBNull in both optional positions and a
            // Hex2Byte value. Only the id, the name and the hex literal change from row to row.
            table.PrepareInsert(new ValueField(16384),
                                new ValueField("db_owner"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000000400000")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            table.PrepareInsert(new ValueField(16385),
                                new ValueField("db_accessadmin"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000001400000")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            table.PrepareInsert(new ValueField(16386),
                                new ValueField("db_securityadmin"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000002400000")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            table.PrepareInsert(new ValueField(16387),
                                new ValueField("db_ddladmin"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000003400000")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            // The ids jump from 16387 to 16389 here. Because 16388 has no row, nothing may assume
            // the seeded ids are contiguous.
            table.PrepareInsert(new ValueField(16389),
                                new ValueField("db_backupoperator"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000005400000")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            table.PrepareInsert(new ValueField(16390),
                                new ValueField("db_datareader"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000006400000")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            table.PrepareInsert(new ValueField(16391),
                                new ValueField("db_datawriter"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000007400000")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            table.PrepareInsert(new ValueField(16392),
                                new ValueField("db_denydatareader"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000008400000")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            table.PrepareInsert(new ValueField(16393),
                                new ValueField("db_denydatawriter"),
                                new ValueField("R"),
                                new ValueField(DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000009400000")),
                                new ValueField(System.DBNull.Value),
                                new ValueField(System.DBNull.Value),
                                new ValueField(0),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DateTime.Now),
                                new ValueField(System.DBNull.Value));
            // None of the fourteen rows queued above reaches the table until this call, which runs
            // once after the last PrepareInsert.
            table.ExecutePrepared();
        }
    }
}
