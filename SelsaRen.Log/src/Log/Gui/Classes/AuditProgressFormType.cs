namespace SelsaRen.Log.Gui.Classes
{
    /// <summary>
    /// Progress form type definition.
    /// </summary>
    public enum AuditProgressFormType
    {
        /// <summary>
        /// Process to grid
        /// </summary>
        ProcessToGrid,
        /// <summary>
        /// Process to file
        /// </summary>
        ProcessToFile,
        /// <summary>
        /// Export
        /// </summary>
        Export
    }
}
