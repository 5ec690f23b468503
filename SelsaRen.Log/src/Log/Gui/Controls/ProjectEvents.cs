using System.Collections.Generic;
using SelsaRen.Log.Gui.Controls.Project;

namespace SelsaRen.Log.Gui.Controls
{
    /// <summary>
    /// Request rows event handler
    /// </summary>
    /// <param name="operations">Operations</param>
    /// <param name="fromPosition">Data from position</param>
    /// <param name="numberOfRows">Number of rows</param>
    public delegate void RequestRowEventHandler(IEnumerable<LogOperationWrapper> operations, int fromPosition,
                                                int numberOfRows);
}
