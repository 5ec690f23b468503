/*
 * End-to-end tests of the log program's windows, driven through the view models and controllers
 * the forms use. Each test instance copies the example Shop database into its own temp folder and
 * sets SELSAREN_SQLSERVER to it. Dispose disposes every model the helpers registered and deletes
 * the folder. Session fills a LogProject as the wizard's pages would, Grid starts auditing and
 * waits for the background row count to settle, and FilterPanel joins a filter view model to that
 * grid. Tests then compare rows, scripts, exported files and saved sessions with the example
 * database's text file or with fixed LSNs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Engine;
using SelsaRen.Log;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.ViewModel;
using SelsaRen.Log.Controls.Filter;
using SelsaRen.Log.Controls.Project;
using SelsaRen.Log.Forms;
using SelsaRen.LogRecover.Controls.Wizard;
using SelsaRen.Recover.Classes;
using Xunit;
using Database = SelsaRen.Engine.Database;

namespace SelsaRen.Tests
{
    /// <summary>
    /// The log program's windows, through the view models and controllers the windows join (the wizard model, the
    /// grid's ProjectViewModel and AuditorController, the options and mapping dialogs), on a copy of the example
    /// database of the stand-in SQL Server. The licence stand-in refuses, so every session is under evaluation.
    /// </summary>
    public class LogWindowsTests : IDisposable
    {
        /// <summary>
        /// The first operation of the example log: the grid's first row and the first LSN in the
        /// exports.
        /// </summary>
        private const string FIRST_LSN = "0000002a:000001b8:0002";
        /// <summary>Bob moves from Hamburg to Munich (transaction 0000:00000393).</summary>
        private const string BOB_MOVES = "0000002a:000001d0:0004";

        /// <summary>
        /// The unique root of the test instance; Dispose deletes it.
        /// </summary>
        private readonly string m_folder;
        /// <summary>
        /// Shop is copied under it, and the before/after export creates Audit beside Shop.
        /// </summary>
        private readonly string m_server;
        /// <summary>
        /// Grid, FilterPanel and the export test add to this list; Dispose disposes each entry.
        /// </summary>
        private readonly List<IDisposable> m_models = new List<IDisposable>();

        public LogWindowsTests()
        {
            m_folder = Path.Combine(Path.GetTempPath(), "selsaren-gui-" + Guid.NewGuid().ToString("n"));
            m_server = Path.Combine(m_folder, "server");
            CopyFolder(Path.Combine(ExamplesFolder(), "sqlserver", "Shop"), Path.Combine(m_server, "Shop"));
            // Set in each constructor, so every test sees its own copy.
            Environment.SetEnvironmentVariable("SELSAREN_SQLSERVER", m_server);
            // The program's log, started in Main, makes the folder where exports write their error logs.
            Directory.CreateDirectory(Utils.ApplicationLogFolder);
        }

        public void Dispose()
        {
            // Models are disposed before the folder is deleted. An IOException from the delete is
            // ignored, so a file still in use does not fail the test.
            m_models.ForEach(m => m.Dispose());
            try
            {
                Directory.Delete(m_folder, true);
            }
            catch (IOException)
            {
            }
        }

        [Fact]
        public void ANewSessionThroughTheWizardFillsTheGridWithTheLogsOperations()
        {
            // Session is called without a grid output. Choosing Export and then Grid leaves
            // exactly one output, a grid, so the later choice replaces the earlier one.
            var wizard = new WizardModel(null, RecoverType.TlogAuditing, null);
            LogProject project = Session(wizard.LogProject, false);
            wizard.ResultOptionSelected(ResultOptions.Export);
            wizard.ResultOptionSelected(ResultOptions.Grid);

            ProjectViewModel grid = Grid(project);
            var rows = grid.DataManager.GetLogOperations(0, 1000);

            Assert.IsType<ExportTypeGrid>(Assert.Single(project.Outputs));
            // The grid's DML rows match, in order, the insert, update and delete lines of
            // database.txt outside sys. tables.
            Assert.Equal(DmlOperationsIn(Path.Combine(m_server, "Shop", "database.txt")), rows.Where(r => r.IsDmlOperation).Select(r => r.LsnSource.ToString()));
            Assert.Equal(FIRST_LSN, rows[0].Lsn);
            Assert.Equal("sa", rows[0].User);
            Assert.True(grid.IsTrial);
        }

        [Fact]
        public void TheDetailTabsShowTheSelectedUpdateItsRowHistoryAndItsScripts()
        {
            ProjectViewModel grid = Grid(Session(new LogProject()));
            // The update is found by its LSN text among all the grid's LSNs.
            Lsn update = grid.DataManager.GetAllLsns().Single(l => l.ToString() == BOB_MOVES);

            // The details table has one row per column. The City row holds both the old and the
            // new value.
            DataTable details = grid.Controller.GetRowDetails(update, out DmlOperationType type);
            DataRow city = details.Rows.Cast<DataRow>().Single(r => r.ItemArray.Contains("City"));
            RowHistory history = grid.Controller.GetRowHistory(update);
            string undo = grid.Controller.GetUndoScript(update);
            string redo = grid.Controller.GetRedoScript(update);

            Assert.Equal(DmlOperationType.Update, type);
            Assert.Contains("Hamburg", city.ItemArray.Select(v => v.ToString()));
            Assert.Contains("Munich", city.ItemArray.Select(v => v.ToString()));
            // Inserted, moved, renamed and deleted.
            Assert.Equal(4u, history.GetOperationsCount());
            Assert.Equal(DmlOperationType.Insert, history.GetOperationType(0));
            // The undo script sets City back. The redo script writes the new value and finds the
            // row by Id 2.
            Assert.Contains("UPDATE [dbo].[Customers] SET [City] = N'Hamburg'", undo);
            Assert.Contains("N'Munich'", redo);
            Assert.Contains("WHERE [Id] = 2", redo);
        }

        [Fact]
        public void UndoAndBeforeAfterOfTheCheckedRowsGoToAFileAndToTheStandInDatabase()
        {
            ProjectViewModel grid = Grid(Session(new LogProject()));
            var lsns = grid.DataManager.GetAllLsns();
            string undoFile = Path.Combine(m_folder, "UndoScript.sql");

            // MainGrid undoes the checked rows newest first.
            var newestFirst = lsns.Reverse().ToList();
            // The undo export gets the LSNs newest first. The before/after export then writes to
            // an Audit database on the same server, with the LSNs in ascending order.
            grid.SetExportParameters(new ExportTypeUndo(undoFile), newestFirst.AsReadOnly());
            grid.StartExporting();
            grid.SetExportParameters(new ExportTypeBeforeAfterDatabase(new CurrentSession("SHOPSERVER", "Audit", true, "", "")), lsns);
            grid.StartExporting();

            string undo = File.ReadAllText(undoFile);
            // Captures the LSN in parentheses on each comment line that ends with "done at", in
            // script order.
            var undone = Regex.Matches(undo, @"^--\t.* \((\w+:\w+:\w+)\) done at", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value);
            // Under evaluation only every 10th operation is exported, the first one included.
            Assert.Equal(newestFirst.Where((lsn, i) => i % 10 == 0).Select(lsn => lsn.ToString()), undone);
            Assert.Matches(@"\n(DELETE FROM|UPDATE|INSERT INTO) \[dbo\]\.", undo);
            Assert.Contains("under evaluation", undo);
            // The before/after export's statements end up in Audit/executed.sql. They start with
            // the table's creation, and the first row is FIRST_LSN because the LSNs were
            // ascending.
            string executed = File.ReadAllText(Path.Combine(m_server, "Audit", "executed.sql"));
            Assert.Contains("CREATE TABLE SELSAREN_BEFORE_AFTER_OPERATION", executed);
            Assert.Contains("INSERT INTO SELSAREN_BEFORE_AFTER_OPERATION VALUES('" + FIRST_LSN, executed);
        }

        [Fact]
        public void ASavedSessionOpensAgainAsTheProgramsArgumentWithItsSettings()
        {
            string file = Path.Combine(m_folder, "session.axlp");
            LogProject saved = Session(new LogProject());
            // The saved filter passes only shopweb's operations.
            saved.LogFilter.UserNamesToPass = new[] { "shopweb" };
            saved.Save(file);

            // MainForm.OpenProject: load the argument's file, then the wizard edits it and logs in again.
            var opened = new LogProject();
            Assert.True(opened.LoadFromFile(file));
            // Given an existing project, the wizard keeps that same instance. CreateDatabase then
            // connects again.
            var wizard = new WizardModel(null, RecoverType.TlogAuditing, opened);
            Assert.True(wizard.Project.CreateDatabase());
            ProjectViewModel grid = Grid(wizard.LogProject);

            Assert.Same(opened, wizard.LogProject);
            Assert.False(opened.IsNew);
            Assert.Equal(file, opened.FileName);
            // shopweb's three transactions hold ten operations; the first row is not blurred.
            Assert.Equal(10, grid.DataManager.NumberOfOperation);
            Assert.Equal("shopweb", grid.DataManager.GetLogOperations(0, 1)[0].User);
        }

        [Fact]
        public void OptionsEditedOnTheGeneralPageAreSavedAndLoadedAgain()
        {
            // A copy of the live options, put back in the finally block.
            var before = new ApplicationOptions(ApplicationOptions.Instance);
            // The options file is the user's own: it is put back as it was (the command line reads it too).
            string file = (Utils.ApplicationDataFolder + @"\Options.xml").Replace('\\', Path.DirectorySeparatorChar);
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                // OptionsForm: the pages edit a copy, OK copies it into the application's options and saves them.
                var edited = new ApplicationOptions(ApplicationOptions.Instance);
                // The page writes to the edited copy. The padded folder is stored trimmed as
                // DefaultOutputDir, and StartupActionShowProject maps to
                // ShowProjectManagementDialog.
                var page = new OptionsGeneralViewModel(edited)
                {
                    MaximumRecentItems = 3,
                    StartupActionShowProject = true,
                    SynchronizeFolder = "  " + m_folder + "  ",
                    LoadAdditionalSources = false
                };
                edited.CopyTo(ApplicationOptions.Instance);
                ApplicationOptions.Instance.Save();

                // Load overwrites the copy with the file's values, so the assertions below check
                // the file, not the copy.
                var loaded = new ApplicationOptions(before);
                loaded.Load();

                Assert.Equal(3, loaded.MaxRecentFiles);
                Assert.Equal(StartupActionType.ShowProjectManagementDialog, loaded.StartupAction);
                Assert.Equal(m_folder, loaded.DefaultOutputDir);
                Assert.False(loaded.LoadAddtionalSources);
                Assert.True(page.StartupActionShowProject);
                Assert.True(File.Exists(file));

                // A file that cannot be written leaves the password of the live options plain.
                File.Delete(file);
                // A directory at the file's path makes Save throw.
                Directory.CreateDirectory(file);
                ApplicationOptions.Instance.LastUsedSession.StoreEncryptedPassword = true;
                ApplicationOptions.Instance.LastUsedSession.Password = "secret";
                Assert.ThrowsAny<Exception>(() => ApplicationOptions.Instance.Save());
                Assert.Equal("secret", ApplicationOptions.Instance.LastUsedSession.Password);
            }
            finally
            {
                // The directory must go before the old file can be written back.
                if (Directory.Exists(file))
                    Directory.Delete(file);
                before.CopyTo(ApplicationOptions.Instance);
                if (saved == null)
                    File.Delete(file);
                else
                    File.WriteAllBytes(file, saved);
            }
        }

        [Fact]
        public void OldTableIdMappingsOfTheSessionReachItsDatabase()
        {
            LogProject project = Session(new LogProject());
            int customers = project.Database.TablesCollection.First(t => t.Name == "Customers").Id;
            // Maps an unknown old id to the real id of Customers.
            project.TableMappings.Add(new Database.TableMapping { oldTableId = 4711, newTableId = customers });

            // Creating and disposing OldTableIdMapping is enough to pass the session's mappings on
            // to its database.
            using (new OldTableIdMapping(project))
            {
            }

            Assert.Equal(customers, project.Database.FindTableMapping(4711));
            // An id with no mapping comes back unchanged.
            Assert.Equal(4712, project.Database.FindTableMapping(4712));
        }

        [Fact]
        public void ActivateAndAboutLeaveTheServerUnderEvaluation()
        {
            LogProject project = Session(new LogProject());
            var manager = (ActivationManager)ApplicationFeatures.CreateActivationManager(project.Database);

            // Any key is written and the state refreshed. The server still stays under evaluation.
            manager.WriteActivationInformation("ANY-KEY-0000");
            manager.Refresh();

            Assert.NotEqual(ActivationState.Activated, manager.State);
            Assert.True(LogCommon.IsTrial(project.Database));
            Assert.True(new ProcessToFileViewModel(project).IsTrial);
        }

        [Fact]
        public void DataManagerPagesTheRowsAndShowsOnlyEveryTenthUnderEvaluation()
        {
            var manager = Grid(Session(new LogProject())).DataManager;
            int total = manager.NumberOfOperation;

            // A page of 8 starting at index 4, then a request for 10 rows from two before the end,
            // which yields only those 2.
            var page = manager.GetLogOperations(4, 8);
            var tail = manager.GetLogOperations(total - 2, 10);

            Assert.True(total > 12, total.ToString());
            Assert.Equal(total, manager.GetAllLsns().Count);
            Assert.Equal(manager.GetAllLsns().Skip(4).Take(8), page.Select(r => r.LsnSource));
            // Only the page's seventh row, absolute index 10, is shown in full. That matches every
            // tenth row starting at 0.
            Assert.Equal(new[] { true, true, true, true, true, true, false, true }, page.Select(r => r.TrialOnly));
            Assert.Equal(2, tail.Count);
            // A start past the end or below zero gives an empty list, not an exception.
            Assert.Empty(manager.GetLogOperations(total + 1, 5));
            Assert.Empty(manager.GetLogOperations(-1, 5));
            Assert.False(manager.GetLogOperations(0, 1)[0].TrialOnly);
        }

        [Fact]
        public void FilterPanelUsersHideTheirRowsUntilTheFilterIsCleared()
        {
            ProjectViewModel grid = Grid(Session(new LogProject()));
            FilterViewModel filter = FilterPanel(grid, out FilterMetro panel);
            int all = grid.DataManager.NumberOfOperation;

            // Unticking sa and calling StartWork applies the filter. The filtered count is read
            // before the filter is cleared.
            filter.Users.Single(u => u.Name == "sa").Use = false;
            Assert.True(panel.StartWork());
            var shown = grid.DataManager.GetLogOperations(0, 1000);
            int filtered = grid.DataManager.FilteredOperationsCount;
            filter.GridFilter.Clear();
            // Clearing the filter and applying it again brings back the full count.
            Assert.True(panel.StartWork());

            // The panel lists exactly the database's users, and each starts ticked.
            Assert.Equal(grid.Project.Database.UserNames.OrderBy(n => n), filter.Users.Select(u => u.Name).OrderBy(n => n));
            Assert.True(filter.Users.Single(u => u.Name == "shopweb").Use);
            Assert.InRange(filtered, 1, all - 1);
            Assert.DoesNotContain(shown, row => row.User == "sa");
            Assert.Equal(all, grid.DataManager.FilteredOperationsCount);
            // With a list of users to pass, every user table ticked still reads as all of them.
            grid.Project.LogFilter.UserNamesToPass = new[] { "sa" };
            Assert.EndsWith("(" + grid.Project.Database.UserTableNames.Count + ")", filter.UserTablesFormatted);
        }

        [Fact]
        public void FilterPanelShowsOnlyTheTransactionStatesLeftTicked()
        {
            ProjectViewModel grid = Grid(Session(new LogProject()));
            FilterViewModel filter = FilterPanel(grid, out FilterMetro panel);

            // Only committed transactions stay ticked.
            filter.GridFilter.TransactionFilter.GuiAborted = false;
            filter.GridFilter.TransactionFilter.GuiRunning = false;
            Assert.True(panel.StartWork());
            var shown = grid.DataManager.GetLogOperations(0, 1000).Select(r => r.TransactionId).ToList();

            // 0000:00000394 was rolled back and 0000:00000397 still runs.
            Assert.DoesNotContain("0000:00000394", shown);
            Assert.DoesNotContain("0000:00000397", shown);
            Assert.Contains("0000:00000393", shown);
        }

        [Fact]
        public void ProjectViewModelReportsOnlyRealChangesAndExportsWhatWasLastSet()
        {
            ProjectViewModel grid = Grid(Session(new LogProject()));
            var changes = new List<string>();
            // Records each PropertyChanged name in order.
            grid.PropertyChanged += (s, e) => changes.Add(e.PropertyName);
            var row = grid.DataManager.GetLogOperations(0, 1)[0];
            string csv = Path.Combine(m_folder, "first.csv");

            // Setting the same row twice raises one change, and assigning the visible columns to
            // themselves raises none.
            grid.CurrentOperation = row;
            grid.CurrentOperation = row;
            grid.GridVisibleColumns = grid.GridVisibleColumns;
            // The second SetExportParameters replaces the first, so never.csv is never written.
            // Start exports only the first row's LSN.
            grid.SetExportParameters(new ExportTypeCsv(Path.Combine(m_folder, "never.csv")), grid.DataManager.GetAllLsns());
            grid.SetExportParameters(new ExportTypeCsv(csv), new ReadOnlyCollection<Lsn>(new[] { row.LsnSource }));
            grid.Start(false);

            Assert.Equal(new[] { "CurrentOperation" }, changes);
            Assert.False(File.Exists(Path.Combine(m_folder, "never.csv")));
            Assert.Contains(FIRST_LSN, File.ReadAllText(csv));
            Assert.DoesNotContain(BOB_MOVES, File.ReadAllText(csv));

            // A run stopped before it starts, then started again, still exports its operations.
            var export = new ProcessToFileViewModel(Session(new LogProject(), false));
            m_models.Add(export);
            string again = Path.Combine(m_folder, "again.csv");
            export.Project.AddOutput(new ExportTypeCsv(again));
            export.Cancel();
            export.Start(false);
            Assert.Contains(FIRST_LSN, File.ReadAllText(again));
        }

        [Fact]
        public void LogProjectSaveAndLoadKeepTheSessionAndRefuseBrokenFiles()
        {
            // The sub folder does not exist yet; Save still writes the file, as the load that
            // follows shows.
            string file = Path.Combine(m_folder, "sub", "full.axlp");
            string broken = Path.Combine(m_folder, "broken.axlp");
            File.WriteAllText(broken, "<not a project");
            LogProject saved = Session(new LogProject());
            saved.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.Custom;
            saved.LogFilter.BeginTimeRangeFrom = new DateTime(2026, 11, 30, 10, 0, 0);
            saved.LogFilter.SpidsToPass = new[] { (short)61 };
            saved.TableMappings.Add(new Database.TableMapping { oldTableId = 4711, newTableId = 901578250 });
            // Removes the grid output that Session added, so the saved file holds only the CSV
            // output.
            saved.ClearOutputs();
            saved.AddOutput(new ExportTypeCsv(Path.Combine(m_folder, "out.csv")));
            saved.Save(file);

            var loaded = new LogProject();
            Assert.True(loaded.LoadFromFile(file));

            Assert.Equal("SHOPSERVER", loaded.Session.ServerName);
            Assert.Equal("Shop", loaded.Session.DatabaseName);
            Assert.Equal("Shop_log", LogCommon.ExtractSelectedItems(loaded.Sources).Single().FileName);
            Assert.Equal(AuditingFilter.TimeRange.Custom, loaded.LogFilter.BeginTimeRangeType);
            Assert.Equal(saved.LogFilter.BeginTimeRangeFrom, loaded.LogFilter.BeginTimeRangeFrom);
            Assert.Equal(new[] { (short)61 }, loaded.LogFilter.SpidsToPass);
            Assert.Equal(901578250, loaded.TableMappings.Single(m => m.oldTableId == 4711).newTableId);
            Assert.Equal(Path.Combine(m_folder, "out.csv"), Assert.IsType<ExportTypeCsv>(loaded.Outputs.Single()).OutputPath);
            // A freshly loaded project is not dirty. Broken XML and a missing file both make
            // LoadFromFile return false.
            Assert.False(loaded.IsDirty);
            Assert.False(new LogProject().LoadFromFile(broken));
            Assert.False(new LogProject().LoadFromFile(Path.Combine(m_folder, "missing.axlp")));
        }

        /// <summary>What the wizard's Login and Datasources pages store: the example database and its online log.</summary>
        private static LogProject Session(LogProject project, bool toGrid = true)
        {
            // With toGrid false, the caller chooses the outputs.
            if (toGrid)
                project.AddOutput(new ExportTypeGrid());
            project.Session = new CurrentSession("SHOPSERVER", "Shop", true, string.Empty, string.Empty);
            // The database must be created before the sources are set.
            Assert.True(project.CreateDatabase());
            // A single selected source: the online log named Shop_log.
            project.Sources = new List<SelectedItem<SourceProperties>>
            {
                new SelectedItem<SourceProperties>(true, new SourceProperties(SourceType.Online, "Shop_log"))
            };
            // Both ends of the time range are Everything, so the time filter passes every
            // operation.
            project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.Everything;
            project.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.Everything;
            return project;
        }

        /// <summary>ProcessToGrid's filter panel, joined to the grid's data with its own view model.</summary>
        private FilterViewModel FilterPanel(ProjectViewModel grid, out FilterMetro panel)
        {
            // The filter works on the grid's own project and DataManager, so applying it changes
            // what the grid returns.
            var filter = new FilterViewModel(grid.Project, grid.DataManager);
            panel = new FilterMetro();
            // Registered so that Dispose disposes the panel.
            m_models.Add(panel);
            panel.ControlInitialize(filter);
            return filter;
        }

        /// <summary>ProcessToGrid: the grid's view model audits the session and its DataManager fills in the background.</summary>
        private ProjectViewModel Grid(LogProject project)
        {
            // StartAuditing returns while DataManager keeps filling in the background, so the loop
            // below waits.
            var model = new ProjectViewModel(project);
            m_models.Add(model);
            model.StartAuditing();
            // Done when the row count has stayed the same (and above zero) for half a second.
            for (int count = -1, same = 0, i = 0; i < 200 && same < 10; i++)
            {
                Thread.Sleep(50);
                same = count == model.DataManager.NumberOfOperation && count > 0 ? same + 1 : 0;
                count = model.DataManager.NumberOfOperation;
            }
            return model;
        }

        private static IEnumerable<string> DmlOperationsIn(string databaseFile)
        {
            // Each trimmed line is split on spaces: word 0 is the kind, word 1 the LSN and word 2
            // the table. The LSN texts are returned in file order.
            return File.ReadAllLines(databaseFile).Select(line => line.Trim().Split(' '))
                .Where(words => words.Length > 1 && (words[0] == "insert" || words[0] == "update" || words[0] == "delete")
                    && !words[2].StartsWith("sys.", StringComparison.Ordinal))
                .Select(words => words[1]).ToList();
        }

        private static string ExamplesFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the base directory to the first folder that holds examples/sqlserver.
            while (folder != null && !Directory.Exists(Path.Combine(folder.FullName, "examples", "sqlserver")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, "examples");
        }

        private static void CopyFolder(string from, string to)
        {
            // Copies only the files at the top level, not subfolders.
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        }
    }
}
