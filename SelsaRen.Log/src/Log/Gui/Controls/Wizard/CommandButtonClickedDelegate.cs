namespace SelsaRen.Log.Gui.Controls.Wizard
{
    /// <summary>
    /// Result options provided to user
    /// </summary>
    public enum ResultOptions
    {
        /// <summary>
        /// Display transaction log data in grid
        /// </summary>
        Grid,

        /// <summary>
        /// Display transaction log data in export panel
        /// </summary>
        Export,
        
        /// <summary>
        /// Display transaction log file to batch file
        /// </summary>
        Batch
    }

    /// <summary>
    /// Delegete for useing in AxWizard
    /// </summary>
    /// <param name="option"><see cref="ResultOptions"/></param>
    public delegate void CommandButtonClickedDelegate(ResultOptions option);
}
