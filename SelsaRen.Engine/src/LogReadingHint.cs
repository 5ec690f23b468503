/*
 * Flag set that tells a log reader which direction to read and what extra work to do, such as
 * preparing blob fields or merging delete and insert pairs into updates. Values combine with
 * bitwise OR.
 */
using System;

namespace SelsaRen.Engine
{
    [Flags]
    public enum LogReadingHint
    {
        None = 0x00000000,
        ForwardDirection = 0x00000001,
        ReverseDirection = 0x00000002,
        /// <summary>
        /// Equal to ForwardDirection | ReverseDirection (1 | 2 = 3), so a test for either direction
        /// bit also matches this value.
        /// </summary>
        RandomDirection = 0x00000003,
        PrepareInsertedBlobFields = 0x00000004,
        PrepareBeforeUpdateBlobFields = 0x00000008,
        PrepareAfterUpdateBlobFields = 0x00000010,
        PrepareDeletedBlobFields = 0x00000020,
        PrepareOnlyChangedBlobFields = 0x00000040,
        /// <summary>
        /// Combines PrepareOnlyChangedBlobFields with PrepareBeforeUpdateBlobFields: 0x40 | 0x08 =
        /// 0x48.
        /// </summary>
        PrepareChangedBeforeUpdateBlobFields = 0x00000048,
        /// <summary>
        /// Combines PrepareOnlyChangedBlobFields with PrepareAfterUpdateBlobFields: 0x40 | 0x10 =
        /// 0x50.
        /// </summary>
        PrepareChangedAfterUpdateBlobFields = 0x00000050,
        MergeQualifiedDeleteInsertPairsIntoUpdates = 0x00000080,
        // Names other callers use: the reading direction, and the states and reading kind the exporters ask for.
        Suitable = None,
        ForwardReading = ForwardDirection,
        FromOldToNewTime = ForwardDirection,
        ApplyRedo = ForwardDirection,
        ScriptPreviousState = ForwardDirection,
        BackwardReading = ReverseDirection,
        Backward = ReverseDirection,
        FromNewToOldTime = ReverseDirection,
        ApplyUndo = ReverseDirection,
        ScriptSubsequentState = ReverseDirection,
        LogicalRead = 0x00000100,
        RolledBackState = 0x00000200,
        CommittedState = 0x00000400,
        /// <summary>
        /// 0x200 | 0x400 = 0x600, so HasFlag on either state bit is true for this value.
        /// </summary>
        BothStates = RolledBackState | CommittedState
    }
}
