using System;

namespace SelsaRen.Common.DdlAuditing
{
    /// <summary>
    /// Event handler for obtaining recovered data of a table
    /// </summary>
    /// <param name="table">The table whose data is requested</param>
    /// <param name="fields">The fields to recover</param>
    /// <returns>The recovered fields</returns>
    public delegate SelsaRen.Engine.IField[] GetRecoveredDataEventHandler(SelsaRen.Engine.ITable table, SelsaRen.Engine.IField[] fields);

    /// <summary>
    /// Event handler for exception in log processing
    /// </summary>
    /// <param name="processor"><see cref="DmlOperationProcessor"/> object which invoked exception</param>
    /// <param name="exception">The exception</param>
    public delegate void ProcessorExceptionEventHandler(DmlOperationProcessor processor, Exception exception);
}
