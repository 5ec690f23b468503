namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// One option of the grid filter: its value, and whether the grid may change it (the audit only
    /// read what its own filter let through).
    ///</summary>
    public class FilterOption<T>
    {
        public FilterOption()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        public T Value { get; set; }

        public void CopyTo(FilterOption<T> destination)
        {
            destination.Enabled = Enabled;
            destination.Value = Value;
        }
    }
}
