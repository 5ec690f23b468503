/*
 * Common base of the readers: each exposes the hint it was created with and the source it reads.
 */
namespace SelsaRen.Engine
{
    public interface ILogOperationSourceReader
    {
        LogReadingHint ReadingHint { get; }
        ILogOperationSource Source { get; }
    }
}
