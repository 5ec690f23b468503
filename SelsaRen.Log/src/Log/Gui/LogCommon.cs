using System;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

using WinNative;

using SelsaRen.Log;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Common.UI.Forms;

using SelsaRen.Engine;
using SelsaRen.Engine.Communication;
using SelsaRen.Common.Logging;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Activation.UI;
using SelsaRen.Activation;
using Util = SelsaRen.Common.Util;

namespace SelsaRen.Log.Gui
{
	/// <summary>
	/// Set of helper routines useful for different tasks, mostly GUI related - static class
	///  what translates into global class with global, application-wide scope
	/// </summary>
	public static class LogCommon
	{
		/// <summary>
		/// the registry key value that matches instance full name (passed in as name)
		/// to instance display name (is passed out as reference)
		/// </summary>
		const string REGKEY_SQL_ENTRY_INSTANCE_NAMES =
			@"SOFTWARE\\Microsoft\\Microsoft SQL Server\\Instance Names\\SQL";

		/// <summary>
		/// the root key for all SQL Server stuff
		/// </summary>
		const string REGKEY_SQL_SERVER =
			@"SOFTWARE\\Microsoft\\Microsoft SQL Server";

		/// <summary>
		/// the key that check for SQL Server instance
		/// </summary>
		const string REGKEY_SQL_SERVER_INSTANCE_MSSQLSERVER =
			REGKEY_SQL_SERVER + @"\\{0}\\MSSQLServer";

		/// <summary>
		/// the key that check for SQL Server instance setup
		/// </summary>
		const string REGKEY_SQL_SERVER_INSTANCE_SETUP =
			REGKEY_SQL_SERVER + @"\\{0}\\Setup";

		/// <summary>
		/// "Active" (i.e. Current User separated from Default) instance of GUI options
		///  holding all client preferences
		/// </summary>
		static GuiOptions s_rootOptions = null;

        static ArrayList s_serverInstancesUnderEvaluation = new ArrayList();

        /// <summary>
        /// Gets an instance of <see cref="GuiOptions"/> class.
        /// </summary>
        public static GuiOptions RootOptions
		{
			get { return s_rootOptions; }
		}

		/// <summary>
		/// Indicates whether detached folder opened in previous session should be reseted and used for 
        /// browsing.
		/// <remarks>Reset folders for opening and saving projects</remarks>
		/// </summary>
		public static bool ResetFolderDetached
		{
			get { return s_resetFolderDetached; }
			set { s_resetFolderDetached = value; }
		}
		static bool s_resetFolderDetached = true;

		/// <summary>
		/// Remembers the file as the last project and adds it to the list of recent files,
		///  trimming the list to the allowed maximum
		/// </summary>
		/// <param name="fileName">Path of the file to add</param>
		public static void AddToRecentList(string fileName)
		{
			s_rootOptions.LastProject = fileName;
			if (s_rootOptions.AddRecentFiles(fileName))
			{
				while (s_rootOptions.RecentFiles.Count > s_rootOptions.MaxRecentFiles)
					s_rootOptions.RecentFiles.RemoveAt(s_rootOptions.RecentFiles.Count - 1);
			}
		}

