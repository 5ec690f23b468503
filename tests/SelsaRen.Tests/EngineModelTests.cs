/*
 * Tests of the log model's rules for the Field, Row, Lsn and Transaction types. Field and Row
 * checks build a small text log in the temp folder, read it back through CoreEngineer as a
 * detached log source, and compare the values they wrote with what the fields report. Transaction
 * checks use two in-test fakes instead: Transaction asks RecordingSource for a sequential reader,
 * RecordingSource records the direction and LSN limits of that request, and it then replays its
 * own operation list in that direction. Lsn checks work only on parsed and constructed values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Engine;
using SelsaRen.Log;
using Xunit;

namespace SelsaRen.Tests
{
    /// <summary>The log model's own rules: Field comparisons and SQL text, Transaction identity and its operations,
    /// Lsn order and text, Row lookups. Rows and fields come from a small log file read through the core.</summary>
    public class EngineModelTests
    {
        /// <summary>
        /// The row test relies on Id, Name and Code being columns 1, 2 and 3, and on there being 13
        /// columns in all.
        /// </summary>
        private const string COLUMNS = @"
  column Id int primary-key clustered
  column Name nvarchar(50)
  column Code varchar(10)
  column Price money
  column Amount decimal(10,2)
  column Ratio float
  column Flag bit
  column Born datetime
  column Day date
  column Data varbinary(20)
  column Guid uniqueidentifier
  column Variant sql_variant
  column Small smallint";

        /// <summary>
        /// Writes one table and one transaction, with one insert per argument. The third LSN part
        /// is i + 1 written as four hex digits, so the third argument becomes insert
        /// 00000001:00000001:0003. The file is read forward and each operation is cast to
        /// InsertRowOperation, so the rows come back in argument order; any other operation kind
        /// would throw InvalidCastException.
        /// </summary>
        private static List<Row> ReadRows(params string[] rows)
        {
            // A new GUID in the name gives each call its own file.
            string path = Path.Combine(Path.GetTempPath(), "engine-model-" + Guid.NewGuid().ToString("N") + ".ldf");
            // The header has no trailing newline because COLUMNS starts with one.
            var text = new StringBuilder("table dbo.T id=1001" + COLUMNS + "\ntransaction 0000:00000001 user=u\n");
            for (int i = 0; i < rows.Length; i++)
                text.AppendFormat("insert 00000001:00000001:{0:x4} dbo.T page=1:10 slot=0\n  row {1}\n", i + 1, rows[i]);
            File.WriteAllText(path, text.ToString());
            try
            {
                // The single source is the written file, read as a detached .ldf.
                LogSource source = CoreEngineer.CreateLogSource(null,
                    new List<SourceProperties> { new SourceProperties(SourceType.DetachedLdf, path) }.AsReadOnly(), null,
                    LogReconstructionLevel.Exhaustive);
                // ToList finishes the enumeration inside the try, before the finally deletes the
                // file.
                return source.CreateSequentialReader(LogReadingHint.ForwardDirection)
                    .Cast<InsertRowOperation>().Select(operation => operation[(ushort)0]).ToList();
            }
            finally
            {
                // Runs even when reading throws, so no file is left behind.
                File.Delete(path);
            }
        }

        private static Row ReadRow(string row)
        {
            return ReadRows(row)[0];
        }

        [Fact]
        public void FieldSqlTextQuotesAndFormatsEachType()
        {
            // Only the Price column is given but not checked here.
            Row row = ReadRow("Id=5, Name=N'O''Brien', Code='ab', Price=3.5, Amount=10.50, Flag=1, Born='2026-11-30 09:15:02.123', " +
                "Day='2026-11-30', Data=0x0A0B, Guid='6f9619ff-8b86-d011-b42d-00cf4fc964ff', Variant=int:5, Small=NULL");

            // GetValueAsSqlString follows each column type. Unicode text gets an N prefix and a
            // doubled inner quote. varchar gets plain quotes. decimal keeps its scale, so 10.50
            // stays 10.50. datetime and date drop the dashes. Binary becomes 0x followed by hex.
            // sql_variant becomes a CAST to its base type. A null becomes the bare word NULL.
            Assert.Equal("5", row["Id"].GetValueAsSqlString());
            Assert.Equal("N'O''Brien'", row["Name"].GetValueAsSqlString());
            Assert.Equal("'ab'", row["Code"].GetValueAsSqlString());
            Assert.Equal("10.50", row["Amount"].GetValueAsSqlString());
            Assert.Equal("1", row["Flag"].GetValueAsSqlString());
            Assert.Equal("'20261130 09:15:02.123'", row["Born"].GetValueAsSqlString());
            Assert.Equal("'20261130'", row["Day"].GetValueAsSqlString());
            Assert.Equal("0x0A0B", row["Data"].GetValueAsSqlString());
            Assert.Equal("'6f9619ff-8b86-d011-b42d-00cf4fc964ff'", row["Guid"].GetValueAsSqlString());
            Assert.Equal("CAST(5 AS INT)", row["Variant"].GetValueAsSqlString());
            Assert.Equal("NULL", row["Small"].GetValueAsSqlString());
        }

        [Fact]
        public void FieldTextUsesInvariantFormats()
        {
            Row row = ReadRow("Id=1, Name=N'x', Price=3.5, Ratio=0.25, Flag=0, Born='2026-11-30 09:15:02.123', Day='2026-11-30', Small=NULL");

            // ToString uses fixed formats. money shows four decimals, so 3.5 becomes "3.5000".
            // float shows its shortest form. datetime keeps dashes and milliseconds, unlike the
            // SQL text. Text is shown without quotes or prefix.
            Assert.Equal("3.5000", row["Price"].ToString());
            Assert.Equal("0.25", row["Ratio"].ToString());
            Assert.Equal("0", row["Flag"].ToString());
            Assert.Equal("2026-11-30 09:15:02.123", row["Born"].ToString());
            Assert.Equal("2026-11-30", row["Day"].ToString());
            Assert.Equal("x", row["Name"].ToString());
            Assert.Equal("NULL", row["Small"].ToString());
            // A null field prints "NULL", but GetValue returns DBNull.Value, not the string.
            Assert.Equal(DBNull.Value, row["Small"].GetValue());
        }

        [Fact]
        public void FieldComparisonsFollowValuesAndPutNullFirst()
        {
            // The first two rows differ only in Id. The third shares Id 5 with the first but has a
            // larger Name, shorter Data and a non-null Small.
            List<Row> rows = ReadRows(
                "Id=5, Name=N'abc', Data=0x0102, Small=NULL",
                "Id=7, Name=N'abc', Data=0x0102, Small=NULL",
                "Id=5, Name=N'abd', Data=0x01, Small=3");
            Row first = rows[0], second = rows[1], third = rows[2];

            Assert.True(first["Id"].Equals(third["Id"]));
            Assert.True(first["Id"] == third["Id"]);
            Assert.True(first["Id"] < second["Id"]);
            Assert.True(second["Id"] > first["Id"]);
            Assert.Equal(0, first["Name"].CompareTo(second["Name"]));
            Assert.True(first["Name"].CompareTo(third["Name"]) < 0);

            // Two nulls are equal, and a null sorts before 3. Yet == between a null and 3 is
            // false.
            Assert.True(first["Small"].Equals(second["Small"]));
            Assert.True(first["Small"].CompareTo(third["Small"]) < 0);
            Assert.True(third["Small"].CompareTo(first["Small"]) > 0);
            Assert.False(first["Small"] == third["Small"]);

            Assert.True(first["Data"].Equals(second["Data"]));
            // 0x0102 sorts after its prefix 0x01.
            Assert.True(first["Data"].CompareTo(third["Data"]) > 0);

            // Equal fields hash alike, so a set keeps one of them.
            Assert.Single(new HashSet<Field> { first["Small"], second["Small"] });
            Assert.Single(new HashSet<Field> { first["Data"], second["Data"] });

            // Fields of different types order by their type; they are never equal.
            Assert.NotEqual(0, first["Id"].CompareTo(first["Small"]));
            Assert.False(first["Id"].Equals(first["Name"]));
            // A field never equals null and always sorts after it.
            Assert.False(first["Id"].Equals(null));
            Assert.True(first["Id"].CompareTo((IField)null) > 0);
        }

        [Fact]
        public void FieldBinaryStreamHoldsTheBytesAndComparesByContent()
        {
            // The first two rows hold the same bytes, and the third holds a prefix of them.
            List<Row> rows = ReadRows("Id=1, Data=0x0A0B0C", "Id=2, Data=0x0A0B0C", "Id=3, Data=0x0A0B");
            using (BinaryStream stream = rows[0]["Data"].GetBinaryStream())
            using (BinaryStream same = rows[1]["Data"].GetBinaryStream())
            using (BinaryStream shorter = rows[2]["Data"].GetBinaryStream())
            {
                var buffer = new byte[8];
                // Read returns 3 even though the buffer asks for 8, because only three bytes are
                // there.
                Assert.Equal(3, stream.Read(buffer, 0, buffer.Length));
                Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C }, buffer.Take(3).ToArray());
                Assert.True(stream.Equals(same));
                // Streams compare by content, and a prefix sorts first.
                Assert.True(shorter.CompareTo(same) < 0);
            }
        }

        [Fact]
        public void RowFindsFieldsByColumnIdAndByNameInAnyCase()
        {
            // Only three columns are given, out of order. The row still holds every declared
            // column in declaration order.
            Row row = ReadRow("Code='x', Id=5, Name=N'abc'");

            Assert.Equal(13, row.Count);
            // The numeric indexer is the 1-based column id. It returns the same Field instance as
            // the name indexer, and names match in any case.
            Assert.Same(row[1], row["Id"]);
            Assert.Same(row[2], row["NAME"]);
            Assert.Equal("Code", row[3].Name);
            Assert.True(row[4].IsNull);
            // An id past the last column or an unknown name yields null, not an exception.
            Assert.Null(row[14]);
            Assert.Null(row["Missing"]);
            Assert.Equal(new[] { "Id", "Name", "Code", "Price" }, row.Cast<IField>().Select(field => field.Name).Take(4).ToArray());
            // Both keys hold only Id.
            Assert.Equal(new[] { "Id" }, row.ClusteredKey.Cast<IField>().Select(field => field.Name).ToArray());
            Assert.Equal(1, row.PrimaryKey.Count);
        }

        [Fact]
        public void LsnParsesTheSqlServerFormatAndOrdersByItsParts()
        {
            // The text form is three lowercase hex parts of 8, 8 and 4 digits.
            Lsn lsn = Lsn.Parse("0000002a:000001b8:0002");
            Assert.Equal(0x2au, lsn.Lsn1);
            Assert.Equal(0x1b8u, lsn.Lsn2);
            Assert.Equal((ushort)2, lsn.Lsn3);
            Assert.Equal("0000002a:000001b8:0002", lsn.ToString());
            // Parse also takes the parenthesised form with a 0x prefix and uppercase hex.
            Assert.Equal(lsn, Lsn.Parse("(0x2A:0x1B8:0x2)"));
            // An empty string parses to Zero.
            Assert.Equal(Lsn.Zero, Lsn.Parse(""));
            Assert.True(Lsn.Zero.IsZero);
            Assert.False(lsn.IsZero);

            // Order compares Lsn1, then Lsn2, then Lsn3. An earlier part decides even when the
            // later parts are at their maximum.
            Assert.True(new Lsn(1, 0xffffffff, 0xffff) < new Lsn(2, 0, 0));
            Assert.True(new Lsn(2, 1, 0xffff) < new Lsn(2, 2, 0));
            Assert.True(new Lsn(2, 2, 1) < new Lsn(2, 2, 2));
            Assert.True(new Lsn(2, 2, 2) >= new Lsn(2, 2, 2));
            Assert.True(new Lsn(2, 2, 2) == Lsn.Parse("00000002:00000002:0002"));
            Assert.True(Lsn.Zero < lsn);

            // A missing part or a non-hex part throws FormatException.
            Assert.Throws<FormatException>(() => Lsn.Parse("0000002a:000001b8"));
            Assert.Throws<FormatException>(() => Lsn.Parse("zz:1:1"));
        }

        /// <summary>
        /// Builds a committed user transaction whose end time is two seconds after its start, which
        /// the Duration check relies on. The id goes into the second part of TransactionId, with 0
        /// as the first part. source may be null when only identity is tested.
        /// </summary>
        private static Transaction NewTransaction(ILogOperationSource source, uint id, Lsn begin, Lsn end)
        {
            return new Transaction(source, new TransactionId(0, id), TransactionState.Committed, TransactionType.User,
                new DateTime(2026, 11, 30, 9, 0, 0), new DateTime(2026, 11, 30, 9, 0, 2), "sa", true, 53, "INSERT", null, null,
                begin, end);
        }

        [Fact]
        public void TransactionsAreEqualByIdAndOrderedById()
        {
            // Zero LSNs are enough because these transactions are never read.
            Transaction first = NewTransaction(null, 0x391, Lsn.Zero, Lsn.Zero);
            Transaction same = NewTransaction(null, 0x391, Lsn.Zero, Lsn.Zero);
            Transaction later = NewTransaction(null, 0x392, Lsn.Zero, Lsn.Zero);

            // Equality and order depend only on the id. The operators accept null: null == null
            // holds, and any transaction is greater than null.
            Assert.True(first.Equals(same));
            Assert.True(first.Equals((object)same));
            Assert.True(first == same);
            Assert.False(first != same);
            Assert.Equal(first.GetHashCode(), same.GetHashCode());
            Assert.False(first.Equals(later));
            Assert.True(first < later);
            Assert.True(later >= first);
            Assert.False(first.Equals(null));
            Assert.False(first == null);
            Assert.True((Transaction)null == null);
            Assert.True(first > null);
            Assert.Equal(TimeSpan.FromSeconds(2), first.Duration);
        }

        [Fact]
        public void TransactionReadsItsOwnOperationsBetweenItsLsnsInBothDirections()
        {
            // The operations at 1:1:1 and 1:1:4 belong to transaction 7, with one of transaction 8
            // between them. RecordingSource ignores the limits and returns all three, so the
            // result of two shows that Transaction itself drops other ids.
            var source = new RecordingSource();
            Lsn begin = new Lsn(1, 1, 1), end = new Lsn(1, 1, 4);
            source.Operations.Add(new FakeOperation(new Lsn(1, 1, 1), 7));
            source.Operations.Add(new FakeOperation(new Lsn(1, 1, 2), 8));
            source.Operations.Add(new FakeOperation(new Lsn(1, 1, 4), 7));
            Transaction transaction = NewTransaction(source, 7, begin, end);

            // Forward reading passes begin as the lower limit and end as the upper limit.
            Assert.Equal(new[] { new Lsn(1, 1, 1), new Lsn(1, 1, 4) }, transaction.Select(operation => operation.Lsn).ToArray());
            Assert.Equal(LogReadingHint.ForwardDirection, source.LastHint);
            Assert.Equal(begin, source.LastLower);
            Assert.Equal(end, source.LastUpper);

            // Reversed reading swaps the limits and uses the reverse hint.
            Assert.Equal(2, transaction.GetReversedOperations().Count());
            Assert.Equal(LogReadingHint.ReverseDirection, source.LastHint);
            Assert.Equal(end, source.LastLower);
            Assert.Equal(begin, source.LastUpper);
        }

        /// <summary>
        /// Only the LSN and the transaction id carry data. Equality and order follow the LSN.
        /// </summary>
        private sealed class FakeOperation : ILogOperation
        {
            public FakeOperation(Lsn lsn, uint transactionId)
            {
                Lsn = lsn;
                TransId = new TransactionId(0, transactionId);
            }

            public Lsn Lsn { get; }
            public Lsn PreviousOperationLsn { get { return Lsn.Zero; } }
            public TransactionId TransId { get; }
            public Transaction Transaction { get { return null; } }
            public object Accept(ILogOperationVisitor visitor) { return visitor.Visit(this); }
            public bool Equals(ILogOperation other) { return other != null && other.Lsn == Lsn; }
            public int CompareTo(ILogOperation other) { return Lsn.CompareTo(other.Lsn); }
            public int CompareTo(object other) { return CompareTo(other as ILogOperation); }
        }

        /// <summary>A source that remembers how it was read.</summary>
        private sealed class RecordingSource : ILogOperationSource, ILogOperationSourceSequentialReader
        {
            /// <summary>
            /// Kept in the order added, which is read as forward order.
            /// </summary>
            public readonly List<ILogOperation> Operations = new List<ILogOperation>();
            /// <summary>
            /// Each call to CreateSequentialReader overwrites these fields, so the test checks them
            /// right after each read.
            /// </summary>
            public LogReadingHint LastHint;
            public Lsn LastLower, LastUpper;

            public LogReadingHint DefaultReadingHint { get; set; }
            /// <summary>
            /// First and Last throw on an empty list.
            /// </summary>
            public Lsn FirstLsn { get { return Operations.First().Lsn; } }
            public DateTime FirstTransactionTime { get { return DateTime.MinValue; } }
            public Lsn LastLsn { get { return Operations.Last().Lsn; } }
            public DateTime LastTransactionTime { get { return DateTime.MaxValue; } }
            public LogReadingHint ReadingHint { get { return LastHint; } }
            public ILogOperationSource Source { get { return this; } }
            public ILogOperationSourceRandomReader CreateRandomReader() { throw new NotSupportedException(); }
            public ILogOperationSourceRandomReader CreateRandomReader(LogReadingHint readingHint) { throw new NotSupportedException(); }
            /// <summary>
            /// The overload without limits records Zero for both limits.
            /// </summary>
            public ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint) { return CreateSequentialReader(readingHint, Lsn.Zero, Lsn.Zero); }
            public Transaction GetTransaction(TransactionId id) { return null; }

            /// <summary>
            /// Returns itself as the reader, so the reader and the source share the recorded hint.
            /// </summary>
            public ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint, Lsn lowerLimit, Lsn upperLimit)
            {
                LastHint = readingHint;
                LastLower = lowerLimit;
                LastUpper = upperLimit;
                return this;
            }

            public IEnumerator<ILogOperation> GetEnumerator()
            {
                // The hint is read when enumeration starts. Enumerable.Reverse gives a reversed
                // sequence without changing the list, while List.Reverse would reorder the list in
                // place.
                IEnumerable<ILogOperation> operations = LastHint == LogReadingHint.ReverseDirection ? Enumerable.Reverse(Operations) : Operations;
                return operations.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
