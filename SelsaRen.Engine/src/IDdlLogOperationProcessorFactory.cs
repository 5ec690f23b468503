/*
 * Builds a log operation processor for a data source from auditing parameters.
 */
using SelsaRen.Log.Classes.Auditing;

namespace SelsaRen.Engine
    {
    public interface IDdlLogOperationProcessorFactory
        {
        ILogOperationProcessor Create(IDataSource dataSource, AuditingParameters auditingParams);
        }
    }
