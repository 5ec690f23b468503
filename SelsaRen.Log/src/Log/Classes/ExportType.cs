/*
 * Describes the export targets as serializable settings objects. Each one reports which DDL
 * variants it needs and builds the visitor that writes its output. File formats derive from
 * ExportTypeOutputPath, and the database target derives from ExportTypeOutputDatabase, which also
 * owns a timestamped error log path. The DDL flags fall into three groups. Grid asks for all four,
 * Redo asks only for redo DDL and Undo only for undo DDL, and every other format asks for previous
 * and subsequent DDL. Clone makes a fresh object with the same target settings.
 */
using System;
using SelsaRen.Log.Classes.Exporters;
using SelsaRen.Engine;
using SelsaRen.Common;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Db;
using System.Reflection;

namespace SelsaRen.Log.Classes
{
	#region Export types

	/// <summary>
	/// CreateVisitor is internal, so only this assembly turns these settings into a writer.
	/// </summary>
	[Serializable]
	public abstract class ExportType
	{
		protected ExportType(){}

		/// <summary>
		/// Each subclass answers the four DDL flags with a constant, which tells callers which DDL
		/// variants to create.
		/// </summary>
		public abstract bool CreateDdlPrevious { get; }

		public abstract bool CreateDdlRedo { get; }

		public abstract bool CreateDdlSubsequent { get; }

		public abstract bool CreateDdlUndo { get; }

		/// <summary>
		/// Clones copy only constructor-level settings; runtime state such as a created visitor or
		/// a computed error path is not carried over.
		/// </summary>
		public abstract ExportType Clone();

