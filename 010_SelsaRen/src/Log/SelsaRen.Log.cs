/*
 * Enumerations describing how a transaction log is read: direction and blob-field preparation
 * flags that can be combined, how deep reconstruction goes, and the state and kind of a
 * transaction.
 */
namespace SelsaRen.Log
{
    using System;
    using System.Reflection;

    [Flags, Obfuscation(Exclude=true, ApplyToMembers=true)]
    public enum LogReadingHint
    {
        None = 0,
        ForwardDirection = 1,
        ReverseDirection = 2,
        /// <summary>
        /// Equals ForwardDirection | ReverseDirection, so a HasFlag test for either single
        /// direction is also true for RandomDirection.
        /// </summary>
        RandomDirection = 3,
        PrepareInsertedBlobFields = 4,
        PrepareBeforeUpdateBlobFields = 8,
        PrepareAfterUpdateBlobFields = 0x10,
        PrepareDeletedBlobFields = 0x20,
        PrepareOnlyChangedBlobFields = 0x40,
        /// <summary>
        /// Combined hint 0x48: the before-update blob flag plus the only-changed modifier.
        /// </summary>
        PrepareChangedBeforeUpdateBlobFields = PrepareBeforeUpdateBlobFields | PrepareOnlyChangedBlobFields,
        PrepareChangedAfterUpdateBlobFields = PrepareAfterUpdateBlobFields | PrepareOnlyChangedBlobFields,
        MergeQualifiedDeleteInsertPairsIntoUpdates = 0x80
    }

    public enum LogReconstructionLevel
    {
        Exhaustive,
        Shallow
    }

    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    public enum TransactionState
    {
        Unknown = 0,
        Running = 0x131F263,
        Committed = 0x131F264,
        Aborted = 0x131F265
    }

    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    public enum TransactionType
    {
        Unknown = 0,
        User = 1,
        System = 3
    }
}
