/*
 * Describes one operation read from a transaction log: its own Lsn, a previous operation's Lsn,
 * and its transaction by id and as an object. Every implementation must also support equality,
 * ordering and visitor dispatch.
 */
using SelsaRen.Common;
using System;

namespace SelsaRen.Engine
{
    public interface ILogOperation :
        IVisitable<ILogOperationVisitor, object>,
        IEquatable<ILogOperation>,
        IComparable<ILogOperation>,
        IComparable
    {
        Lsn Lsn { get; }
        Lsn PreviousOperationLsn { get; }
        TransactionId TransId { get; }
        Transaction Transaction { get; }
    }
}
