/*
 * Seeds an offline metadata table with a fixed list of fourteen principal rows and reads nothing
 * from the database. The single static method queues each row with PrepareInsert and writes them
 * together with one ExecutePrepared call at the end. Every row is built from literal ValueField
 * values, using DdlAuditingHelper.Hex2Byte for the binary column. The caller must pass a table
 * whose columns take these ten values in this order. DateTime.Now is read again for every
 * timestamp, so the two timestamps in a row, and those across rows, can differ slightly.
 */
using SelsaRen.Common.ArrayOfflineMetadata;
using System;
using SelsaRen.Engine;
using SelsaRen.Common.DdlAuditing.Helpers;

namespace SelsaRen.Common.DdlAuditing.Internal
{
	/// <summary>
	/// Fills offline metadata with the default principals a new database contains.
	/// </summary>
	internal static class SystemTableHelper2011
	{
		/// <summary>
		/// Each row is id, name, type, sid, a null column, default schema, an int column, two
		/// timestamps and a trailing null; roles use type R and fixed roles start at 0x4000.
		/// </summary>
		internal static void InitializeOwners2011(ArrayOfflineMetadata.Types.ArrayTable table)
		{
			// Both timestamps take the local time at the moment of loading, not a value read from
			// the database.
			table.PrepareInsert(new ValueField(0x0000), new ValueField("public"),
			                    new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000083741B006749C04BA943C02702F2A762")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0),
			                    new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Unlike the public row, this row fills the default schema column with its own name.
			// Its binary column comes from a one-byte hex string rather than the long form used
			// for roles.
			table.PrepareInsert(new ValueField(0x0001), new ValueField("dbo"), new ValueField("S"),
			                    new ValueField(DdlAuditingHelper.Hex2Byte("0x01")), new ValueField(DBNull.Value),
								new ValueField("dbo"), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now),
			                    new ValueField(DBNull.Value));

			// Same shape as the dbo row: a one-byte binary value from Hex2Byte and its own name as
			// default schema. Only the id, name and byte differ.
			table.PrepareInsert(new ValueField(0x0002), new ValueField("guest"), new ValueField("S"),
			                    new ValueField(DdlAuditingHelper.Hex2Byte("0x00")), new ValueField(DBNull.Value),
			                    new ValueField("guest"), new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now),
			                    new ValueField(DBNull.Value));

			// Both the binary column and the default schema column are DBNull here, so this row
			// has no binary value at all. This differs from the dbo and guest rows above.
			table.PrepareInsert(new ValueField(0x0003), new ValueField("INFORMATION_SCHEMA"), new ValueField("S"),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(DBNull.Value),
								new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now),
			                    new ValueField(DBNull.Value));

			// Same shape as the INFORMATION_SCHEMA row. Together with the rows above it closes the
			// contiguous ids 0x0000 to 0x0004 that precede the role block.
			table.PrepareInsert(new ValueField(0x0004), new ValueField("sys"), new ValueField("S"),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(DBNull.Value),
								new ValueField(0), new ValueField(DateTime.Now), new ValueField(DateTime.Now),
			                    new ValueField(DBNull.Value));

			// First fixed role. From here on each row repeats the public row's layout: type R,
			// DBNull default schema, a long hex value for the binary column, and 0 in the int
			// column.
			table.PrepareInsert(new ValueField(0x4000), new ValueField("db_owner"), new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000000400000")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0),
			                    new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Follows the same layout as db_owner; only the id, name and hex literal change.
			table.PrepareInsert(new ValueField(0x4001), new ValueField("db_accessadmin"),
			                    new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000001400000")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0),
			                    new ValueField(DateTime.Now), new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Same role layout; keep the ten arguments in column order when editing, because
			// PrepareInsert receives them positionally.
			table.PrepareInsert(new ValueField(0x4002), new ValueField("db_securityadmin"),
			                    new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000002400000")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0), new ValueField(DateTime.Now),
			                    new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Last role before the gap in ids; the next row queued is 0x4005.
			table.PrepareInsert(new ValueField(0x4003), new ValueField("db_ddladmin"), new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000003400000")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0), new ValueField(DateTime.Now),
			                    new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Id 0x4004 is not inserted; the list skips from 0x4003 to 0x4005.
			table.PrepareInsert(new ValueField(0x4005), new ValueField("db_backupoperator"),
			                    new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000005400000")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0), new ValueField(DateTime.Now),
			                    new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Same role layout as the rows above, continuing the ids upward from 0x4005.
			table.PrepareInsert(new ValueField(0x4006), new ValueField("db_datareader"), new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000006400000")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0), new ValueField(DateTime.Now),
			                    new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Same role layout; the id is one above db_datareader.
			table.PrepareInsert(new ValueField(0x4007), new ValueField("db_datawriter"), new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000007400000")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0), new ValueField(DateTime.Now),
			                    new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Same role layout, carrying its own hex literal for the binary column.
			table.PrepareInsert(new ValueField(0x4008), new ValueField("db_denydatareader"), new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000008400000")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0), new ValueField(DateTime.Now),
			                    new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Final queued row, closing the role block at 0x4009. Any row added after this must
			// still come before the ExecutePrepared call, or it is never written.
			table.PrepareInsert(new ValueField(0x4009), new ValueField("db_denydatawriter"),
			                    new ValueField("R"),
			                    new ValueField(
			                    	DdlAuditingHelper.Hex2Byte("0x01050000000000090400000000000000000000000000000009400000")),
			                    new ValueField(DBNull.Value), new ValueField(DBNull.Value), new ValueField(0), new ValueField(DateTime.Now),
			                    new ValueField(DateTime.Now), new ValueField(DBNull.Value));

			// Rows are only queued by PrepareInsert; none are written to the table until this
			// call.
			table.ExecutePrepared();
		}
	}
}
