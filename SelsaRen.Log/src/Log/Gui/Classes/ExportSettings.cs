/*
 * Defines the export targets for log items: each class is an ExportType that says which DDL
 * variants (previous, subsequent, redo, undo) to produce and builds the LogExportVisitor that
 * writes them. Callers read the four CreateDdl flags, then call CreateVisitor with the evaluation
 * flag and the chosen columns, and the returned visitor does the writing. File targets take their
 * destination from OutputPath, while the two database targets take it from OutputDatabase and keep
 * their visitor so execution errors can be read after the export. Clone builds a fresh instance
 * from the destination settings only, so no visitor or error state carries over to the copy. The
 * grid type hands back no visitor at all.
 */
using System;
using System.IO;
using System.Reflection;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Log.Core;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Log.Exports;

namespace SelsaRen.Log.Gui.Classes
{
	#region BeforeAfterDatabase export
	internal class ExportTypeBeforeAfterDatabase : ExportTypeOutputDatabase
	{
		/// <summary>
		/// Visitor from the latest CreateVisitor call; it is null until the first call, and
		/// HasExecutionErrors reads from it.
		/// </summary>
		BeforeAfterDatabaseExportVisitor m_visitor;

        /// <summary>
        /// Sends the before and after values of log items to the given database.
        /// </summary>
        public ExportTypeBeforeAfterDatabase(IDatabaseInfo outputDatabase)
			: base(outputDatabase)
        {
        }

        /// <summary>
        /// Parameterless form; CreateVisitor later builds its Database from whatever OutputDatabase
        /// holds at that time.
        /// </summary>
        public ExportTypeBeforeAfterDatabase()
        {

        }

		/// <summary>
		/// Before/after output needs the previous and subsequent DDL only, so these two flags are
		/// true and the redo and undo flags are false.
		/// </summary>
		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// False until a visitor exists; afterwards it reports the most recent visitor's errors,
		/// because each CreateVisitor call replaces m_visitor.
		/// </summary>
		public override bool HasExecutionErrors
		{
			get
			{
				return m_visitor == null ? false : m_visitor.HasExecutionErrors;
			}
		}

		/// <summary>
		/// The copy gets the same OutputDatabase but no visitor, so its HasExecutionErrors starts
		/// out false even if this instance had errors.
		/// </summary>
		public override ExportType Clone()
        {
            return new ExportTypeBeforeAfterDatabase(this.OutputDatabase);
        }

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// Runs before the new visitor is built and handed ErrorFilePath, so this reset always
			// comes ahead of anything the new visitor writes.
			ClearErrorOutput();
			// The visitor writes through a Database built from OutputDatabase and takes
			// ErrorFilePath; it is stored in m_visitor so errors can be read later, and
			// includedColumns is not passed on.
			m_visitor = new BeforeAfterDatabaseExportVisitor(new SelsaRen.Common.Db.Database(OutputDatabase), "SelsaRen Log", ErrorFilePath, serverUnderEvaluation);

