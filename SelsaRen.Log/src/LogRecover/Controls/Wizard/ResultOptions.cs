namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// Options for possible result
    /// </summary>
    public enum ResultOptions
    {
        /// <summary>
        /// Only open result
        /// </summary>
        Grid,
        /// <summary>
        /// Only export result
        /// </summary>
        Export,
        /// <summary>
        /// Present result in grid and enable before and after
        /// </summary>
        BeforeAfter,
        /// <summary>
        /// Generate undo redo scripts
        /// </summary>
        UndoRedo
    }
}
