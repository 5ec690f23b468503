/*
 * Shared static helpers for the log UI: picking checked items out of a list, reading a SQL Server
 * instance's default backup folder from the local registry, title-casing object names, walking a
 * control tree, choosing icons and display strings for log operations and source types, matching
 * text against search options, and checking activation and trial state. The class keeps state for
 * the whole process: two reset flags that callers read and write, and a list of server instances
 * that have already passed the trial notice. ProperCase depends on HandleSingleWord and the two
 * word tables. GetLogOperationImage hands off to the DML or DDL image method, whichever recognises
 * the name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Log.Classes.Auditing;
using Microsoft.Win32;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.Misc;
using SelsaRen.Common.DdlAuditing;

namespace SelsaRen.Log.Classes
{
    /// <summary>
    /// Contains common methods and strings used throughout the product
    /// </summary>
    public static class LogCommon
    {
        /// <summary>
        /// Registry path whose values map an instance name, such as MSSQLSERVER, to the
        /// installation key name used to build the backup-folder path below.
        /// </summary>
        private const string REGKEY_SQL_ENTRY_INSTANCE_NAMES =
@"SOFTWARE\\Microsoft\\Microsoft SQL Server\\Instance Names\\SQL";

        /// <summary>
        /// Key whose InstalledInstances value lists the instance names installed on this machine.
        /// </summary>
        private const string REGKEY_SQL_SERVER =
            @"SOFTWARE\\Microsoft\\Microsoft SQL Server";

        /// <summary>
        /// Format string; {0} is replaced by the installation key name read from the instance-names
        /// key to reach the BackupDirectory value.
        /// </summary>
        private const string REGKEY_SQL_SERVER_INSTANCE_MSSQLSERVER =
            @"SOFTWARE\\Microsoft\\Microsoft SQL Server\\{0}\\MSSQLServer";

        /// <summary>
        /// Flag that callers read and write; nothing in this class sets it, and
        /// ResetLastOpenLocations leaves it unchanged.
        /// </summary>
        public static bool ResetBackupLocation { get; set; }
        /// <summary>
        /// Starts as true, and ResetLastOpenLocations sets it back to true.
        /// </summary>
        public static bool ResetFolderDetached { get; set; } = true;

        #region Public methods

        /// <summary>
        /// Selects items in list
        /// </summary>
        /// <typeparam name="TListItem"></typeparam>
        /// <param name="collection"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<TListItem> ExtractSelectedItems<TListItem>(System.Collections.Generic.IEnumerable<SelectedItem<TListItem>> collection)
        {
            // A null input gives null rather than an empty list, so callers must tell the two
            // apart.
            if (collection == null)
            {
                return null;
            }

            // The result keeps the input order. If nothing is selected, or the input is empty, it
            // is an empty list.
            List<TListItem> list=new List<TListItem>();
            foreach (SelectedItem<TListItem> item in collection)
            {
                if (item.Selected)
                {
                    list.Add(item.Item);
                }
            }

            return list;
        }

        /// <summary>
        /// Gets the backup directory in the registry
        /// </summary>
        /// <param name="instanceName">the default instance name</param>
        /// <returns></returns>
        public static string GetSqlInstanceBackupFolder(string instanceName)
        {
            // Fallback returned whenever the lookup cannot finish, because the try block only
            // overwrites this value on its final step.
            string result = @"c:\";
            try
            {
                bool found = false;

                // A name in the form SERVER\INSTANCE is cut to its instance part, so
                // "HOST\SQL2019" becomes "SQL2019". A bare name stays whole, and a name with more
                // than one backslash is not cut at all.
                string[] temp = instanceName.Split(new[] { '\\' });
                if (temp.Length == 2)
                {
                    instanceName = temp[1];
                }

                // Opens the 64-bit view of HKEY_LOCAL_MACHINE explicitly, so the same keys are
                // read whatever the bitness of the process.
                RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                string[] installedInstances = (string[])baseKey.OpenSubKey(REGKEY_SQL_SERVER).GetValue("InstalledInstances");

                // The comparison ignores case and surrounding spaces, and the registry's own
                // spelling is kept for the later lookups.
                foreach (string installedInstance in installedInstances)
                {
                    if (installedInstance.ToUpperInvariant().Trim() ==
                        instanceName.ToUpperInvariant().Trim())
                    {
                        found = true;
                        instanceName = installedInstance;
                        break;
                    }
                }

                // Any name that is not installed on this machine, including a remote instance,
                // falls back to the default instance name.
                if (!found)
                {
                    instanceName = "MSSQLSERVER";
                }

                // Maps the instance name to its installation key name. An empty name returns the
                // c:\ fallback, and a missing key or value throws and is caught below.
                string installationName = (string)baseKey.OpenSubKey(REGKEY_SQL_ENTRY_INSTANCE_NAMES).GetValue(instanceName);

                if (installationName.Length == 0)
                {
                    return result;
                }

                // The final value is whatever BackupDirectory holds under that instance's
                // MSSQLServer key.
                result = (string)baseKey.OpenSubKey(string.Format(CultureInfo.InvariantCulture, REGKEY_SQL_SERVER_INSTANCE_MSSQLSERVER, installationName))
                                       .GetValue("BackupDirectory");
            }
            catch
            {
                //this could legitimety happen for remote connections
                //we don't need to bother the user with this. Just revert to c:\
            }

            // Returns the registry value if every step succeeded, and c:\ otherwise.
            return result;
        }

        /// <summary>
        /// Converts the casing for object names
        /// </summary>
        /// <param name="original">Text to convert</param>
        /// <returns>New casing-adjusted text</returns>
        public static string ProperCase(string original)
        {
            // Null or empty input gives an empty string, never null.
            if (string.IsNullOrEmpty(original))
            {
                return string.Empty;
            }

            // The input is lowercased first so that HandleSingleWord can compare words to its
            // lowercase table exactly. Each run of word characters is then passed to
            // HandleSingleWord on its own.
            string converted = System.Text.RegularExpressions.Regex.Replace(original.ToLowerInvariant(), @"\b(\w+)\b", HandleSingleWord);
            // The first character is always capitalised, so a leading small word is capitalised
            // too: "the lord of the rings" becomes "The Lord of the Rings".
            return char.ToUpperInvariant(converted[0]) + (converted.Length > 1 ? converted.Substring(1) : string.Empty);
        }
        #endregion

        /// <summary>
        /// Resets the location of the folder with detached transaction logs and data files
        /// </summary>
        /// <summary>The controls of a collection and, depth first, all the controls inside them.</summary>
        public static IEnumerable<Control> GetAllControls(Control.ControlCollection controls)
        {
            // Yields controls depth first: each control comes just before the controls it
            // contains, through nested iterators. Nothing is copied first, so changing the
            // collections while enumerating affects the walk.
            foreach (Control control in controls)
            {
                yield return control;
                foreach (Control inner in GetAllControls(control.Controls))
                    yield return inner;
            }
        }

        public static void ResetLastOpenLocations()
        {
            // Sets only the detached-folder flag; ResetBackupLocation is not touched.
            ResetFolderDetached = true;
        }

        #region Private fields - Guards for part words
        /// <summary>
        /// Words that should remain in lowercase
        /// </summary>
        static string[] s_lowerCaseWords = { "of", "the", "and", "or", "a", "an", "von" };

        /// <summary>
        /// Words with prefixes that should be handled specially
        /// </summary>
        static string[] s_upperCasePrefixes = { "Mc", "O'" };
        #endregion

        #region Image retrieval
        /// <summary>
        /// Returns icon for DDL operation
        /// </summary>
        /// <param name="operationType"></param>
        /// <returns></returns>
        internal static System.Drawing.Image GetDdlOperationImage(SelsaRen.Common.DdlAuditing.DdlOperationTypes operationType)
        {
            // Most operations use the object's small icon with an Add, Delete or Edit overlay at
            // the bottom right on a transparent background. AlterIndex uses a Refresh overlay, and
            // Grant and Revoke use Check and Block.
            switch (operationType)
            {
                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateTable:
                    return Icons.Table.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropTable:
                    return Icons.Table.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.AlterTable:
                    return Icons.Table.Small(Overlays.Edit, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateProcedure:
                    return Icons.Procedure.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropProcedure:
                    return Icons.Procedure.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.AlterProcedure:
                    return Icons.Procedure.Small(Overlays.Edit, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateFunction:
                    return Icons.Function.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropFunction:
                    return Icons.Function.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.AlterFunction:
                    return Icons.Function.Small(Overlays.Edit, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateIndex:
                    return Icons.Index.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropIndex:
                    return Icons.Index.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.AlterIndex:
                    return Icons.Index.Small(Overlays.Refresh, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateTrigger:
                    return Icons.Trigger.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropTrigger:
                    return Icons.Trigger.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.AlterTrigger:
                    return Icons.Trigger.Small(Overlays.Edit, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateView:
                    return Icons.View.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropView:
                    return Icons.View.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.AlterView:
                    return Icons.View.Small(Overlays.Edit, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                // Truncate uses its own icon with a default back color instead of an overlay;
                // UpdateStatistics below works the same way.
                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.TruncateTable:
                    return Icons.TableTruncate.Small(BackColorType.Default);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateStatistics:
                    return Icons.Statistics.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropStatistics:
                    return Icons.Statistics.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.UpdateStatistics:
                    return Icons.StatisticsUpdate.Small(BackColorType.Default);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateSynonym:
                    return Icons.Synonym.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropSynonym:
                    return Icons.Synonym.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateDefault:
                    return Icons.Default.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropDefault:
                    return Icons.Default.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateRole:
                    return Icons.DatabaseRole.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropRole:
                    return Icons.DatabaseRole.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateUser:
                    return Icons.DatabaseUser.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropUser:
                    return Icons.DatabaseUser.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateAssembly:
                    return Icons.Assembly.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropAssembly:
                    return Icons.Assembly.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateType:
                    return Icons.DataType.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropType:
                    return Icons.DataType.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateRule:
                    return Icons.Rule.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropRule:
                    return Icons.Rule.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.Grant:
                    return Icons.Permission.Small(Overlays.Check, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.Revoke:
                    return Icons.Permission.Small(Overlays.Block, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateCertificate:
                    return Icons.Certificate.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropCertificate:
                    return Icons.Certificate.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.CreateSequence:
                    return Icons.Sequence.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.AlterSequence:
                    return Icons.Sequence.Small(Overlays.Edit, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                case SelsaRen.Common.DdlAuditing.DdlOperationTypes.DropSequence:
                    return Icons.Sequence.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Transparent);

                // Any operation not listed, None included, has no icon, so callers must handle
                // null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns icon for DML operation
        /// </summary>
        /// <param name="operationType"></param>
        /// <returns></returns>
        internal static System.Drawing.Image GetDmlOperationImage(SelsaRen.Engine.DmlOperationType operationType)
        {
            // Only Insert, Update and Delete have grid icons; Empty and any other value return
            // null.
            switch (operationType)
            {
                case SelsaRen.Engine.DmlOperationType.Insert:
                    return Icons.RowInsert.Grid();

                case SelsaRen.Engine.DmlOperationType.Update:
                    return Icons.RowUpdate.Grid();

                case SelsaRen.Engine.DmlOperationType.Delete:
                    return Icons.RowDelete.Grid();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns icon for log operation type
        /// </summary>
        /// <param name="operationName"></param>
        /// <returns>Null if input string doesn't correspond to a valid operation type</returns>
        internal static System.Drawing.Image GetLogOperationImage(string operationName)
        {
            // Null, empty or whitespace names return null before either translator is called.
            if (string.IsNullOrWhiteSpace(operationName))
            {
                return (null);
            }

            // The name is tried as a DML operation first; only if that gives Empty is it tried as
            // a DDL operation. A name both translators accept therefore gets the DML icon.
            SelsaRen.Engine.DmlOperationType dmlOperationType = SelsaRen.Log.Classes.Auditing.AuditorEngine.GetDmlOperationType(operationName);
            if (SelsaRen.Engine.DmlOperationType.Empty != dmlOperationType)
            {
                return GetDmlOperationImage(dmlOperationType);
            }

            SelsaRen.Common.DdlAuditing.DdlOperationTypes DdlOperationTypes = SelsaRen.Common.DdlAuditing.DdlTypeNameTranslator.GetOperationType(operationName);
            if (DdlOperationTypes.None != DdlOperationTypes)
            {
                return GetDdlOperationImage(DdlOperationTypes);
            }

            return (null);
        }
        #endregion

        /// <summary>
        /// Gets source type string
        /// </summary>
        /// <param name="type">Source type</param>
        /// <returns>Display text for the source type</returns>
        internal static String GetSourceTypeString(SelsaRen.Engine.SourceType type)
        {
            // Maps each known source to its localized GUI string; any other value gives an empty
            // string rather than null.
            switch (type)
            {
                case SelsaRen.Engine.SourceType.OnlineTransactionLog:
                    return SelsaRen.Log.Properties.GuiStrings.OnlineTransactionLog;

                case SelsaRen.Engine.SourceType.Backup:
                    return SelsaRen.Log.Properties.GuiStrings.BackupFile;

                case SelsaRen.Engine.SourceType.DetachedTransactionLog:
                    return SelsaRen.Log.Properties.GuiStrings.DetachedTransactionLog;

                case SelsaRen.Engine.SourceType.DetachedDataFile:
                    return SelsaRen.Log.Properties.GuiStrings.DetachedDataFile;

                case SelsaRen.Engine.SourceType.DatabaseSnapshot:
                    return SelsaRen.Log.Properties.GuiStrings.DatabaseSnapshot;

                default:
                    return "";
            }
        }

        /// <summary>
        /// Check if text meets options
        /// </summary>
        /// <param name="options">Options to match against</param>
        /// <param name="text">Text to match against</param>
        /// <returns></returns>
        internal static bool IsMatch(SearchOptions options, string text)
        {
            // Null text is treated as empty: it can still match an empty find expression, and a
            // regular expression may match it.
            if (text == null)
            {
                text = string.Empty;
            }

            // In regex mode the precompiled RegExp decides on its own, and the case and whole-word
            // options are not consulted here.
            if (options.IsRegularExpressionSearch)
            {
                return options.RegExp.IsMatch(text);
            }
            else
            {
                if (!options.IsMatchCase)
                {
                    if (text == null)
                    {
                        text = string.Empty;
                    }
                    else
                    {
                        text = text.ToUpperInvariant();
                    }

                    // This overwrites FindExpression on the options object passed in with its
                    // uppercase form, so the caller's options change after any case-insensitive
                    // check.
                    options.FindExpression = options.FindExpression.ToUpperInvariant();
                }

                // Whole-word here means the whole text equals the expression: "ORDER" matches
                // "order" when case is ignored, but not "order id".
                if (options.IsMatchWholeWord)
                {
                    return (text == options.FindExpression);
                }
                else
                {
                    // Ordinal substring search; both sides are already uppercased when case is
                    // ignored.
                    return (text.IndexOf(options.FindExpression, 0, StringComparison.Ordinal) > -1);
                }
            }
        }

        #region Activation, GUI activation, and evaluation
        /// <summary>
        /// Checks if trial information will be visible
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        internal static bool IsTrial(SelsaRen.Engine.Database db)
        {
            // Any state other than Activated counts as trial. The result is cast to the concrete
            // ActivationManager type to read State.
            try
            {
                return ((SelsaRen.Activation.ActivationManager)ApplicationFeatures.CreateActivationManager(db)).State != ActivationState.Activated ? true : false;
            }
            catch(Exception ex)
            {
                // An error while creating or reading the activation manager is logged and also
                // treated as trial.
                Logger.Exception(ex);
            }

            return true;
        }

        /// <summary>
        /// Handles trial, both notification and the dialog itself
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="project">Optional project whose database is checked</param>
        internal static bool ShowEvaluation(Form owner, SelsaRen.LogRecover.Classes.LogRecoverProjectBase project = null)
        {
            // Without a project there is no database, and the activation manager is created for a
            // null database.
            SelsaRen.Engine.Database db = project != null ? project.Database : null;

            try
            {
                SelsaRen.Engine.EngineActivationManager activationManager = ApplicationFeatures.CreateActivationManager(db);

                // Activated installs skip the notice entirely.
                if (activationManager.State == ActivationState.Activated)
                {
                    return true;
                }

                // Key under which the notice result is remembered; "Local" stands for every check
                // made without a project.
                string instanceName = "Local";

                if (db != null)
                {
                    instanceName = db.ServerInstanceName;
                }

                // An instance that already passed the notice is let through again without showing
                // it, unless the state is FinalTrial, which shows the notice every time.
                // ArrayList.IndexOf compares the strings with case.
                if (s_serverInstancesUnderEvaluation.IndexOf(instanceName) != -1 && activationManager.State != ActivationState.FinalTrial)
                {
                    return true;
                }

                // If the trial notice returns false, the caller gets false and the instance is not
                // remembered, so the notice appears again next time.
                if (!ActivationUI.ShowTrialNotice(owner, activationManager, null))
                {
                    return false;
                }

                // Remembers the instance for the rest of the process; entries are never removed.
                s_serverInstancesUnderEvaluation.Add(instanceName);

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown to the user, and the caller gets false as if the
                // notice were declined.
                Logger.Exception(ex);
                MetroMessage.Exception(owner, ex);
                return false;
            }
        }

        /// <summary>
        /// List of server instances that are under evaluation
        /// </summary>
        private static System.Collections.ArrayList s_serverInstancesUnderEvaluation = new ArrayList();
        #endregion

        /// <summary>
        /// Matches a single word and handles the proper casing for it
        /// </summary>
        /// <param name="m">Match from proper case regexp</param>
        /// <returns>Converted item</returns>
        private static string HandleSingleWord(Match m)
        {
            // Group 1 is the whole word, since the pattern captures the full run of word
            // characters.
            string value = m.Groups[1].Value;
            // Small words return unchanged, which covers "a" before the single-letter rule below
            // can capitalise it.
            foreach (string lowerCaseWord in s_lowerCaseWords)
            {
                if (value == lowerCaseWord)
                {
                    return value;
                }
            }

            // Any other single-letter word is just capitalised, for example "o" in "o'brien".
            if (value.Length == 1)
            {
                return char.ToUpperInvariant(value[0]).ToString();
            }

            value = char.ToUpperInvariant(value[0]) + value.Substring(1);
            foreach (string upperCasePrefix in s_upperCasePrefixes)
            {
                if (value.StartsWith(upperCasePrefix, StringComparison.Ordinal) && value.Length > upperCasePrefix.Length)
                {
                    // The capitalised word keeps the prefix, capitalises the next character and
                    // appends the rest: "Mcdonald" becomes "Mc" + "D" + "onald". A word that is
                    // only the prefix, such as "Mc", fails the length test and falls through
                    // unchanged.
                    return value.Substring(0, upperCasePrefix.Length) + char.ToUpperInvariant(value[upperCasePrefix.Length]) + (value.Length > upperCasePrefix.Length + 1
                                                                                                          ? value.Substring(upperCasePrefix.Length + 1)
                                                                                                          : string.Empty);
                }
            }

            // Words with no special rule keep only their first letter capitalised.
            return value;
        }
    }
}
