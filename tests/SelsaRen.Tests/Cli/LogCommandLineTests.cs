/*
 * Runs the log program's command line in-process against a private copy of the Shop example folder
 * and checks the files and exit codes it produces. The constructor copies the example into a fresh
 * temp folder and points SELSAREN_SQLSERVER at it; Dispose removes the folder again. Run invokes
 * the program's entry point with an argument array while capturing Console.Out, and returns the
 * exit code with the captured text. Online adds the connection switches for the online log, Output
 * places result files in an "out" subfolder, and SplitCommandLine and Rows let tests pass
 * shell-style switches and pick operation rows out of CSV files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SelsaRen.Common.Db;
using SelsaRen.Engine;
using SelsaRen.Log;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Cli;
using Xunit;
using Database = SelsaRen.Engine.Database;

namespace SelsaRen.Tests
{
    // xunit runs with -noshadow: the HTML outputs read converter.xsl and styles.css beside
    // SelsaRen.Log.exe, which a shadow copy leaves behind.
    /// <summary>
    /// The log program's command line, started as Program.Main starts it, on a copy of the example
    /// database of the stand-in SQL Server. The licence stand-in refuses, so the program runs under
    /// evaluation and exports every 10th matching operation, the first one included.
    /// </summary>
    public class LogCommandLineTests : IDisposable
    {
        /// <summary>
        /// Tests that keep the first operation of the example log expect this LSN in their output;
        /// the DDL-only test expects it to be absent.
        /// </summary>
        private const string FIRST_LSN = "0000002a:000001b8:0002";

        /// <summary>
        /// Unique per test instance through a GUID, so tests never share output files or database
        /// copies.
        /// </summary>
        private readonly string m_folder;
        /// <summary>
        /// Each database is a subfolder of this folder, named after the database given with /d.
        /// </summary>
        private readonly string m_server;

        /// <summary>
        /// xunit creates a new instance for every test, so every test starts from an unchanged copy
        /// of the example.
        /// </summary>
        public LogCommandLineTests()
        {
            // Lower-case names only: Program rewrites every "/D" in an argument to "/detached".
            m_folder = Path.Combine(Path.GetTempPath(), "selsaren-cli-" + Guid.NewGuid().ToString("n"));
            m_server = Path.Combine(m_folder, "server");
            // Only the files directly inside the Shop folder are copied, because CopyFolder does
            // not descend into subfolders.
            CopyFolder(Path.Combine(ExamplesFolder(), "sqlserver", "Shop"), Path.Combine(m_server, "Shop"));
            // The variable is process-wide, so it holds the server folder of whichever instance
            // was constructed last.
            Environment.SetEnvironmentVariable("SELSAREN_SQLSERVER", m_server);
        }

        public void Dispose()
        {
            // An IOException, for example from a file still held open, is ignored so cleanup
            // cannot fail a test; the temp folder then stays behind.
            try
            {
                Directory.Delete(m_folder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Each switch takes its output path right after the colon; the expected text shows that
        /// the format holds at least one operation read from the log.
        /// </summary>
        [Theory]
        [InlineData("/csv:", "log.csv", "Alice Martin")]
        [InlineData("/html:", "log.html", "Alice Martin")]
        [InlineData("/xml:", "log.xml", "<operation lsn=\"" + FIRST_LSN)]
        [InlineData("/sql:", "log.sql", "INSERT INTO SELSAREN_LOG_OPERATION VALUES('" + FIRST_LSN)]
        [InlineData("/undo:", "undo.sql", "UPDATE [dbo].[Customers] SET [Name] = N'Alice Martin' WHERE [Id] = 1")]
        [InlineData("/redo:", "redo.sql", "VALUES (1, N'Alice Martin', N'Berlin'")]
        [InlineData("/baxml:", "ba.xml", "<Operation Time=")]
        [InlineData("/bahtm:", "ba.html", "Alice Martin")]
        [InlineData("/basql:", "ba.sql", "INSERT INTO SELSAREN_BEFORE_AFTER_DETAIL VALUES('" + FIRST_LSN)]
        public void EachOutputHoldsTheOperationsOfTheOnlineLog(string outputSwitch, string fileName, string expected)
        {
            string output = Output(fileName);

            var run = Run(Online(outputSwitch + output));

            // The console text is passed as the message, so a failing run shows what the program
            // printed.
            Assert.True(run.ExitCode == 0, run.Output);
            string text = File.ReadAllText(output);
            Assert.Contains(expected, text);
            // The evaluation notice is expected inside every one of these output formats, not only
            // on the console.
            Assert.Contains("under evaluation", text);
        }

        [Fact]
        public void BulkOutputsWriteTheScriptAndItsDataFilesBesideIt()
        {
            // The bulk switches write a script and take the names of its data files from the
            // script's base name, for example load.sql gives loadOperations.dat and
            // loadDetails.dat in the same folder.
            string script = Output("load.sql");
            string beforeAfterScript = Output("baload.sql");

            Assert.Equal(0, Run(Online("/bulk:" + script)).ExitCode);
            Assert.Equal(0, Run(Online("/bablk:" + beforeAfterScript)).ExitCode);

            Assert.Contains("BULK INSERT SELSAREN_LOG_OPERATION", File.ReadAllText(script));
            Assert.Contains(FIRST_LSN, File.ReadAllText(Output("loadOperations.dat")));
            Assert.Contains("Alice Martin", File.ReadAllText(Output("loadDetails.dat")));
            Assert.Contains("BULK INSERT SELSAREN_BEFORE_AFTER_OPERATION", File.ReadAllText(beforeAfterScript));
            Assert.Contains(FIRST_LSN, File.ReadAllText(Output("baloadOperations.dat")));
        }

        [Fact]
        public void BeforeAfterScriptsKeyEachDatabaseByItsOwnName()
        {
            // Depot starts as a copy of Shop, so both databases hold the same operations and only
            // the key can tell them apart.
            string depot = Path.Combine(m_server, "Depot");
            CopyFolder(Path.Combine(m_server, "Shop"), depot);
            string described = Path.Combine(depot, "database.txt");
            // The copied description still declares database Shop; it is rewritten so the program
            // reports Depot for the copy.
            File.WriteAllText(described, File.ReadAllText(described).Replace("database Shop", "database Depot"));
            string shop = Output("shop.sql");
            string other = Output("depot.sql");

            Assert.Equal(0, Run(Online("/basql:" + shop)).ExitCode);
            // The log name stays Shop_log because the copied files keep their names.
            Assert.Equal(0, Run("/s:SHOPSERVER", "/d:Depot", "/e", "/o:Shop_log", "/basql:" + other).ExitCode);

            // Group 1 captures the possibly negative integer key of the database row; without a
            // match both keys would be empty strings and the NotEqual check would fail.
            string shopKey = Regex.Match(File.ReadAllText(shop), @"DATABASE VALUES\((-?\d+), 'SHOPSERVER', 'Shop'\)").Groups[1].Value;
            string otherKey = Regex.Match(File.ReadAllText(other), @"DATABASE VALUES\((-?\d+), 'SHOPSERVER', 'Depot'\)").Groups[1].Value;
            Assert.NotEqual(shopKey, otherKey);
            // The operation rows of the Depot script must refer to Depot's own key, not to Shop's.
            Assert.Contains("OPERATION VALUES('" + FIRST_LSN + "', " + otherKey + ",", File.ReadAllText(other));
        }

        [Fact]
        public void ExportToADatabaseRunsTheBatchesOnTheStandInServer()
        {
            // /todb exports the operations and /badb the before-and-after data into database Audit
            // on the same server.
            Assert.Equal(0, Run(Online("/todb", "/exs:SHOPSERVER", "/exd:Audit", "/ext")).ExitCode);
            Assert.Equal(0, Run(Online("/badb", "/exs:SHOPSERVER", "/exd:Audit", "/ext")).ExitCode);

            // The server folder records each batch it executed in the target database's
            // executed.sql, so the test can read back what the program ran.
            string executed = File.ReadAllText(Path.Combine(m_server, "Audit", "executed.sql"));
            Assert.Contains("CREATE TABLE SELSAREN_LOG_OPERATION", executed);
            Assert.Contains("INSERT INTO SELSAREN_LOG_OPERATION VALUES('" + FIRST_LSN, executed);
            Assert.Contains("INSERT INTO SELSAREN_BEFORE_AFTER_OPERATION VALUES('" + FIRST_LSN, executed);
        }

        /// <summary>
        /// Paths are relative to the examples folder, so these sources are read from the original
        /// files, not from the per-test copy; /D: is expected to read the same detached file as
        /// /dt:.
        /// </summary>
        [Theory]
        [InlineData("/b:", "sqlserver/Shop/Shop_log_1.trn")]
        [InlineData("/dbb:", "sqlserver/Shop/Shop_full.bak")]
        [InlineData("/dt:", "detached/Shop_log.ldf")]
        [InlineData("/D:", "detached/Shop_log.ldf")]
        public void BackupsAndDetachedFilesAreReadAsSources(string sourceSwitch, string file)
        {
            string output = Output("source.csv");
            string path = Path.Combine(ExamplesFolder(), file);
            var args = new List<string> { "/s:SHOPSERVER", "/d:Shop", "/e", sourceSwitch + path, "/csv:" + output };
            // A full backup is read with the online log it continues.
            if (sourceSwitch == "/dbb:")
                args.Add("/o:Shop_log");

            var run = Run(args.ToArray());

            Assert.True(run.ExitCode == 0, run.Output);
            // The expected LSN is read from the source file itself, so each case checks the first
            // operation of its own source.
            Assert.Contains(FirstLsnOf(path), File.ReadAllText(output));
        }

        [Fact]
        public void ContinuousAuditingReadsOnlyWhatIsNewOnTheNextRun()
        {
            string tracking = Output("tracking.xml");
            string first = Output("first.xml");
            string second = Output("second.xml");
            string third = Output("third.xml");
            // The first run reads the whole log and stores its position in the tracking file given
            // with /cont.
            Assert.Equal(0, Run(Online("/cont:" + tracking, "/xml:" + first)).ExitCode);
            // With nothing new in the log, the second run must write no operation element at all.
            Assert.Equal(0, Run(Online("/cont:" + tracking, "/xml:" + second)).ExitCode);
            // The appended block follows the database.txt layout: a transaction line, an operation
            // line with its LSN, table, page and slot, then the row before and after the change.
            File.AppendAllText(Path.Combine(m_server, "Shop", "database.txt"),
                "\ntransaction 0000:000003a0 user=sa name=UPDATE begin=2026-12-03T10:00:00.000 end=2026-12-03T10:00:00.100 spid=53\n" +
                "  update 0000002a:00000300:0002 dbo.Customers page=1:50 slot=0\n" +
                "    before Id=1, Name=N'Alice Martin-Weber', City=N'Berlin', Email='alice@example.com', Joined='2026-11-30 09:15:02.123'\n" +
                "    after  Id=1, Name=N'Alice Martin-Weber', City=N'Potsdam', Email='alice@example.com', Joined='2026-11-30 09:15:02.123'\n");

            Assert.Equal(0, Run(Online("/cont:" + tracking, "/xml:" + third)).ExitCode);

            Assert.Contains(FIRST_LSN, File.ReadAllText(first));
            Assert.DoesNotContain("<operation ", File.ReadAllText(second));
            string news = File.ReadAllText(third);
            Assert.Contains("lsn=\"0000002a:00000300:0002\"", news);
            Assert.DoesNotContain(FIRST_LSN, news);
            // The tracking file must now hold the LSN of the newly read operation, so a fourth run
            // would start after it.
            Assert.Contains("0000002a:00000300:0002", File.ReadAllText(tracking));
        }

        [Fact]
        public void ASavedProjectRunsWithItsSessionSourcesAndOutputs()
        {
            string projectFile = Output("session.axlp");
            string output = Output("project.csv");
            var project = new LogProject();
            // The project holds its connection, one online source and a CSV output, and /pr is
            // expected to need no other switch.
            project.Session = new CurrentSession("SHOPSERVER", "Shop", true, string.Empty, string.Empty);
            project.Sources = new List<SelectedItem<SourceProperties>>
            {
                new SelectedItem<SourceProperties>(true, new SourceProperties(SourceType.Online, "Shop_log"))
            };
            // The time range is set to everything so the run is not narrowed by a time window.
            project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.Everything;
            project.AddOutput(new ExportTypeCsv(output));
            project.Save(projectFile);

            var run = Run("/pr:" + projectFile);

            Assert.True(run.ExitCode == 0, run.Output);
            Assert.Contains(FIRST_LSN, File.ReadAllText(output));
        }

        [Fact]
        public void DdlOperationsAreReconstructedWithTheirScripts()
        {
            string output = Output("ddl.csv");

            // /ops:DDLALL keeps only schema operations, so the output must hold the reconstructed
            // CREATE TABLE script and no row of the first, non-DDL operation.
            Assert.Equal(0, Run(Online("/ops:DDLALL", "/csv:" + output)).ExitCode);

            string text = File.ReadAllText(output);
            Assert.Contains("CREATE TABLE", text);
            Assert.Contains("CREATE TABLE [dbo].[Suppliers]", text);
            Assert.DoesNotContain(FIRST_LSN, text);
        }

        /// <summary>
        /// Each case gives the filter switches, text that every kept row must contain, and text
        /// that no row may contain.
        /// </summary>
        [Theory]
        [InlineData("/tbls:dbo.Orders", "Orders", "Customers")]
        [InlineData("/usrs:admin", "admin", "shopweb")]
        [InlineData("/eusr:sa shopweb", "admin", "shopweb")]
        [InlineData("/tr:ROLLBACK", "ABORTED", "COMMITTED")]
        [InlineData("/ops:DELETE", "DELETE", "INSERT")]
        [InlineData("/ss:61", "shopweb", "admin")]
        [InlineData("/ds:SignUpAndOrder", "SignUpAndOrder", "PlaceOrders")]
        [InlineData("/tbls:dbo.Orders \"/fs:[Orders].[Amount] < '100'\"", "\"1002\"", "\"1001\"")]
        [InlineData("/tbls:dbo.Customers \"/fs:[Customers].[Email] <> 'alice'\"", FIRST_LSN, "0000002a:000001b8:0004")]
        [InlineData("/md:1", "admin", "shopweb")]
        [InlineData("\"/from:2026-12-01 00:00:00\"", "2026-12-0", "2026-11-30")]
        public void FiltersKeepOnlyTheMatchingOperations(string filter, string kept, string dropped)
        {
            string output = Output("filtered.csv");

            // The filter is written as on a shell's command line.
            var run = Run(Online(new[] { "/ec:operation", "object", "user", "state", "description", "begintime", "/csv:" + output }
                .Concat(SplitCommandLine(filter)).ToArray()));

            Assert.True(run.ExitCode == 0, run.Output);
            string[] rows = Rows(output);
            // Without this check an empty result would pass both All assertions.
            Assert.NotEmpty(rows);
            Assert.All(rows, row => Assert.Contains(kept, row));
            Assert.All(rows, row => Assert.DoesNotContain(dropped, row));
        }

        [Fact]
        public void HelpListsTheSwitchesByCategory()
        {
            var run = Run("/?");

            Assert.True(run.ExitCode == 0, run.Output);
            Assert.Contains("Connection options:", run.Output);
            Assert.Contains("Export options:", run.Output);
            Assert.Contains("/csv:<value>", run.Output);
            // Switches with a short and a long form are listed together on one help line.
            Assert.Contains("/v, /verbose", run.Output);
            // The nocheck switch must not appear in the help text.
            Assert.DoesNotContain("nocheck", run.Output);
        }

        [Fact]
        public void BadSwitchesEndWithTheirExitCodes()
        {
            string output = Output("existing.csv");
            // The existing file lets the test check that a run without /f leaves it untouched.
            File.WriteAllText(output, "x");

            // /from together with /last is expected to end with exit code 4 and name /last in the
            // message.
            var combination = Run(Online("/from:2026-11-30", "/last:01:00:00", "/csv:" + Output("x.csv")));
            // A missing database, a missing output and an unknown switch all share exit code 7.
            var missingDatabase = Run("/s:SHOPSERVER", "/e", "/csv:" + Output("x.csv"));
            var noOutput = Run(Online());
            var unknown = Run(Online("/csv:" + Output("x.csv"), "/nosuchswitch"));
            // An existing output file without /f is expected to end with exit code 16 and keep its
            // content.
            var existing = Run(Online("/csv:" + output));
            string kept = File.ReadAllText(output);
            // With /f the same file is overwritten and then holds the exported operations.
            var forced = Run(Online("/csv:" + output, "/f"));

            Assert.Equal(4, combination.ExitCode);
            Assert.Contains("/last", combination.Output);
            Assert.Equal(7, missingDatabase.ExitCode);
            Assert.Equal(7, noOutput.ExitCode);
            Assert.Equal(7, unknown.ExitCode);
            Assert.Equal(16, existing.ExitCode);
            Assert.Equal("x", kept);
            Assert.Equal(0, forced.ExitCode);
            Assert.Contains(FIRST_LSN, File.ReadAllText(output));
        }

        [Fact]
        public void FieldFilterParserBuildsTheConditionsOfTheFieldsSwitch()
        {
            // The parser checks table and column names against this database, so an unknown table
            // makes it return null.
            var database = CoreEngineer.CreateDatabase(new Database.ConnectionProperties
            {
                server = "SHOPSERVER",
                database = "Shop",
                ntAuthentication = true,
                application = "SelsaRen Log"
            }, true);
            var parser = new FieldFilterParser();

            // The three strings cover a parenthesised AND pair, a quote doubled inside a value and
            // an OR; the first comparison of each string is the result item and the ones after it
            // go into its Conditions with their logical operator.
            FieldComparer[] parsed = parser.FieldFilterParse(new[]
            {
                "([Orders].[Amount] > '100') AND ([Orders].[Note] LIKE 'gift%')",
                "[Customers].[Name] = 'Bob O''Neill'",
                "[Orders].[Paid] = '1' OR [Orders].[Amount] <= '10'"
            }, database);
            FieldComparer[] wrongTable = new FieldFilterParser().FieldFilterParse(new[] { "[Nope].[X] = '1'" }, database);
            var unquoted = new FieldFilterParser();
            // A value without quotes fails, and ParseError is expected to explain the failure.
            FieldComparer[] wrongValue = unquoted.FieldFilterParse(new[] { "[Orders].[Amount] = 5" }, database);
            var unfinished = new FieldFilterParser();
            FieldComparer[] noValue = unfinished.FieldFilterParse(new[] { "[Orders].[Amount] >" }, database);
            FieldComparer[] noOperator = new FieldFilterParser().FieldFilterParse(new[] { "[Orders].[Amount]" }, database);
            // An operator followed directly by the quoted value, without a blank, is expected to
            // fail as well.
            FieldComparer[] shortValue = new FieldFilterParser().FieldFilterParse(new[] { "[Orders].[Amount] >'1'" }, database);

            Assert.Equal(3, parsed.Length);
            Assert.Equal(DmlFilterFieldComparisonOperator.GreaterThan, parsed[0].ComparisonOp);
            Assert.Equal("100", parsed[0].Value);
            Assert.Equal(DmlFilterFieldLogicalOperator.And, parsed[0].Conditions[0].LogicalOp);
            Assert.Equal(DmlFilterFieldComparisonOperator.Like, parsed[0].Conditions[0].ComparisonOp);
            Assert.Equal("gift%", parsed[0].Conditions[0].Value);
            Assert.Equal("Bob O'Neill", parsed[1].Value);
            Assert.Equal("1", parsed[2].Value);
            Assert.Equal(DmlFilterFieldLogicalOperator.Or, parsed[2].Conditions[0].LogicalOp);
            Assert.Equal(DmlFilterFieldComparisonOperator.LessThanOrEqual, parsed[2].Conditions[0].ComparisonOp);
            Assert.Equal("10", parsed[2].Conditions[0].Value);
            Assert.Null(wrongTable);
            Assert.Null(wrongValue);
            Assert.NotEmpty(unquoted.ParseError);
            Assert.Null(noValue);
            Assert.NotEmpty(unfinished.ParseError);
            Assert.Null(noOperator);
            Assert.Null(shortValue);
        }

        [Fact]
        public void CliTranslatorWritesACommandThatRunsTheProjectAgain()
        {
            string output = Output("translated.csv");
            var project = new LogProject();
            project.Session = new CurrentSession("SHOPSERVER", "Shop", true, string.Empty, string.Empty);
            project.Database = CoreEngineer.CreateDatabase(new Database.ConnectionProperties
            {
                server = "SHOPSERVER",
                database = "Shop",
                ntAuthentication = true,
                application = "SelsaRen Log"
            }, true);
            // Two sources, so that the online log is named (a lone online source is left to the
            // default, which asks SQL Server itself for the database's log files).
            project.Sources = new List<SelectedItem<SourceProperties>>
            {
                new SelectedItem<SourceProperties>(true, new SourceProperties(SourceType.Online, "Shop_log")),
                new SelectedItem<SourceProperties>(true, new SourceProperties(SourceType.Backup, Path.Combine(m_server, "Shop", "Shop_log_1.trn")))
            };
            project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.Everything;
            // The user filter should make every row of the rerun belong to shopweb.
            project.LogFilter.UserNamesToPass = new[] { "shopweb" };
            ITable orders = project.Database.TablesCollection.First(t => t.Name == "Orders");
            var amount = new FieldComparer { Table = orders.Id, Column = Column(orders, "Amount"), ComparisonOp = DmlFilterFieldComparisonOperator.GreaterThan, Value = "100", LogicalOp = DmlFilterFieldLogicalOperator.Or };
            amount.Conditions.Add(new FieldComparer { Table = orders.Id, Column = Column(orders, "Note"), ComparisonOp = DmlFilterFieldComparisonOperator.Equal, Value = "it's a gift", LogicalOp = DmlFilterFieldLogicalOperator.And });
            // A condition on a table the database no longer has (a dropped table) is left out of the command.
            var dropped = new FieldComparer { Table = int.MaxValue, Column = 1, ComparisonOp = DmlFilterFieldComparisonOperator.Equal, Value = "1", LogicalOp = DmlFilterFieldLogicalOperator.And };
            project.LogFilter.FieldComparerItemsToPass = new[] { amount, dropped };
            project.AddOutput(new ExportTypeCsv(output));

            // The translated command is split as a shell would split it and run as it stands, so
            // it has to quote its own values.
            string command = CliTranslator.Translate(project, false, true);
            string[] args = SplitCommandLine(command);
            var run = Run(args);
            var parser = new FieldFilterParser();
            // Single throws unless exactly one /fields argument was written.
            string fieldsValue = args.Single(arg => arg.StartsWith("/fields:", StringComparison.Ordinal)).Substring("/fields:".Length);
            FieldComparer[] fields = parser.FieldFilterParse(new[] { fieldsValue }, project.Database);

            Assert.Contains("/server:SHOPSERVER", command);
            Assert.Contains("/users:shopweb", command);
            Assert.Contains("/online:Shop_log", command);
            // The command and the parser's error are joined into the message, so a failed parse
            // shows both.
            Assert.True(fields != null, command + " | " + parser.ParseError);
            Assert.Equal("100", fields[0].Value);
            Assert.Equal(DmlFilterFieldComparisonOperator.GreaterThan, fields[0].ComparisonOp);
            Assert.Equal("it's a gift", fields[0].Conditions[0].Value);
            Assert.Equal(DmlFilterFieldLogicalOperator.And, fields[0].Conditions[0].LogicalOp);
            Assert.DoesNotContain("/v ", command);
            // A trailing /f lets the translated command overwrite the output of an earlier run.
            Assert.EndsWith("/f", command);
            Assert.True(run.ExitCode == 0, run.Output);
            string[] rows = Rows(output);
            Assert.NotEmpty(rows);
            Assert.All(rows, row => Assert.Contains("shopweb", row));
        }

        private static int Column(ITable table, string name)
        {
            // First throws if the table has no column of that name, which fails the test early.
            return table.Columns.First(c => c.Name == name).Id;
        }

        private static string[] Online(params string[] args)
        {
            // Switches given here come after the connection switches, so a test adds only its
            // output and filter switches.
            return new[] { "/s:SHOPSERVER", "/d:Shop", "/e", "/o:Shop_log" }.Concat(args).ToArray();
        }

        private string Output(string name)
        {
            // CreateDirectory does nothing if the folder exists, so calling Output many times in
            // one test is harmless.
            Directory.CreateDirectory(Path.Combine(m_folder, "out"));
            return Path.Combine(m_folder, "out", name);
        }

        /// <summary>The operation rows of a CSV output (the lines that start with an LSN).</summary>
        private static string[] Rows(string csv)
        {
            // Header lines do not begin with a quoted "0000", so only operation rows remain; this
            // relies on the CSV quoting each LSN.
            return File.ReadAllLines(csv).Where(line => line.StartsWith("\"0000", StringComparison.Ordinal)).ToArray();
        }

        private static string FirstLsnOf(string logFile)
        {
            // The first line whose first word is insert, update or delete gives the LSN as its
            // second word, for example "  update 0000002a:00000300:0002 dbo.Customers ..." yields
            // 0000002a:00000300:0002.
            foreach (string line in File.ReadAllLines(logFile))
            {
                string[] words = line.Trim().Split(' ');
                if (words.Length > 1 && (words[0] == "insert" || words[0] == "update" || words[0] == "delete"))
                    return words[1];
            }
            // A source without any operation line makes the test fail here instead of passing on
            // an empty expectation.
            throw new InvalidOperationException("no operation in " + logFile);
        }

        /// <summary>Splits a command line as a shell would: blanks separate, double quotes group.</summary>
        private static string[] SplitCommandLine(string command)
        {
            var args = new List<string>();
            var current = new StringBuilder();
            // any records that the current argument has begun, so a pair of quotes alone still
            // adds an empty argument: a "" b gives "a", "" and "b".
            bool quoted = false, any = false;
            foreach (char c in command)
            {
                if (c == '"')
                {
                    // Quotes only switch grouping and are not copied, and there is no escape, so a
                    // quote cannot be part of an argument.
                    quoted = !quoted;
                    any = true;
                }
                else if (c == ' ' && !quoted)
                {
                    // Runs of blanks outside quotes add no empty arguments because any is false
                    // after the first blank.
                    if (any)
                        args.Add(current.ToString());
                    current.Clear();
                    any = false;
                }
                else
                {
                    current.Append(c);
                    any = true;
                }
            }
            if (any)
                args.Add(current.ToString());
            return args.ToArray();
        }

        private static (int ExitCode, string Output) Run(params string[] args)
        {
            // Console.Out is saved so the finally block can restore it even if the entry point
            // throws.
            TextWriter console = System.Console.Out;
            var output = new StringWriter();
            System.Console.SetOut(output);
            try
            {
                // The entry point receives the argument array as its single parameter, and its int
                // result is taken as the exit code; only standard output is captured, not
                // Console.Error.
                int exitCode = (int)typeof(LogConsole).Assembly.EntryPoint.Invoke(null, new object[] { args });
                return (exitCode, output.ToString());
            }
            finally
            {
                System.Console.SetOut(console);
            }
        }

        private static string ExamplesFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test's base directory until a folder holding examples/sqlserver is
            // found, so the tests run from any build output folder.
            while (folder != null && !Directory.Exists(Path.Combine(folder.FullName, "examples", "sqlserver")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, "examples");
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            // File.Copy throws if a file of that name already exists in the target.
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
        }
    }
}
