using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    internal partial class DdlScriptHelper
    {
        /// <summary>
        /// Forgets the row count a table carries, so the number of rows it held does not count as
        /// a difference between the two states of the table.
        /// </summary>
        private static void ClearRowCount(ISqlObject obj)
        {
            if (obj is SqlTable table)
            {
                table.RowCount = 0;
            }
        }
    }
}