		/// <summary>
		/// serverUnderEvaluation and includedColumns are passed on to the visitor, though several
		/// formats take no column selection.
		/// </summary>
		internal abstract LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns);
	}

	[Serializable]
	public abstract class ExportTypeOutputPath : ExportType
	{
		public ExportTypeOutputPath()
		{
			// The parameterless form starts with an empty path rather than null.
			OutputPath = "";
		}

		protected ExportTypeOutputPath(string outputPath)
		{
			OutputPath = outputPath;
		}

		public string OutputPath { get; set; }
	}

	[Serializable]
	public abstract class ExportTypeOutputDatabase : ExportType
	{
		/// <summary>
		/// Filled on first read of ErrorFilePath and then kept, so ClearErrorOutput and the visitor
		/// both use the same file.
		/// </summary>
		private string m_errorFilePath;

		public ExportTypeOutputDatabase()
		{
		}

		protected ExportTypeOutputDatabase(IDatabaseInfo outputDatabase)
		{
			OutputDatabase = outputDatabase;
		}

		public string ErrorFilePath
		{
			get
			{
				// The name carries the local time of first access as yyyyMMddHHmmss under the
				// invariant culture, so regional settings do not change the digits.
				if (m_errorFilePath == null)
					m_errorFilePath = string.Format("{0}\\EvnoRoDbExportErrors.{1}.log", Utils.ApplicationLogFolder, DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));

				return m_errorFilePath;
			}
		}

		public IDatabaseInfo OutputDatabase { get; set; }

		public abstract bool HasExecutionErrors { get; }

		protected void ClearErrorOutput()
		{
			if (File.Exists(ErrorFilePath))
			{
				// A failed delete is swallowed so the export can still start; the same path is
				// then handed to the visitor.
				try
				{
					File.Delete(ErrorFilePath);
				}
				catch
				{ }
			}
		}
	}

	[Serializable]
	public class ExportTypeGrid : ExportType
	{
		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => true;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => true;

		public override ExportType Clone()
		{
			// Grid holds no settings, so a clone is just a new instance.
			return new ExportTypeGrid();
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// The grid has no file or database output, so no visitor is made and callers get null.
			return null;
		}
	}

	[Serializable]
	public class ExportTypeBeforeAfterHtml : ExportTypeOutputPath
	{
		public ExportTypeBeforeAfterHtml(string outputPath, string cssStyleFile) : base(outputPath)
		{
			CssStyleFile = cssStyleFile;
		}

		public ExportTypeBeforeAfterHtml(string outputPath) : base(outputPath)
		{
			// The default stylesheet is styles.css in the folder of the executing assembly.
			CssStyleFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\styles.css";
		}

		/// <summary>
		/// Leaves CssStyleFile null and OutputPath empty.
		/// </summary>
		public ExportTypeBeforeAfterHtml()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		public string CssStyleFile { get; set; }

		public override ExportType Clone()
		{
			// Passes the stored stylesheet through, so a clone never re-derives the default path.
			return new ExportTypeBeforeAfterHtml(OutputPath, CssStyleFile);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new BeforeAfterHtmlExportVisitor(OutputPath, serverUnderEvaluation, includedColumns);
		}
	}

	[Serializable]
	public class ExportTypeBeforeAfterSql : ExportTypeOutputPath
	{
		public ExportTypeBeforeAfterSql(string outputPath) : base(outputPath)
		{
		}

		public ExportTypeBeforeAfterSql()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		public override ExportType Clone()
		{
			return new ExportTypeBeforeAfterSql(OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// This visitor takes no column selection, so includedColumns is not used for this
			// format.
			return new BeforeAfterSqlExportVisitor(OutputPath, serverUnderEvaluation);
		}
	}

	[Serializable]
	public class ExportTypeBeforeAfterSqlBulk : ExportTypeOutputPath
	{
		public ExportTypeBeforeAfterSqlBulk(string outputPath) : base(outputPath)
		{
		}

		public ExportTypeBeforeAfterSqlBulk()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		public override ExportType Clone()
		{
			return new ExportTypeBeforeAfterSqlBulk(OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new BeforeAfterSqlBulkExportVisitor(OutputPath, serverUnderEvaluation, includedColumns);
		}
	}

	[Serializable]
	public class ExportTypeBeforeAfterXml : ExportTypeOutputPath
	{
		public ExportTypeBeforeAfterXml(string outputPath) : base(outputPath)
		{
		}

		public ExportTypeBeforeAfterXml()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		public override ExportType Clone()
		{
			return new ExportTypeBeforeAfterXml(OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new BeforeAfterXmlExportVisitor(OutputPath, serverUnderEvaluation, includedColumns);
		}
	}

	[Serializable]
	public class ExportTypeBulk : ExportTypeOutputPath
	{
		public ExportTypeBulk(string outputPath) : base(outputPath)
		{
		}

		public ExportTypeBulk()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		public override ExportType Clone()
		{
			return new ExportTypeBulk(OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new BulkExportVisitor(OutputPath, serverUnderEvaluation, includedColumns);
		}
	}

	[Serializable]
	public class ExportTypeCsv : ExportTypeOutputPath
	{
		public ExportTypeCsv(string outputPath) : base(outputPath)
		{
		}

		public ExportTypeCsv()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		public override ExportType Clone()
		{
			return new ExportTypeCsv(OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new CsvExportVisitor(OutputPath, serverUnderEvaluation, includedColumns);
		}
	}

	[Serializable]
	public class ExportTypeDatabase : ExportTypeOutputDatabase
	{
		/// <summary>
		/// Holds the visitor from the latest CreateVisitor call, so HasExecutionErrors reports on
		/// that export.
		/// </summary>
		private SqlDatabaseExportVisitor m_visitor;

		public ExportTypeDatabase(IDatabaseInfo outputDatabase) : base(outputDatabase)
		{
		}

		public ExportTypeDatabase()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		/// <summary>
		/// False until a visitor has been created.
		/// </summary>
		public override bool HasExecutionErrors => m_visitor == null ? false : m_visitor.HasExecutionErrors;

		public override ExportType Clone()
		{
			return new ExportTypeDatabase(OutputDatabase);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// The old error file is removed before the new visitor gets the same ErrorFilePath, so
			// errors from an earlier run of this object are not mixed in.
			ClearErrorOutput();
			m_visitor = new SqlDatabaseExportVisitor(new Common.Db.Database(OutputDatabase), ErrorFilePath, serverUnderEvaluation, includedColumns);
			return m_visitor;
		}
	}

	[Serializable]
	public class ExportTypeHtml : ExportTypeOutputPath
	{
		public ExportTypeHtml(string outputPath, string cssStyleFile) : base(outputPath)
		{
			CssStyleFile = cssStyleFile;
		}

		public ExportTypeHtml(string outputPath) : base(outputPath)
		{
			CssStyleFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\styles.css";
		}

		public ExportTypeHtml()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		public string CssStyleFile { get; set; }

		public override ExportType Clone()
		{
			return new ExportTypeHtml(OutputPath, CssStyleFile);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new HtmlExportVisitor(OutputPath, serverUnderEvaluation, includedColumns);
		}
	}

	[Serializable]
	public class ExportTypeRedo : ExportTypeOutputPath
	{
		public ExportTypeRedo(string outputPath) : base(outputPath)
		{
		}

		public ExportTypeRedo()
		{
		}

		/// <summary>
		/// Redo scripts need only redo DDL.
		/// </summary>
		public override bool CreateDdlPrevious => false;

		public override bool CreateDdlRedo => true;

		public override bool CreateDdlSubsequent => false;

		public override bool CreateDdlUndo => false;

		public override ExportType Clone()
		{
			return new ExportTypeRedo(OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new RedoSqlExportVisitor(OutputPath, serverUnderEvaluation);
		}
	}

	[Serializable]
	public class ExportTypeSql : ExportTypeOutputPath
	{
		public ExportTypeSql(string outputPath) : base(outputPath)
		{
		}

		public ExportTypeSql()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		public override ExportType Clone()
		{
			return new ExportTypeSql(OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new SqlExportVisitor(OutputPath, serverUnderEvaluation, includedColumns);
		}
	}

	[Serializable]
	public class ExportTypeUndo : ExportTypeOutputPath
	{
		public ExportTypeUndo(string outputPath) : base(outputPath)
		{
		}

		public ExportTypeUndo()
		{
		}

		public override bool CreateDdlPrevious => false;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => false;

		/// <summary>
		/// Undo scripts need only undo DDL.
		/// </summary>
		public override bool CreateDdlUndo => true;

		public override ExportType Clone()
		{
			return new ExportTypeUndo(OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// Like the redo visitor, this one takes no column selection.
			return new UndoSqlExportVisitor(OutputPath, serverUnderEvaluation);
		}
	}

	[Serializable]
	public class ExportTypeXml : ExportTypeOutputPath
	{
		public ExportTypeXml(string outputPath) : base(outputPath)
		{
		}

		public ExportTypeXml()
		{
		}

		public override bool CreateDdlPrevious => true;

		public override bool CreateDdlRedo => false;

		public override bool CreateDdlSubsequent => true;

		public override bool CreateDdlUndo => false;

		public override ExportType Clone()
		{
			return new ExportTypeXml(OutputPath);
		}

		internal override LogExportVisitor CreateVisitor(bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			return new XmlExportVisitor(OutputPath, serverUnderEvaluation, includedColumns);
		}
	}

	#endregion
}
