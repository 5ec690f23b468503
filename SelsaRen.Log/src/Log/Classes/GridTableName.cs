/*
 * Plain holder of a table's id, name, owner and a filter-match flag, with a dotted owner.name
 * display form.
 */
namespace SelsaRen.Log.Classes
{
	/// <summary>
	/// Stores names
	/// </summary>
	public class GridTableName
	{
		public GridTableName(int id, string name, string owner, bool filterMatched)
		{
			Id = id;
			Name = name;
			Owner = owner;
			FilterMatched = filterMatched;
		}

		public bool FilterMatched { get; set; }

		public int Id { get; set; }

		public string Name { get; set; }

		public string Owner { get; set; }

		/// <summary>
		/// Owner dbo and name Orders give dbo.Orders; a null part leaves only the dot and the other
		/// part.
		/// </summary>
		public string FullName { get { return Owner + "." + Name; } }
	}
}
