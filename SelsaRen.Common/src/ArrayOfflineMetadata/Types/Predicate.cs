/*
 * Serves as the base for tests that decide whether a field array matches; RowPredicate implements
 * it.
 */
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    internal abstract class Predicate
    {
        protected Predicate() { }
        internal abstract bool IsTrue(IField[] values);
    }
}
