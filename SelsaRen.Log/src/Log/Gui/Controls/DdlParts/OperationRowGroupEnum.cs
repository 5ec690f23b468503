using System.Reflection;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace SelsaRen.Log.Gui.Controls.DdlParts
{
    /// <summary>
    /// Represents type of row in operation layered grid output
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal enum OperationRowGroupEnum
    {
        /// <summary>
        /// DML operations
        /// </summary>
        DmlOperation,
        /// <summary>
        /// CREATE operations
        /// </summary>
        CreateOperation,
        /// <summary>
        /// ALTER operations
        /// </summary>
        AlterOperation,
        /// <summary>
        /// DROP operations
        /// </summary>
        DropOperation,
        /// <summary>
        /// All other operations
        /// </summary>
        OtherOperation,
        /// <summary>
        /// No operations
        /// </summary>
        None
    }
}
