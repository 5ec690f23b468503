/*
 * A grid table entry that also carries a tree of field comparisons and renders it as readable
 * filter text. Setting FieldComparison raises change notices for itself and for the derived
 * FilterCondition, so bound views refresh the text. Column names are read from the database once,
 * on first use, and cached. The formatter walks the comparison tree, mapping column ids to names
 * and operators to SQL-style signs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;

namespace SelsaRen.Log.Classes
{
	/// <summary>
	/// Stores information about filtered table
	/// </summary>
	public class FilteredTable : GridTableName, INotifyPropertyChanged
	{
		#region Fields

		//flag if table columns are read
		private bool m_columnsRead;

		//selected database
		private Database m_database;

		FieldComparer m_fieldComparison;

		List<Database.ColumnName> m_tableColumns;

		#endregion

		#region Constructor

		/// <summary>
		/// The table starts with id 0 and empty names; TableColumns looks columns up by Id and
		/// caches the result, so Id must hold the real table id before the first read.
		/// </summary>
		public FilteredTable(Database database)
			: base(0, string.Empty, string.Empty, false)
		{
			//set database
			m_database = database;
		}

		#endregion

		#region Properties

		public FieldComparer FieldComparison
		{
			get { return m_fieldComparison; }
			set
			{
				m_fieldComparison = value;
				OnNotifyPropertyChanged("FieldComparison");
				// FilterCondition is computed and has no setter, so its notice is raised here.
				OnNotifyPropertyChanged("FilterCondition");
			}
		}

		public string FilterCondition
		{
			get
			{
				// No comparison means no filter text.
				if (m_fieldComparison == null)
					return string.Empty;

				return FormatFilterCondition();
			}
		}

		/// <summary>
		/// Gets table columns
		/// </summary>
		public IEnumerable<Database.ColumnName> TableColumns
		{
			get
			{
				// A flag, not a null test, marks the cache, so the column list is never refreshed
				// after the first read, even if Id changes.
				if (!m_columnsRead)
				{
					m_tableColumns = new List<Database.ColumnName>(m_database.GetTableColumns(Id));
					m_columnsRead = true;
				}

				return m_tableColumns;
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// This event occurs when some of the table properties are changed
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Methods

		protected void OnNotifyPropertyChanged(string changedProperty)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(changedProperty));
		}

		private static string ConvertToSign(DmlFilterFieldComparisonOperator comparison)
		{
			switch (comparison)
			{
				case DmlFilterFieldComparisonOperator.Equal:
					return "=";
				case DmlFilterFieldComparisonOperator.NotEqual:
					return "<>";
				case DmlFilterFieldComparisonOperator.GreaterThan:
					return ">";
				case DmlFilterFieldComparisonOperator.LessThan:
					return "<";
				case DmlFilterFieldComparisonOperator.GreaterThanOrEqual:
					return ">=";
				case DmlFilterFieldComparisonOperator.LessThanOrEqual:
					return "<=";
				case DmlFilterFieldComparisonOperator.Like:
					return "LIKE";
				case DmlFilterFieldComparisonOperator.IsNull:
					return "IS NULL";
				// Any operator not listed falls back to equality.
				default:
					return "=";
			}
		}

		private string FormatFilterCondition()
		{
			StringBuilder sb = new StringBuilder();

			FormatFilterCondition(sb, m_fieldComparison);

			// Drops the first three characters of the text, which begin with the root node's
			// logical operator.
			return sb.ToString().Substring(3);

		}

		/// <summary>
		/// Writes one bracketed group per node: its logical operator, then its own comparison, then
		/// its children. Children that have conditions of their own recurse into nested brackets,
		/// and leaf children are written inline after their logical operator.
		/// </summary>
		private void FormatFilterCondition(StringBuilder sb, FieldComparer field)
		{
			sb.Append(field.LogicalOp.ToString());
			sb.Append(" ");

			sb.Append("(");
			sb.Append(GetColumnName(field.Column));
			sb.Append(" ");
			sb.Append(ConvertToSign(field.ComparisonOp));
			sb.Append(" ");
			sb.Append(field.Value);
			sb.Append(" ");

			if (field.Conditions != null)
			{
				foreach (FieldComparer innerField in field.Conditions)
				{
					if (innerField.Conditions.Count > 0)
					{
						FormatFilterCondition(sb, innerField);
					}
					else
					{
						sb.Append(innerField.LogicalOp.ToString());
						sb.Append(" ");
						sb.Append(GetColumnName(innerField.Column));
						sb.Append(" ");
						sb.Append(ConvertToSign(innerField.ComparisonOp));
						sb.Append(" ");
						sb.Append(innerField.Value);
						sb.Append(" ");
					}
				}
			}

			sb.Append(")");
		}

		private string GetColumnName(int columnId)
		{
			foreach (var column in TableColumns)
			{
				if (column.id == columnId)
					return column.name;
			}

			// An id not found among the table's columns yields an empty name rather than an error.
			return string.Empty;
		}

		#endregion
	}
}
