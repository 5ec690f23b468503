using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelsaRen.Log.Classes.Auditing;

namespace SelsaRen.Log.Classes.Exporters
{
	/// <summary>
	/// The structure containing columns to be included in
	/// exported document
	/// </summary>
	[Serializable]
	public sealed class ExportVisitorColumns
	{
		#region public properties

		/// <summary>
		/// Returns list of included columns
		/// </summary>
		public ReadOnlyCollection<OutputColumn> ColumnsList
		{
			get
			{
				List<OutputColumn> columnList = new List<OutputColumn>();

				// SortedList keeps keys in enum order, so the returned list follows OutputColumn
				// order regardless of the order columns were included in.
				foreach (var outputColumn in m_columns)
				{
					columnList.Add(outputColumn.Key);
				}

				return columnList.AsReadOnly();
			}
		}

		/// <summary>
		/// Returns number of included columns
		/// </summary>
		public int Count
		{
			get { return m_columns.Count; }
		}

		/// <summary>
		/// Returns the maximum number of columns in table
		/// </summary>
		public static int MaxCount
		{
			// Counts every enum member, so it assumes each OutputColumn value is distinct.
			get { return Enum.GetValues(typeof(OutputColumn)).Length; }
		}
		#endregion

		#region m_columns

		private SortedList<OutputColumn, int> m_columns = new SortedList<OutputColumn, int>();

		public ExportVisitorColumns Clone()
		{
			var newExportColumns = new ExportVisitorColumns();

			foreach (var outputColumn in this.m_columns)
			{
				// Include rebuilds the copy, so the clone shares no list with the original.
				newExportColumns.Include(outputColumn.Key);
			}

			return newExportColumns;
		}


		/// <summary>
		/// Excludes column from the output
		/// </summary>
		/// <param name="column">The column to exclude from the output</param>
		public void Exclude(OutputColumn column)
		{
			// Removing a column that is not included does nothing.
			m_columns.Remove(column);
		}

		/// <summary>
		/// Includes column for the output
		/// </summary>
		/// <param name="column">The column to include for the output</param>
		public void Include(OutputColumn column)
		{
			// Including a column twice has no effect, whereas Add would throw on a duplicate key.
			if (!m_columns.ContainsKey(column))
			{
				m_columns.Add(column, (int)column);
			}
		}

		/// <summary>
		/// Checks if the column is included
		/// </summary>
		/// <param name="column">The column to check</param>
		/// <returns>Whether the column is included</returns>
		public bool IsIncluded(OutputColumn column)
		{
			return m_columns.ContainsKey(column);
		}

		/// <summary>
		/// Clears the inclusion columns list
		/// </summary>
		public void Reset()
		{
			m_columns.Clear();
		}

		#endregion
	}
}
