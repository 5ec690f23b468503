namespace SelsaRen.Log.Gui.Forms
{
    /// <summary>
    /// Wizard steps
    /// </summary>
    public enum WizardSteps
    {
        /// <summary>
        /// None is the default value, meaning no wizard step is active.
        /// </summary>
        None,
        ConnectionStep,
        DataSourcesStep,
        FiltersStep,
        ResultOptionStep,
        ExportStep,
        Batch
    }

    /// <summary>
    /// Wizard direction
    /// </summary>
    public enum StepDirection
    {
        /// <summary>
        /// Idle is the default value, meaning no navigation is in progress.
        /// </summary>
        Idle,
        Next,
        Previous
    }
}