        /// <summary>
        ///    Extracts selected items from list of repository classes.
        /// </summary>
        /// <typeparam name="TListItem">
        ///    The type of item to extract.
        /// </typeparam>
        /// <param name="collection">
        ///    The list of <see cref="SelectedItem{T}"/> items to process.
        /// </param>
        /// <returns>
        ///    <para>The list of <typeparamref name="TListItem"/> items.</para>
        ///    <para>- OR -</para>
        ///    <para>a null reference if <paramref name="collection"/> is a null
        ///    reference.</para>
        /// </returns>
        public static List<TListItem> ExtractSelectedItems<TListItem>(IEnumerable<SelectedItem<TListItem>> collection)
        {
            if (collection == null)
            {
                return null;
            }

            List<TListItem> list = new List<TListItem>();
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
		/// Looks for user preferences about default backup folder for server
		///  instance for which server component was (successfully) installed
		///</summary>
		///<param name="instanceName">Name of the server instance to lookup information for</param>
		///<returns>
		///	<para>- Folder path as value of 'root' and 'BackupDirectory' registry keys</para>
		///	<para>- OR -</para>
		///	<para>C:\ if the registry key is empty or not existent</para>
		///</returns>
		public static string GetSqlInstanceBackupFolder(string instanceName)
		{
			string backupFolder = "c:\\";
			try
			{
				bool found = false;

				string[] tokens = instanceName.Split('\\');
				if (tokens.Length == 2)
					instanceName = tokens[1];

				//get the list of instances
				foreach (string currentDisplayName in NativeMethods.ReadRegStrings(NativeMethods.HkeyLocalMachine,
					REGKEY_SQL_SERVER, "InstalledInstances",
					NativeMethods.OverRideRedirection.ForceX64))
				{
					if (currentDisplayName.ToUpperInvariant().Trim()
						== instanceName.ToUpperInvariant().Trim())
					{
						found = true;
						instanceName = currentDisplayName;
						break;
					}
				}
				//if no instance matched the name -> create a new default
				if (found == false)
					instanceName = "MSSQLSERVER";

				//find an ID
				string id = NativeMethods.ReadRegString(NativeMethods.HkeyLocalMachine,
				REGKEY_SQL_ENTRY_INSTANCE_NAMES,
				instanceName, NativeMethods.OverRideRedirection.ForceX64);

				if (id.Length == 0)
					return backupFolder;

				backupFolder = NativeMethods.ReadRegString(NativeMethods.HkeyLocalMachine,
					string.Format(CultureInfo.InvariantCulture,
						REGKEY_SQL_SERVER_INSTANCE_MSSQLSERVER, id),
					"BackupDirectory", NativeMethods.OverRideRedirection.ForceX64);
			}
			catch
			{
			}

			return backupFolder;
		}

		/// <summary>
		/// Main entry point for loading user preferences from xml file
		/// </summary>
		public static void LoadOptions()
		{
            s_rootOptions = new GuiOptions(Utils.OptionsFileName);
		}

		/// <summary>
		/// Normalize capitalisation
		/// </summary>
		public static string ProperCase(string original)
		{
			if (String.IsNullOrEmpty(original))
				return String.Empty;

			//Capitalize the first letter in every word contained in the text
			string capitalized = Regex.Replace(original.ToLowerInvariant(), @"\b(\w+)\b",
				new MatchEvaluator(HandleSingleWord));

			//Do the same for the first letter - weird - but it's how it was done before.  Another match
			//to avoid possibility of error (for first letter to remain lowercase) from regex above
			return char.ToUpperInvariant(capitalized[0]) +
				   (capitalized.Length > 1 ? capitalized.Substring(1) : String.Empty);
		}

		static string[] s_lowerCaseWords = { "of", "the", "and", "or", "a", "an", "von" },
		s_upperCasePrefixes = { "Mc", "O'" };

		static string HandleSingleWord(Match m)
		{
			string word = m.Groups[1].Value;

			// Lower case short words
			foreach (string lowerCase in s_lowerCaseWords)
				if (word == lowerCase)
					return word;

			// Examine 1 letter words
			if (word.Length == 1)
				return char.ToUpperInvariant(word[0]).ToString();

			// In all other words, capitalize first letter
			word = char.ToUpperInvariant(word[0]) + word.Substring(1);

			// Capitalize first letter after any of the uppercase prefixes
			foreach (string upperCasePrefix in s_upperCasePrefixes)
				if (word.StartsWith(upperCasePrefix, StringComparison.Ordinal) &&
					word.Length > upperCasePrefix.Length)
					return word.Substring(0, upperCasePrefix.Length) +
							char.ToUpperInvariant(word[upperCasePrefix.Length]) +
							(word.Length > (upperCasePrefix.Length + 1) ?
							word.Substring(upperCasePrefix.Length + 1) : string.Empty);

			return word;
		}

		/// <summary>
		/// Signalize used to reset last (dialog boxes) locations for new session
		/// </summary>
		public static void ResetLastOpenLocations()
		{
			s_resetFolderDetached = true;
		}

		/// <summary>
		/// Main entry point for saving user preferences into xml file
		/// </summary>
		public static void SaveOptions()
		{
            string tmp = RootOptions.LastUsedSession.Password;
            if (RootOptions.LastUsedSession.StoreEncryptedPassword)
            {
                    RootOptions.LastUsedSession.Password = SelsaRen.Common.Misc.Crypto.Encrypt(RootOptions.LastUsedSession.Password);
            }

            StreamWriter sw = new StreamWriter(Utils.OptionsFileName);
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(GuiOptions));
				serializer.Serialize(sw, RootOptions);
			}
			catch (IOException ioe)
			{
                Logger.Exception(ioe);
			}
			finally
			{
				sw.Close();
                RootOptions.LastUsedSession.Password = tmp;
			}
		}

