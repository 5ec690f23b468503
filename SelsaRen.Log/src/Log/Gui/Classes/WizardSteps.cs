using System;

namespace SelsaRen.Log.Gui.Classes
{
    /// <summary>
    /// Specifies the steps in wizard
    /// </summary>
   public enum WizardSteps
    {
       /// <summary>
       /// Wizard step is not set
       /// </summary>
       None,
       /// <summary>
       /// Type of connection step
       /// </summary>
       ConnectionStep,
       /// <summary>
       /// Data sources step
       /// </summary>
       DataSourcesStep,
       /// <summary>
       /// Filters step
       /// </summary>
       FiltersStep,
       /// <summary>
       /// Type of results step
       /// </summary>
       ResultOptionStep,
       /// <summary>
       /// Export results step
       /// </summary>
       ExportStep
    }
}
