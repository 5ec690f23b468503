/*
 * Takes one log operation and returns the processed operation.
 */
namespace SelsaRen.Engine
    {
    public interface ILogOperationProcessor
        {
        ILogOperation Process(ILogOperation operation);
        }
    }
