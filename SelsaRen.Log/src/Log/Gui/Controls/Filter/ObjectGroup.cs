namespace SelsaRen.Log.Gui.Controls.Filter
{
    /// <summary>
    /// Database objects groups
    /// </summary>
    public enum ObjectGroup
    {
        /// <summary>
        /// Tables, views, indexes, queues, constraints
        /// </summary>
        Ddl,

        /// <summary>
        /// Procedures, triggers, functions
        /// </summary>
        Dml,

        /// <summary>
        /// Groups, roles, users
        /// </summary>
        Common,

        /// <summary>
        /// Other database objects, not previously categorized
        /// </summary>
        Other
    }
}
