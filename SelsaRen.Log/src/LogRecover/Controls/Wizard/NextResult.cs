namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// Information about whether wizard should 
    /// advance to next step, stay at current one
    /// or finish current step
    /// </summary>
    public enum NextResult
    {
        /// <summary>
        /// GoNext is zero, the default value of an unset result.
        /// </summary>
        GoNext,
        StayCurrent,
        ElevationRequired,
        Finish
    }
}
