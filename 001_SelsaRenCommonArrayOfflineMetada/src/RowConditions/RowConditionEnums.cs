namespace SelsaRen.Common.ArrayOfflineMetadata.RowConditions
{
    /// <summary>
    /// Type of logical operator between conditions.
    /// </summary>
    public enum LogicalConditionType
    {
        /// <summary>
        /// And operator.
        /// </summary>
        And,
        /// <summary>
        /// Or operator.
        /// </summary>
        Or
    }

    /// <summary>
    /// Represents row condition type.
    /// </summary>
    public enum ConditionType
    {
        /// <summary>
        /// Equal condition type.
        /// </summary>
        Equal,
        /// <summary>
        /// Not Equal condition type.
        /// </summary>
        NotEqual,
    }
}
