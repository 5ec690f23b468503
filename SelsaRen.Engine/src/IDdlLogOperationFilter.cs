/*
 * Decides whether a DDL log operation passes the filter.
 */
namespace SelsaRen.Engine
    {
    public interface IDdlLogOperationFilter
        {
        bool Passes(IDdlLogOperation operation);
        }
    }
