namespace SelsaRen.Log.Gui.Controls
{
    /// <summary>
    /// Enum for browser type
    /// </summary>
    public enum BrowserType
    {
        /// <summary>
        /// Browsing trough the files
        /// </summary>
        Files,
        /// <summary>
        /// Browsing trough the folders
        /// </summary>
        Folders
    }
}