        /// <summary>
        /// Gets the image representing the specified DDL operation type.
        /// </summary>
        /// <param name="operationType">The DDL operation type whose image should be fetched.</param>
        /// <returns>Image representing the specified operation.</returns>
        internal static Image GetDdlOperationImage(DdlOperationTypes operationType)
        {
            switch (operationType)
            {
                case DdlOperationTypes.CreateFunction:
                    return Util.ImageCombiner.Combine(Resources.Object_function_small, Resources.Overlay_run);
                case DdlOperationTypes.DropFunction:
                    return Util.ImageCombiner.Combine(Resources.Object_function_small, Resources.Overlay_delete);
                case DdlOperationTypes.AlterFunction:
                    return Util.ImageCombiner.Combine(Resources.Object_function_small, Resources.Overlay_blue_check);
                case DdlOperationTypes.CreateProcedure:
                    return Util.ImageCombiner.Combine(Resources.Object_Procedure_small, Resources.Overlay_run);
                case DdlOperationTypes.DropProcedure:
                    return Util.ImageCombiner.Combine(Resources.Object_Procedure_small, Resources.Overlay_delete);
                case DdlOperationTypes.AlterProcedure:
                    return Util.ImageCombiner.Combine(Resources.Object_Procedure_small, Resources.Overlay_blue_check);
                case DdlOperationTypes.CreateTrigger:
                    return Util.ImageCombiner.Combine(Resources.Object_Trigger_small, Resources.Overlay_run);
                case DdlOperationTypes.DropTrigger:
                    return Util.ImageCombiner.Combine(Resources.Object_Trigger_small, Resources.Overlay_delete);
                case DdlOperationTypes.AlterTrigger:
                    return Util.ImageCombiner.Combine(Resources.Object_Trigger_small, Resources.Overlay_blue_check);
            case DdlOperationTypes.CreateTable:
                    return Util.ImageCombiner.Combine(Resources.Object_Table_small, Resources.Overlay_run);
                case DdlOperationTypes.DropTable:
                    return Util.ImageCombiner.Combine(Resources.Object_Table_small, Resources.Overlay_delete);
                case DdlOperationTypes.AlterTable:
                    return Util.ImageCombiner.Combine(Resources.Object_Table_small, Resources.Overlay_blue_check);
                case DdlOperationTypes.CreateView:
                    return Util.ImageCombiner.Combine(Resources.Object_View_small, Resources.Overlay_run);
                case DdlOperationTypes.DropView:
                    return Util.ImageCombiner.Combine(Resources.Object_View_small, Resources.Overlay_delete);
                case DdlOperationTypes.AlterView:
                    return Util.ImageCombiner.Combine(Resources.Object_View_small, Resources.Overlay_blue_check);
                case DdlOperationTypes.CreateSequence:
                    return Util.ImageCombiner.Combine(Resources.Sequence_small, Resources.Overlay_run);
                case DdlOperationTypes.DropSequence:
                    return Util.ImageCombiner.Combine(Resources.Sequence_small, Resources.Overlay_delete);
                case DdlOperationTypes.AlterSequence:
                    return Util.ImageCombiner.Combine(Resources.Sequence_small, Resources.Overlay_blue_check);
            case DdlOperationTypes.CreateConstraintCheck:
                    return Util.ImageCombiner.Combine(Resources.Check_Constraint_small, Resources.Overlay_run);
                case DdlOperationTypes.DropConstraintCheck:
                    return Util.ImageCombiner.Combine(Resources.Check_Constraint_small, Resources.Overlay_delete);
                case DdlOperationTypes.CreateDefault:
                    return Util.ImageCombiner.Combine(Resources.Object_Default_small, Resources.Overlay_run);
                case DdlOperationTypes.DropDefault:
                    return Util.ImageCombiner.Combine(Resources.Object_Default_small, Resources.Overlay_delete);
                case DdlOperationTypes.CreateConstraintDefault:
                    return Util.ImageCombiner.Combine(Resources.DefaultConstraint_small, Resources.Overlay_run);
                case DdlOperationTypes.DropConstraintDefault:
                    return Util.ImageCombiner.Combine(Resources.DefaultConstraint_small, Resources.Overlay_delete);
                case DdlOperationTypes.CreateConstraintForeignKey:
                    return Util.ImageCombiner.Combine(Resources.Object_FK_small, Resources.Overlay_run);
                case DdlOperationTypes.DropConstraintForeignKey:
                    return Util.ImageCombiner.Combine(Resources.Object_FK_small, Resources.Overlay_delete);
                case DdlOperationTypes.CreateIndex:
                    return Util.ImageCombiner.Combine(Resources.Index_small, Resources.Overlay_run);
                case DdlOperationTypes.DropIndex:
                    return Util.ImageCombiner.Combine(Resources.Index_small, Resources.Overlay_delete);
            case DdlOperationTypes.CreateConstraintPrimaryKey:
                    return Util.ImageCombiner.Combine(Resources.PK_small, Resources.Overlay_run);
                case DdlOperationTypes.DropConstraintPrimaryKey:
                    return Util.ImageCombiner.Combine(Resources.PK_small, Resources.Overlay_delete);
                case DdlOperationTypes.CreateRule:
                    return Util.ImageCombiner.Combine(Resources.Object_Rule_Small, Resources.Overlay_run);
                case DdlOperationTypes.DropRule:
                    return Util.ImageCombiner.Combine(Resources.Object_Rule_Small, Resources.Overlay_delete);
                case DdlOperationTypes.CreateStatistics:
                    return Util.ImageCombiner.Combine(Resources.ObjectStats_small, Resources.Overlay_run);
                case DdlOperationTypes.DropStatistics:
                    return Util.ImageCombiner.Combine(Resources.ObjectStats_small, Resources.Overlay_delete);
                case DdlOperationTypes.CreateDataType:
                    return Util.ImageCombiner.Combine(Resources.Datatype_small, Resources.Overlay_run);
                case DdlOperationTypes.DropDataType:
                    return Util.ImageCombiner.Combine(Resources.Datatype_small, Resources.Overlay_delete);
                case DdlOperationTypes.CreateSchema:
                    return Util.ImageCombiner.Combine(Resources.Schema_small, Resources.Overlay_run);
                case DdlOperationTypes.DropSchema:
                    return Util.ImageCombiner.Combine(Resources.Schema_small, Resources.Overlay_delete);
            case DdlOperationTypes.Grant:
                    return Util.ImageCombiner.Combine(Resources.Object_Permission_small, Resources.Overlay_Grant);
                case DdlOperationTypes.Revoke:
                    return Util.ImageCombiner.Combine(Resources.Object_Permission_small, Resources.Overlay_Revoke);
                case DdlOperationTypes.TriggerEnableDisable:
                    return Resources.Trigger_Enable_Disable_small;
                case DdlOperationTypes.Renaming:
                    return Resources.Renaming_small;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the image representing the specified DML operation type.
        /// </summary>
        /// <param name="operationType">The DML operation type whose image should be fetched.</param>
        /// <returns>Image representing the specified operation.</returns>
        internal static Image GetDmlOperationImage(DmlOperationType operationType)
        {
            switch (operationType)
            {
                case DmlOperationType.Insert:
                    return Resources.Row_Insert;

                case DmlOperationType.Update:
                    return Resources.Row_Update;

                case DmlOperationType.Delete:
                    return Resources.Row_Delete;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the image representing the specified log operation type.
        /// </summary>
        /// <param name="operationName">The name of the operation.</param>
        /// <returns>Image representing the specified operation.</returns>
        internal static Image GetLogOperationImage(string operationName)
        {
            if (string.IsNullOrWhiteSpace(operationName))
            {
                return null;
            }

            DmlOperationType dmlOperationType = LocalAuditorForLogClient.GetDmlOperationType(operationName);
            if (dmlOperationType != DmlOperationType.None)
            {
                return GetDmlOperationImage(dmlOperationType);
            }

            DdlOperationTypes ddlOperation = DdlTypeNameTranslator.GetOperationType(operationName);
            if (ddlOperation != DdlOperationTypes.None)
            {
                return GetDdlOperationImage(ddlOperation);
            }

            return null;
        }

		/// <summary>
		/// Source type chosen to suite GUI needs
		/// </summary>
		/// <param name="type">The type of the source</param>
		/// <returns>A human readable name of the source type</returns>
		internal static string GetSourceTypeString(SourceType type)
		{
			switch (type)
			{
				case SourceType.OnlineTransactionLog:
					return GuiStrings.OnlineTransactionLog;
				case SourceType.BackupFile:
					return GuiStrings.BackupFile;
				case SourceType.DetachedTransactionLog:
					return GuiStrings.DetachedTransactionLog;
				case SourceType.DetachedDataFile:
					return GuiStrings.DetachedDataFile;
				case SourceType.DatabaseSnapshot:
					return GuiStrings.DatabaseSnapshot;
				default:
					return "";
			}
		}

		/// <summary>
		/// Determines if supplied string is compliant with supplied search options
		/// </summary>
		/// <param name="options">Search options</param>
		/// <param name="text">String to test agains search options</param>
		/// <returns>Bolean value indicating whether the string matches search options</returns>
		internal static bool IsMatch(SearchOptions options, string text)
		{
			if (text == null)
				text = String.Empty;
			if (options.IsRegularExpressionSearch)
			{
				return options.RegExp.IsMatch(text);
			}
			else
			{
				if (!options.IsMatchCase)
				{
                    if (text == null)
                        text = String.Empty;
                    else
					    text = text.ToUpperInvariant();
					options.FindExpression = options.FindExpression.ToUpperInvariant();
				}

				if (options.IsMatchWholeWord)
					return (text == options.FindExpression);

				// Test if expression is contained in the current text
				return (text.IndexOf(options.FindExpression, 0, StringComparison.Ordinal) > -1);
			}
		}

        /// <summary>
        /// Check whether the client/server components are activated or, if it is a trial, 
        /// asks the user to enter a serial key if evaluation period expired; If there is no
        /// serial number entered, the trial sign will show up before CheckActivation doesn't 
        /// show user dialog (for 30 days)
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="db">Database from the session to check</param>
        /// <returns>True if the session can be opened</returns>
        internal static bool ShowEvaluation(Form owner, Database db)
        {
            EngineActivationManager aman;
            bool permitted;
            //This piece of code checks whether the client activation serial is entered
            //and if it's entered, permit the "client running" (i.e. generally skipping the
            //CheckActivation() part which calls the 'evaluation mode' dialog)
            try
            {
                aman = Rebranding.CreateActivationManager(new SqlServerName(db.ServerInstanceName, db.ServerNetBiosName));

                //Genuine activated
                if (!String.IsNullOrEmpty(aman.RegistrationInformation) && aman.IsRunnable 
                    && aman.State == ActivationState.Genuine)
                {
                    return true;
                }

                permitted = true;
                if (s_serverInstancesUnderEvaluation.IndexOf(db.ServerInstanceName) == -1)
                {
                    permitted = true;
                }
                else if (!aman.IsRunnable)
                {
                    permitted = true;
                }
                else
                    permitted = false;
             
                if (!permitted)
                {
                    permitted = true;
                    return permitted;
                }

                DialogResult dlgRes = ActivationNoticeForm.CheckActivation(owner, aman, 
                    null, db.ServerInstanceName, 0, false);

                if (DialogResult.OK != dlgRes)
                {
                    permitted = false;
                    return permitted;
                }

                s_serverInstancesUnderEvaluation.Add(db.ServerInstanceName);
                permitted = true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(owner, ex);
                permitted = false;
            }

            return permitted;
        }

        internal static bool IsTrial(Database db)
        {
            try
            {
                EngineActivationManager aman = Rebranding.CreateActivationManager(
                    new SqlServerName(db.ServerInstanceName, db.ServerNetBiosName));

                if (!String.IsNullOrEmpty(aman.RegistrationInformation)
                    && aman.IsRunnable && aman.State == ActivationState.Genuine)
                    return false;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            return true;
        }
	}
}