            return m_visitor;
		}
    }
	#endregion // BeforeAfterDatabase export

	#region BeforeAfterHTML export
	/// <summary>
	/// Exports log items as "Before" and "After" columns in HTML report
	/// </summary>
	[Serializable]
	public class ExportTypeBeforeAfterHtml : ExportTypeOutputPath
    {
		/// <summary>
		/// Creates the HTML export type
		/// </summary>
		/// <param name="outputPath">Output directory</param>
		/// <param name="cssStyleFile">Style file</param>
		public ExportTypeBeforeAfterHtml(string outputPath, string cssStyleFile)
			: base(outputPath)
		{
			// The caller's style sheet path is kept exactly as given; nothing here checks that the
			// file exists.
			this.CssStyleFile = cssStyleFile;
		}

		/// <summary>
		/// Creates the HTML export type
		/// </summary>
		/// <param name="outputPath">Output directory</param>
		public ExportTypeBeforeAfterHtml(string outputPath)
			: base(outputPath)
		{
			// Defaults to styles.css beside the executing assembly: an assembly in folder X gives
			// X\styles.css.
			this.CssStyleFile = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\styles.css";
		}

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeBeforeAfterHtml()
		{
		}

		/// <summary>
		/// Same DDL selection as the other before/after targets: previous and subsequent on, redo
		/// and undo off.
		/// </summary>
		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Style sheet path; after the parameterless constructor it stays null until a caller or
		/// deserialization sets it.
		/// </summary>
		public string CssStyleFile
		{
			get;
			set;
		}

		/// <summary>
		/// Goes through the two-argument constructor so the copy keeps a custom style sheet instead
		/// of falling back to the assembly-folder default.
		/// </summary>
		public override ExportType Clone()
		{
			return new ExportTypeBeforeAfterHtml(this.OutputPath, this.CssStyleFile);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// A new visitor is returned on each call and none is kept, unlike the database
			// targets.
			return new BeforeAfterHtmlExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log", includedColumns);
		}
    }
	#endregion // BeforeAfterHTML export

	#region BeforeAfterSQL export
	/// <summary>
	/// Export "Before" and "After" SQL results
	/// </summary>
	[Serializable]
    public class ExportTypeBeforeAfterSql : ExportTypeOutputPath
    {
		/// <summary>
		/// Writes the before/after results as SQL files under OutputPath.
		/// </summary>
		public ExportTypeBeforeAfterSql(string outputPath)
			: base(outputPath)
		{
		}

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeBeforeAfterSql()
		{
		}

		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		public override ExportType Clone()
		{
			return new ExportTypeBeforeAfterSql(this.OutputPath);
		}

		/// <summary>
		/// This visitor takes no column selection, so includedColumns has no effect for this
		/// format.
		/// </summary>
		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new BeforeAfterSqlExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log");
		}
    }
	#endregion // BeforeAfterSQL export

	#region BeforeAfterSQLBulk export
	/// <summary>
	/// Export "Before" and "After" SQL results
	/// </summary>
	[Serializable]
    public class ExportTypeBeforeAfterSqlBulk : ExportTypeOutputPath
    {
		/// <summary>
		/// Bulk form of the before/after SQL export, writing under OutputPath.
		/// </summary>
		public ExportTypeBeforeAfterSqlBulk(string outputPath)
			: base(outputPath)
		{
		}

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeBeforeAfterSqlBulk()
		{
		}

		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		public override ExportType Clone()
		{
			return new ExportTypeBeforeAfterSqlBulk(this.OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// Unlike the plain before/after SQL visitor, this one receives includedColumns.
			return new BeforeAfterSqlBulkExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log", includedColumns);
		}
    }
	#endregion // BeforeAfterSQLBulk export

	#region BeforeAfterXML export
	/// <summary>
	/// Export items in "Before" and "After" columns to XML
	/// </summary>
	[Serializable]
	public class ExportTypeBeforeAfterXml : ExportTypeOutputPath
	{
		/// <summary>
		/// Writes before/after values as XML under OutputPath.
		/// </summary>
		public ExportTypeBeforeAfterXml(string outputPath)
			: base(outputPath)
		{
		}

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeBeforeAfterXml()
		{
		}

		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		public override ExportType Clone()
		{
			return new ExportTypeBeforeAfterXml(this.OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// Receives the column selection, so only the chosen columns reach the XML output.
			return new BeforeAfterXmlExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log", includedColumns);
		}
	}
	#endregion // BeforeAfterXML export

	#region Bulk export
	/// <summary>
	/// Bulk export
	/// </summary>
	[Serializable]
	public class ExportTypeBulk : ExportTypeOutputPath
    {
		/// <summary>
		/// Bulk export of the log items themselves rather than the before/after pairs.
		/// </summary>
		public ExportTypeBulk(string outputPath)
			: base(outputPath)
		{
		}

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeBulk()
		{
		}

		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		public override ExportType Clone()
		{
			return new ExportTypeBulk(this.OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// A fresh BulkExportVisitor per call, built from the output path, evaluation flag,
			// product name and columns.
			return new BulkExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log", includedColumns);
		}
    }
	#endregion // Bulk export

	#region CSV export
	/// <summary>
	/// CSV export
	/// </summary>
	[Serializable]
    public class ExportTypeCsv : ExportTypeOutputPath
    {
		/// <summary>
		/// Writes log items as CSV under OutputPath.
		/// </summary>
		public ExportTypeCsv(string outputPath)
			: base(outputPath)
		{
		}

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeCsv()
		{
		}

		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		public override ExportType Clone()
		{
			return new ExportTypeCsv(this.OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// Each call starts a separate CSV visitor; no visitor state is kept on this type.
			return new CsvExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log", includedColumns);
		}
    }
	#endregion // CSV export

	#region Database export
	/// <summary>
	/// Database export
	/// </summary>
	[Serializable]
    public class ExportTypeDatabase : ExportTypeOutputDatabase
    {
		/// <summary>
		/// Holds the last created visitor for HasExecutionErrors, in the same way as the
		/// before/after database target.
		/// </summary>
		private SqlDatabaseExportVisitor m_visitor;

        /// <summary>
        /// Writes log items into the given database rather than a file.
        /// </summary>
        public ExportTypeDatabase(IDatabaseInfo outputDatabase)
			: base(outputDatabase)
        {
        }

        public ExportTypeDatabase()
        {

        }

		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Reads false before CreateVisitor has run, then follows whichever visitor was created
		/// last.
		/// </summary>
		public override bool HasExecutionErrors
		{
			get
			{
				return m_visitor == null ? false : m_visitor.HasExecutionErrors;
			}
		}

		public override ExportType Clone()
        {
            // The clone shares the destination database settings but starts without a visitor.
            return new ExportTypeDatabase(this.OutputDatabase);
        }

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// Resets the error output before building a visitor, keeping this step ahead of the
			// new run's writes to ErrorFilePath.
			ClearErrorOutput();
			// Argument order differs from the before/after database visitor: ErrorFilePath comes
			// before the evaluation flag, and includedColumns is passed here.
			m_visitor = new SqlDatabaseExportVisitor(new SelsaRen.Common.Db.Database(OutputDatabase), ErrorFilePath, serverUnderEvaluation, "SelsaRen Log", includedColumns);

            return m_visitor;
        }
    }
	#endregion // Database export

	#region Grid data export
	/// <summary>
	/// Grid display target: every DDL flag is true, so all four variants are produced, and it
	/// carries no destination settings.
	/// </summary>
	[Serializable]
	public class ExportTypeGrid : ExportType
    {
		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return true;
			}
		}

		public override ExportType Clone()
        {
            // Nothing to copy, since the type has no destination or state of its own.
            return new ExportTypeGrid();
        }

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
        {
            // Callers get null rather than a visitor for this type.
            return null;
        }
    }
	#endregion // Grid data export

	#region HTML export
	[Serializable]
	public class ExportTypeHtml : ExportTypeOutputPath
    {
        /// <summary>
        /// HTML export with an explicit style sheet path.
        /// </summary>
        public ExportTypeHtml(string outputPath, string cssStyleFile) : base(outputPath)
        {
            this.CssStyleFile = cssStyleFile;
        }

        public ExportTypeHtml(string outputPath) : base(outputPath)
        {
            // Same default as the before/after HTML target: styles.css in the folder of the
            // executing assembly.
            this.CssStyleFile = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\styles.css";
        }
        
		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeHtml()
		{
		}


		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Null after the parameterless constructor until set by a caller or by deserialization.
		/// </summary>
		public string CssStyleFile
        {
            get;
            set;
        }

        public override ExportType Clone()
        {
            // Carries CssStyleFile across so the copy does not reset to the default style sheet.
            return new ExportTypeHtml(this.OutputPath, this.CssStyleFile);
        }

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// Builds a fresh visitor each time from the output path, evaluation flag, product name
			// and column selection.
			return new HtmlExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log", includedColumns);
		}
    }
	#endregion // HTML export

	#region Redo SQL export
	/// <summary>
	/// Export Redo sql
	/// </summary>
	[Serializable]
    public class ExportTypeRedo : ExportTypeOutputPath
    {
		/// <summary>
		/// Redo-only export: CreateDdlRedo is the only flag that returns true.
		/// </summary>
		public ExportTypeRedo(string outputPath) : base (outputPath)
        {
        }

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeRedo()
		{
		}

		/// <summary>
		/// Previous and subsequent DDL are off because only the redo script is written.
		/// </summary>
		public override bool CreateDdlPrevious
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		public override ExportType Clone()
        {
            return new ExportTypeRedo(this.OutputPath);
        }

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
            // Like the undo visitor, this one takes no column selection.
            return new RedoSqlExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log");
        }
    }
	#endregion // Redo SQL export

	#region SQL export
	/// <summary>
	/// Export SQL statements
	/// </summary>
	[Serializable]
    public class ExportTypeSql : ExportTypeOutputPath
    {
		/// <summary>
		/// Writes SQL statements for log items under OutputPath.
		/// </summary>
		public ExportTypeSql(string outputPath) : base (outputPath)
        {
        }

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeSql()
		{
		}

		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		public override ExportType Clone()
        {
            return new ExportTypeSql(this.OutputPath);
        }

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
        {
            // Receives includedColumns, unlike the redo and undo SQL visitors.
            return new SqlExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log", includedColumns);
        }
    }
    #endregion // SQL export

    #region Undo SQL export
	/// <summary>
	/// Export Undo SQL statement
	/// </summary>
	[Serializable]
    public class ExportTypeUndo : ExportTypeOutputPath
    {
        /// <summary>
        /// Undo-only export, the counterpart of ExportTypeRedo, with CreateDdlUndo as its only true
        /// flag.
        /// </summary>
        public ExportTypeUndo(string outputPath) : base(outputPath)
        {
        }

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeUndo()
		{
		}

		public override bool CreateDdlPrevious
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The single true flag, so only the undo DDL is generated.
		/// </summary>
		public override bool CreateDdlUndo
		{
			get
			{
				return true;
			}
		}

		public override ExportType Clone()
        {
            return new ExportTypeUndo(this.OutputPath);
        }

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
            // No column selection is passed; the visitor gets the path, evaluation flag and
            // product name.
            return new UndoSqlExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log");
        }
    }
	#endregion // Undo SQL export

	#region XML export
	/// <summary>
	/// Export to XML
	/// </summary>
	[Serializable]
    public class ExportTypeXml : ExportTypeOutputPath
    {
		/// <summary>
		/// Plain XML export of log items, as opposed to the before/after XML target.
		/// </summary>
		public ExportTypeXml(string outputPath) : base (outputPath)
        {
        }

		/// <summary>
		/// For serialization / deserialization
		/// </summary>
		public ExportTypeXml()
		{
		}

		public override bool CreateDdlPrevious
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlRedo
		{
			get
			{
				return false;
			}
		}

		public override bool CreateDdlSubsequent
		{
			get
			{
				return true;
			}
		}

		public override bool CreateDdlUndo
		{
			get
			{
				return false;
			}
		}

		public override ExportType Clone()
        {
            return new ExportTypeXml(this.OutputPath);
        }

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
            // Uses XmlExportVisitor with the chosen columns, where the before/after variant uses
            // BeforeAfterXmlExportVisitor.
            return new XmlExportVisitor(this.OutputPath, serverUnderEvaluation, "SelsaRen Log", includedColumns);
        }
    }
	#endregion // XML export
}
