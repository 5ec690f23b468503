/*
 * Base class for exporters that turn log operations into output. Each typed Visit for insert,
 * update, delete and DDL operations decides whether to emit the operation, wraps the subclass's
 * OutputOperation in the StartOperationOutput and EndOperationOutput hooks, counts the operation
 * and then checks paging. VisitedOperationsCount drives two things: evaluation sampling, and
 * paging, which closes the current file and opens a numbered sibling after every OperationsPerFile
 * operations. Subclasses supply Open, Close, the header and the footer, and Dispose ends in
 * Close(true).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;
using Field = SelsaRen.Log.Field;

namespace SelsaRen.Log.Classes.Exporters
{
	public abstract class LogExportVisitor : ILogOperationVisitor, IDisposable
	{
		/// <summary>
		/// A ValueSizeOutputLimit of 0 means values are output at any size, and the constructor
		/// starts with this setting.
		/// </summary>
		public const ulong SIZE_OUTPUT_UNLIMITED_VALUE = 0;
		/// <summary>
		/// Under evaluation, an operation is output only when the number of operations visited
		/// before it divides evenly by this value.
		/// </summary>
		protected const uint EVALUATION_INCLUSION_FREQUENCY = 10;

		protected string m_companyName;
		private ExportVisitorColumns m_includedColumns = new ExportVisitorColumns();
		private int m_currentPage;

		private string BaseFileName { get; } = string.Empty;

		public string DatabaseName { get; set; }

		public bool ExportUnchangedFields { get; set; }

		public abstract bool ExportOnlyStateAfterOperation { get; }

		public abstract bool ExportOnlyStateBeforeOperation { get; }

		public abstract bool ForwardVisiting { get; }

		/// <summary>
		/// With no column set it reports the maximum count, which matches ColumnIsIncluded treating
		/// a null set as all columns included.
		/// </summary>
		public int IncludedColumnsCount => m_includedColumns != null ? m_includedColumns.Count : ExportVisitorColumns.MaxCount;

		public bool IsServerUnderEvaluation { get; }

		public virtual ulong OperationsPerFile { get; set; }

		public string ServerName { get; set; }

		protected string FileName { get; private set; } = string.Empty;

		public ulong ValueSizeOutputLimit { get; set; }

		/// <summary>
		/// Counts every visited operation, including those skipped under evaluation, so sampling
		/// and paging run over all operations and not just the output ones.
		/// </summary>
		protected ulong VisitedOperationsCount { get; private set; }

		protected LogExportVisitor(string fileName, bool isServerUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			this.m_companyName = "SelsaRen".ToUpper();
			IsServerUnderEvaluation = isServerUnderEvaluation;
			this.ValueSizeOutputLimit = LogExportVisitor.SIZE_OUTPUT_UNLIMITED_VALUE;
			this.m_includedColumns = includedColumns;

			DatabaseName = string.Empty;

			ServerName = string.Empty;

			BaseFileName = fileName;
			FileName = BaseFileName;
		}

		/// <summary>
		/// Catch-all overload for operation types that have no specific Visit; it hands this
		/// visitor and the operation to VisitorPatternHelper and returns null.
		/// </summary>
		public object Visit(ILogOperation visited)
		{
			VisitorPatternHelper.ThrowVisitorMethodNotImplemented(this, visited);

			return null;
		}

		/// <summary>
		/// Every typed Visit keeps the same order. The sampling check uses the count before this
		/// operation, the output is wrapped by the hooks, the count is raised, and only then is
		/// paging checked. This way the operation that fills a page is written to that page before
		/// the file changes.
		/// </summary>
		public object Visit(DeleteRowOperation visited)
		{
			//Checks evaluation
			if(OperationShouldBeOutput())
			{
				//Inits output
				StartOperationOutput();

				OutputOperation(visited);

				//Closes output
				EndOperationOutput();
			}

			//Counts operations
			this.VisitedOperationsCount++;

			CheckPaging();

			return null;
		}

		public object Visit(DdlLogOperation visited)
		{
			var ddlLogOperation = visited as DdlLogOperation;
			if(visited == null)
			{
				throw new NotImplementedException("Visiting not implemented for any inheriting class other than DdlLogOperation.");
			}

			//Checks evaluation
			if(OperationShouldBeOutput())
			{
				//Inits output
				StartOperationOutput();

				OutputOperation(ddlLogOperation);

				//Closes output
				EndOperationOutput();
			}

			//Counts operations
			this.VisitedOperationsCount++;

			CheckPaging();

			return null;
		}

		public object Visit(InsertRowOperation visited)
		{
			//Checks evaluation
			if(OperationShouldBeOutput())
			{
				//Inits output
				StartOperationOutput();

				OutputOperation(visited);

				//Closes output
				EndOperationOutput();
			}

			//Counts operations
			this.VisitedOperationsCount++;

			CheckPaging();

			return null;
		}

		public object Visit(UpdateRowOperation visited)
		{
			//Checks evaluation
			if(OperationShouldBeOutput())
			{
				//Inits output
				StartOperationOutput();

				OutputOperation(visited);

				//Closes output
				EndOperationOutput();
			}

			//Counts operations
			this.VisitedOperationsCount++;

			CheckPaging();

			return null;
		}

		protected List<UpdatedField> GetUpdatedFieldsToOutput(UpdateRowOperation operation)
		{
			// If the row before or the row after is missing, every field of the remaining row
			// becomes a one-sided pair; only when both rows exist are fields compared column by
			// column.
			Row oldRow = operation.RowBefore;
			Row newRow = operation.RowAfter;

			if(oldRow == null)
			{
				return GetUpdatedFieldsFromNewState(newRow);
			}

			if(newRow == null)
			{
				return GetUpdatedFieldsFromOldState(oldRow);
			}

			return GetUpdatedFieldsFromBothStates(operation, oldRow, newRow);
		}

		/// <summary>
		/// Walks the table's column ids rather than the rows, so each column yields at most one
		/// pair; a column that is absent from both rows is logged and skipped.
		/// </summary>
		private List<UpdatedField> GetUpdatedFieldsFromBothStates(UpdateRowOperation operation, Row oldRow, Row newRow)
		{
			var updatedFields = new List<UpdatedField>(operation.Table.ColumnIds.Count);

			foreach(var columnId in operation.Table.ColumnIds)
			{
				var oldField = oldRow[columnId] as Field;
				var newField = newRow[columnId] as Field;

				if(oldField == null && newField == null)
				{
					Logger.Error("Internal error (6)");

					continue;
				}

				try
				{
					// With ExportUnchangedFields set, every column that has a value on either side
					// is kept; otherwise only fields that differ are kept.
					if(ExportUnchangedFields || newField != oldField)
					{
						updatedFields.Add(new UpdatedField(oldField, newField));
					}
				}
				catch
				{
					// If comparing or building the pair throws, the two type declarations are
					// logged as a warning, and any failure in that logging is ignored. The pair is
					// then added anyway; if that also throws, the column is dropped with an error.
					try
					{
						string fullTypeOld = oldField != null ? oldField.FullTypeDeclaration : "NULL FIELD";
						string fullTypeNew = newField != null ? newField.FullTypeDeclaration : "NULL FIELD";

						if(string.IsNullOrEmpty(fullTypeOld))
						{
							fullTypeOld = "<unknown>";
						}

						if(string.IsNullOrEmpty(fullTypeNew))
						{
							fullTypeNew = "<unknown>";
						}

						Logger.Warning("Filed type has changed: {0} -> {1}", fullTypeOld, fullTypeNew);
					}
					catch
					{
					}

					try
					{
						updatedFields.Add(new UpdatedField(oldField, newField));
					}
					catch
					{
						Logger.Error("Internal error (6:2)");
					}
				}
			}

			return updatedFields;
		}

		private static List<UpdatedField> GetUpdatedFieldsFromNewState(Row newRow)
		{
			return GetUpdatedFieldsFromSingleState(newRow, true);
		}

		private static List<UpdatedField> GetUpdatedFieldsFromOldState(Row oldRow)
		{
			return GetUpdatedFieldsFromSingleState(oldRow, false);
		}

		private static List<UpdatedField> GetUpdatedFieldsFromSingleState(Row row, bool newState)
		{
			// Each field becomes a pair with null on the absent side, so newState true gives
			// (null, field) and false gives (field, null).
			List<UpdatedField> updatedFields = new List<UpdatedField>(row.Count);

			foreach(Field field in row)
			{
				if(newState)
				{
					updatedFields.Add(new UpdatedField(null, field));
				}
				else
				{
					updatedFields.Add(new UpdatedField(field, null));
				}
			}

			return updatedFields;
		}

		/// <summary>
		/// Example: with OperationsPerFile 1000 and base name C:\out\log.sql, the 1000th operation
		/// closes log.sql and opens C:\out\log 1.sql, and the 2000th opens log 2.sql.
		/// </summary>
		public void CheckPaging()
		{
			//Zero means that paging is disabled
			if(OperationsPerFile == 0)
			{
				return;
			}

			//Checks if new file should be created
			if((this.VisitedOperationsCount % OperationsPerFile) == 0)
			{
				//Closes current file
				Close(false);

				//Builds next page file name
				this.m_currentPage++;
				this.FileName = Path.Combine(
					Path.GetDirectoryName(BaseFileName),
					Path.GetFileNameWithoutExtension(BaseFileName) + string.Format(" {0}", this.m_currentPage) + Path.GetExtension(BaseFileName));

				//Opens next file
				Open(false);
			}
		}

		public bool ColumnIsIncluded(OutputColumn column)
		{
			// A null or empty column set means every column is included.
			return m_includedColumns == null || m_includedColumns.Count == 0 || m_includedColumns.IsIncluded(column);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected abstract void OutputOperation(InsertRowOperation operation);

		protected abstract void OutputOperation(UpdateRowOperation operation);

		protected abstract void OutputOperation(DeleteRowOperation operation);

		protected abstract void OutputOperation(DdlLogOperation operation);

		/// <summary>
		/// Closes full export
		/// </summary>
		public abstract void Close(bool closing);

		/// <summary>
		/// Open export
		/// </summary>
		public abstract void Open(bool append);

		public abstract void OutputFooter();

		public abstract void OutputHeader();

		/// <summary>
		/// Returns the value when the column is included, otherwise null.
		/// </summary>
		public T? NullableIfColumnNotIncluded<T>(OutputColumn column, T value) where T : struct
		{
			return ColumnIsIncluded(column) ? (T?)value : null;
		}

		/// <summary>
		/// Returns the value when the column is included, otherwise null.
		/// </summary>
		public T? NullableIfColumnNotIncluded2<T>(OutputColumn column, T? value) where T : struct
		{
			return ColumnIsIncluded(column) ? value : null;
		}

		/// <summary>
		/// Returns the value when the column is included, otherwise null.
		/// </summary>
		public T NullIfColumnNotIncluded<T>(OutputColumn column, T value) where T : class
		{
			return ColumnIsIncluded(column) ? value : null;
		}

		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				Close(true);
			}
		}

		/// <summary>
		/// Hooks that run just before and just after each output operation; both do nothing unless
		/// overridden.
		/// </summary>
		protected virtual void EndOperationOutput()
		{
		}
		protected virtual void StartOperationOutput()
		{
		}

		/// <summary>
		/// Example under evaluation: counts 0, 10 and 20 pass, so the 1st, 11th and 21st operations
		/// are output and the others are only counted.
		/// </summary>
		private bool OperationShouldBeOutput()
		{
			//Evaluation? only every 10th operation
			return IsServerUnderEvaluation == false ||
			       (this.VisitedOperationsCount % EVALUATION_INCLUSION_FREQUENCY) == 0;
		}

		/// <summary>
		/// Old and new value of one column for output; either side is null when only one row state
		/// exists.
		/// </summary>
		[SuppressMessage("ReSharper", "MemberHidesStaticFromOuterClass")]
		protected struct UpdatedField
		{
			internal Field m_newValue;
			internal Field m_oldValue;

			internal UpdatedField(Field oldValue, Field newValue)
			{
				m_oldValue = oldValue;
				m_newValue = newValue;
			}
		}
	}
}
