namespace SelsaRen.Log.Controls.DdlParts
{
    /// <summary>
    /// Clasifies operations for filtering into groups
    /// </summary>
    internal enum OperationRowGroupEnum
    {
        /// <summary>
        /// DmlOperation is zero and is the default; None comes last.
        /// </summary>
        DmlOperation,
        CreateOperation,
        AlterOperation,
        DropOperation,
        OtherOperation,
        None
    }
}
