using System.Reflection;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace SelsaRen.Log.Gui.Controls.DdlParts
{
    /// <summary>
    /// Represents type of value that will be grouped on layered grid output in Operation column
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal enum GroupDdl
    {
        /// <summary>
        /// Values will be grouped by operation
        /// </summary>
        Operation,
        /// <summary>
        /// Values will be grouped by object type
        /// </summary>
        ObjectType,
        /// <summary>
        /// Values will not be grouped
        /// </summary>
        None
    }
}
