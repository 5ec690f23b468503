/*
 * Adds fetching a single log operation by its Lsn to the common reader contract.
 */
namespace SelsaRen.Engine
{
    public interface ILogOperationSourceRandomReader : ILogOperationSourceReader
    {
        ILogOperation ReadLogOperation(Lsn lsn);
    }
}
