using System;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// Options for wizard form steps
    /// </summary>
    [Serializable]
    public enum WizardStep
    {
        /// <summary>
        /// Login step
        /// </summary>
        Login,		
        /// <summary>
        /// Choose additional sources used in extracting and recovering deleted data
        /// </summary>
        AdditionalSources,
        /// <summary>
        /// Choose T-Log sources
        /// </summary>
        Datasources,
        /// <summary>
        /// Time range for the extraction
        /// </summary>
        TimeRange,
        /// <summary>
        /// Object selection step
        /// </summary>
        TableSelection,
        /// <summary>
        /// Output/Recover options step
        /// Not visible if export option is chosen
        /// </summary>
        OutputFile,
        /// <summary>
        /// Recover action step - Data and/or table
        /// </summary>
        RecoveryAction,
        /// <summary>
        /// Structure and/or Data remover step
        /// </summary>
        StructureDataPrompt,
        /// <summary>
        /// Step which contains options for displaying result
        /// </summary>
        ResultOutput,
        /// <summary>
        /// Log filter step
        /// </summary>
        LogFilter,
        /// <summary>
        /// Export option step
        /// </summary>
        ExportOptions
    }
}
