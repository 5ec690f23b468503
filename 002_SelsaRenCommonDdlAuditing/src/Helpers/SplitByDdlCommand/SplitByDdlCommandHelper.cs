/*
 * Checks whether a pair of DML log records matches one of a table of join rules, and says which of
 * the two records is the main one. It also splits a DDL operation into one operation per DML
 * record. The constructor fills m_data with rules chosen by server version. 7 and 2000 get a fixed
 * set of their own. Later versions get the 2005 set, which 2008 and then 2012–2016 extend by
 * calling the earlier initializer first. AllowedJoinOperations builds a search key from the two
 * records' table names and operation types, fetches the rules that compare equal to it, and
 * accepts the pair when a rule's operation checks and all its row conditions pass.
 * SplitPseudoPermission is static and uses none of this state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing.Internal;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    /// <summary>
    /// Holds the join rules for one data source. AddIncident is private and only the Initialize
    /// methods call it, so the rule set is fixed once the constructor returns and is only read
    /// after that.
    /// </summary>
    internal class SplitByDdlCommandHelper
    {
        /// <summary>
        /// Stateless comparer passed to FindAll. It matches entries by their cached hash code and
        /// by DmlOperationIncident.Equals on each side. It ignores IsLeftMain and Conditions, so
        /// one lookup can yield several rules for the same pair of operations.
        /// </summary>
        private readonly OperationJoinIncidentEqualityComparer m_comparer = new OperationJoinIncidentEqualityComparer();
        /// <summary>
        /// Every registered rule, searched by AllowedJoinOperations through FindAll. Only
        /// AddIncident writes to it, and only while the constructor runs.
        /// </summary>
        private readonly SortedCollection<OperationJoinIncident> m_data = new SortedCollection<OperationJoinIncident>();

        /// <summary>
        /// One join rule: a left and a right operation pattern, the side to report as main, and the
        /// row conditions that must all hold across the rows of the two records.
        /// AllowedJoinOperations also builds one with null conditions to use as its search key.
        /// </summary>
        private class OperationJoinIncident
        {
            /// <summary>
            /// Copied to the out parameter of AllowedJoinOperations when this rule is the one that
            /// passes.
            /// </summary>
            private readonly bool m_isLeftMain;
            /// <summary>
            /// Pattern checked against the first argument of AllowedJoinOperations.
            /// </summary>
            private readonly DmlOperationIncident m_leftOperation;
            /// <summary>
            /// Pattern checked against the second argument. Its operation type is shifted in the
            /// hash, so the left and right sides are not interchangeable.
            /// </summary>
            private readonly DmlOperationIncident m_rightOperation;
            /// <summary>
            /// Null only in the search key built by AllowedJoinOperations. Every rule registered
            /// through AddIncident carries an array here, and AllowedJoinOperations enumerates it
            /// with no null check.
            /// </summary>
            private readonly IEnumerable<RowCondition> m_conditions;
            /// <summary>
            /// Computed once from both operations, so later matching depends on the table names and
            /// types the operations had at construction.
            /// </summary>
            private readonly int m_hashCode;

            internal OperationJoinIncident(DmlOperationIncident leftOperation, DmlOperationIncident rightOperation, bool isLeftMain, IEnumerable<RowCondition> conditions)
            {
                m_leftOperation = leftOperation;
                m_rightOperation = rightOperation;
                m_isLeftMain = isLeftMain;
                m_conditions = conditions;
                // Must run after both operation fields are assigned, because EvalHashCode reads
                // them. Called earlier, it would see two nulls and cache 0.
                m_hashCode = EvalHashCode();
            }

            #region Property

            public bool IsLeftMain
            {
                get
                {
                    return m_isLeftMain;
                }
            }

            public DmlOperationIncident LeftOperation
            {
                get
                {
                    return m_leftOperation;
                }
            }

            public DmlOperationIncident RightOperation
            {
                get
                {
                    return m_rightOperation;
                }
            }

            /// <summary>
            /// Null for the search key made in AllowedJoinOperations. Only the conditions of
            /// candidate rules are ever enumerated.
            /// </summary>
            public IEnumerable<RowCondition> Conditions
            {
                get
                {
                    return m_conditions;
                }
            }

            #endregion

            /// <summary>
            /// Equal when neither incident has a null side, the cached hashes agree, and
            /// DmlOperationIncident.Equals agrees on each side. IsLeftMain and Conditions take no
            /// part, which is how a key without conditions can match full rules. This is an
            /// overload, not an override of object.Equals.
            /// </summary>
            public bool Equals(OperationJoinIncident other)
            {
                // An incident with a null side equals nothing, not even itself. This covers a key
                // made for an operation type that CreateOperationIncidentForLogOperation does not
                // map. The other incident must itself be non-null: reading other.LeftOperation on
                // null throws NullReferenceException.
                if (other.LeftOperation == null || other.RightOperation == null
                    || m_leftOperation == null || m_rightOperation == null)
                {
                    return false;
                }

                // The integer comparison comes first as a cheap reject, and the two Equals calls
                // settle hash collisions.
                return m_hashCode == other.m_hashCode &&
                       LeftOperation.Equals(other.LeftOperation) && RightOperation.Equals(other.RightOperation);
            }

            /// <summary>
            /// Returns the cached value. This agrees with Equals, which only reports equality when
            /// the cached hashes are equal.
            /// </summary>
            public override int GetHashCode()
            {
                return m_hashCode;
            }

            /// <summary>
            /// XORs each side's table-name hash with its operation type, shifting the right type
            /// two bits left. When both sides name the same table the name hashes cancel, so types
            /// 1 and 1 give 1 ^ 4 = 5 for any table. Sides matter: for tables A and B with types 1
            /// and 2 the hash is hA ^ hB ^ (1 ^ 8) = hA ^ hB ^ 9, while swapping them gives hA ^ hB
            /// ^ (2 ^ 4) = hA ^ hB ^ 6.
            /// </summary>
            private int EvalHashCode()
            {
                int result = 0;
                // A null side adds nothing, so a key whose two sides are both null hashes to 0.
                if (m_leftOperation != null)
                {
                    // Reads TableName on any non-null side and XORs in the operation type, cast to
                    // int and not shifted.
                    result ^= m_leftOperation.TableName.GetHashCode() ^ (int) m_leftOperation.GetOperationType();
                }
                if (m_rightOperation != null)
                {
                    // Shift binds tighter than ^, so this adds the name hash ^ (type << 2).
                    result ^= m_rightOperation.TableName.GetHashCode() ^ ((int) m_rightOperation.GetOperationType()) << 2;
                }

                // This value is cached in m_hashCode and never recomputed.
                return result;
            }
        }

        /// <summary>
        /// Exposes OperationJoinIncident's equality to FindAll. Beyond the null checks, its answers
        /// are exactly those of OperationJoinIncident.Equals and GetHashCode.
        /// </summary>
        private class OperationJoinIncidentEqualityComparer : IEqualityComparer<OperationJoinIncident>
        {
            #region IEqualityComparer<OperationJoinIncident> members

            public bool Equals(OperationJoinIncident x, OperationJoinIncident y)
            {
                // Only the first argument is checked. A null y is passed on to x.Equals, which
                // throws NullReferenceException when it reads y's LeftOperation.
                if (x == null)
                {
                    throw new ArgumentNullException("x");
                }

                return x.Equals(y);
            }

            /// <summary>
            /// Throws ArgumentNullException for null, in line with the guard on x in Equals.
            /// </summary>
            public int GetHashCode(OperationJoinIncident obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException("obj");
                }

                // Returns the hash cached at construction, so a lookup pays nothing to hash the
                // key again.
                return obj.GetHashCode();
            }

            #endregion
        }

        /// <summary>
        /// Loads the rule set for database.Version. A version not listed reaches no initializer and
        /// leaves m_data empty, so no pair can find a rule. The initializers build on one another,
        /// and the rules are inserted in the order 2005, then 2008, then 2011.
        /// </summary>
        internal SplitByDdlCommandHelper(IDataSource database)
        {
            switch (database.Version)
            {
                // SQL Server 7 shares the 2000 rules, which name their tables under [dbo] rather
                // than [sys].
                case SqlServerVersion.SqlServer7:
                case SqlServerVersion.SqlServer2000:
                    Initialize2000();
                    break;

                // Gets only the rules of Initialize2005.
                case SqlServerVersion.SqlServer2005:
                    Initialize2005();
                    break;

                // Initialize2008 calls Initialize2005 first, so these versions get both sets.
                case SqlServerVersion.SqlServer2008:
                case SqlServerVersion.SqlServer2008R2:
                    Initialize2008();
                    break;

                // These three versions share Initialize2011, which runs Initialize2008 and through
                // it Initialize2005.
                case SqlServerVersion.SqlServer2012:
                case SqlServerVersion.SqlServer2014:
                case SqlServerVersion.SqlServer2016:
                    Initialize2011();
                    break;
            }
        }

        /// <summary>
        /// Cancels each insert against a matching delete seen earlier, keeps updates and unmatched
        /// records, orders the survivors by LSN, and returns one new DdlLogOperation per survivor
        /// on the same transaction. Example: [Delete A, Insert A2, Update B, Insert C], with A and
        /// A2 equal under PermissionComparer. The loop removes A and drops A2, keeps B and C, and
        /// returns two operations in LSN order. An empty DmlOperations gives an empty list.
        /// </summary>
        internal static List<DdlLogOperation> SplitPseudoPermission(DdlLogOperation operation)
        {
            // Collects the survivors: updates and unmatched inserts during the loop, and unmatched
            // deletes after it.
            var dmlOperations = new List<DmlLogOperation>();
            // Pending deletes, kept sorted by PermissionComparer so BinarySearch can find the
            // delete that an insert cancels.
            var deletedOperationPermission = new List<DmlLogOperation>();
            // One comparer serves every Sort and BinarySearch, so the list is searched in the same
            // order it was sorted in. BinarySearch depends on that to find an equal delete.
            var permissionComparer = new PermissionComparer();

            // Records are handled in the order DmlOperations yields them, so an insert can only
            // cancel a delete that came before it. An insert that precedes its matching delete is
            // kept, and so is the delete.
            foreach (var dml in operation.DmlOperations)
            {
                switch (dml.OperationType)
                {
                    case DmlOperationType.Delete:
                        deletedOperationPermission.Add(dml);
                        // Sorting again after every add keeps the list ordered for the next
                        // BinarySearch. On an unsorted list, List.BinarySearch gives unreliable
                        // results.
                        deletedOperationPermission.Sort(permissionComparer);
                        break;

                    // Updates never cancel and are always kept. Operation types other than these
                    // three match no case and are left out of the result.
                    case DmlOperationType.Update:
                        dmlOperations.Add(dml);
                        break;

                    // An insert survives only when no pending delete compares equal to it.
                    case DmlOperationType.Insert:
                        // Returns a non-negative index when some delete compares as 0 under
                        // PermissionComparer. With several equal deletes, any one of them may be
                        // the one found.
                        var index = deletedOperationPermission.BinarySearch(dml, permissionComparer);
                        if (index < 0)
                        {
                            dmlOperations.Add(dml);
                        }
                        else
                        {
                            // The insert and the one delete it matched both disappear from the
                            // output. Each matching insert consumes one pending delete, so two
                            // equal inserts need two equal deletes to vanish.
                            deletedOperationPermission.RemoveAt(index);
                        }
                        break;
                }
            }
            // Deletes no insert consumed are appended after the updates and inserts; the LSN sort
            // below puts everything back in log order.
            foreach (var del in deletedOperationPermission)
            {
                dmlOperations.Add(del);
            }

            // Orders the mixed list by LSN, so the results follow the log regardless of which list
            // a record came from.
            dmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);

            // The DdlLogOperation objects are new, but the DML records inside them are the same
            // instances as in the input.
            var result = new List<DdlLogOperation>();
            foreach (var dml in dmlOperations)
            {
                // Each survivor becomes its own DDL operation on the same transaction, acting as
                // both its main operation and its only DML record.
                var ddlOperation = new DdlLogOperation(dml.Transaction);
                ddlOperation.MainOperation = dml;
                ddlOperation.DmlOperations.Add(dml);
                result.Add(ddlOperation);
            }

            // Holds exactly one entry per survivor, which may be none.
            return result;
        }

        /// <summary>
        /// Returns true when a rule accepts operation1 on its left side and operation2 on its
        /// right, and sets leftIsMain from that rule. Argument order matters, because the key's
        /// sides, its hash and the candidate checks are all positional. On false, leftIsMain is
        /// left at true and carries no rule's value.
        /// </summary>
        internal bool AllowedJoinOperations(DmlLogOperation operation1, DmlLogOperation operation2, out bool leftIsMain)
        {
            // Set before any path so the out parameter is assigned on every return.
            leftIsMain = true;
            // These key sides carry only the table full name and operation type. A type other than
            // Delete, Update or Insert gives null, and a key with a null side equals no rule, so
            // the method then returns false.
            var left = CreateOperationIncidentForLogOperation(operation1);
            var right = CreateOperationIncidentForLogOperation(operation2);
            // The key's true and null are placeholders, because equality ignores both.
            var pattern = new OperationJoinIncident(left, right, true, null);
            // Candidates are the entries that FindAll returns as equal to the key under
            // m_comparer. There may be several for one pair, differing in conditions, main side or
            // extra pattern arguments.
            var candidates = m_data.FindAll(pattern, m_comparer);

            // The first candidate whose checks all pass decides both the result and leftIsMain.
            // When two rules for one pair could both pass, the order in which FindAll returns them
            // picks the main side.
            foreach (var candidate in candidates)
            {
                // The rule's own patterns check each record here. They may have been built with
                // extra constructor arguments, such as arrays or status checkers, that the search
                // key lacks.
                var result = candidate.LeftOperation.AllowedOperation(operation1) && candidate.RightOperation.AllowedOperation(operation2);

                // Only a candidate whose two patterns accept their records goes on to the row
                // checks.
                if (result)
                {
                    // Every condition must hold for every pairing of a left row with a right row,
                    // and one failure rejects this candidate. With no conditions, or when either
                    // GetRows yields nothing, the loops do not run and the candidate passes.
                    foreach (var condition in candidate.Conditions)
                    {
                        // GetRows is called again for each condition, and the right side's rows
                        // again for each left row. The cost grows with conditions times left rows
                        // times right rows.
                        foreach (var row1 in candidate.LeftOperation.GetRows(operation1))
                        {
                            foreach (var row2 in candidate.RightOperation.GetRows(operation2))
                            {
                                // This break only leaves the right-row loop. The two checks below
                                // carry the failure out of the left-row loop and the condition
                                // loop.
                                if (condition.IsTrue(row1, row2) == false)
                                {
                                    result = false;
                                    break;
                                }
                            }
                            // Carries a failed condition out of the left-row loop.
                            if (result == false)
                            {
                                break;
                            }
                        }

                        if (result == false)
                        {
                            break;
                        }
                    }

                    // Still true here means both patterns and all conditions passed for this
                    // candidate.
                    if (result)
                    {
                        // Candidates that failed earlier leave no trace on leftIsMain.
                        leftIsMain = candidate.IsLeftMain;
                        return true;
                    }
                }
            }

            // Reached when there were no candidates or every one failed.
            return false;
        }

        /// <summary>
        /// Builds one side of the search key from the record's table full name and operation type,
        /// with no other constructor arguments. Only AllowedJoinOperations uses it.
        /// </summary>
        private static DmlOperationIncident CreateOperationIncidentForLogOperation(DmlLogOperation operation)
        {
            DmlOperationIncident opInc = null;
            // Only these three types are mapped; for any other, opInc stays null and the key can
            // match no rule.
            switch (operation.OperationType)
            {
                case DmlOperationType.Delete:
                    opInc = new DeleteDmlOperationIncident(operation.Table.FullName);
                    break;

                case DmlOperationType.Update:
                    opInc = new UpdateDmlOperationIncident(operation.Table.FullName);
                    break;

                case DmlOperationType.Insert:
                    opInc = new InsertDmlOperationIncident(operation.Table.FullName);
                    break;
            }

            return opInc;
        }

        /// <summary>
        /// Only way rules enter m_data. Each call builds a new OperationJoinIncident whose hash is
        /// fixed from the two patterns at that moment.
        /// </summary>
        private void AddIncident(DmlOperationIncident leftOperation, DmlOperationIncident rightOperation, bool isLeftMain, IEnumerable<RowCondition> conditions)
        {
            // m_data is the only store FindAll searches, so a rule not added here is never a
            // candidate.
            m_data.AddWithSort(new OperationJoinIncident(leftOperation, rightOperation, isLeftMain, conditions));
        }

        /// <summary>
        /// Rules for the 7 and 2000 catalog, whose tables are named under [dbo]. Each call gives
        /// the left pattern, the right pattern, whether the left is main, and the row conditions,
        /// all of which must hold.
        /// </summary>
        private void Initialize2000()
        {
            // The names must match the Table.FullName text of logged records, because the search
            // key's hash is built from that text.
            const string sysIndexes = "[dbo].[sysindexes]";
            // Insert then update on sysindexes, with the insert reported as main. This rule and
            // the next differ only in the one-element array given to the update pattern.
            AddIncident(new InsertDmlOperationIncident(sysIndexes), new UpdateDmlOperationIncident(sysIndexes, new[] { 1 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(4, 4) });
            AddIncident(new InsertDmlOperationIncident(sysIndexes), new UpdateDmlOperationIncident(sysIndexes, new[] { 2 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(4, 4) });
            // Both sides name the same table and operation type, so the name hashes cancel and the
            // hash depends on the types alone. DmlOperationIncident.Equals then has to tell this
            // pair apart from other same-table pairs.
            AddIncident(new UpdateDmlOperationIncident(sysIndexes, new[] { 2 }), new UpdateDmlOperationIncident(sysIndexes, new[] { 2 }),
                        true, new[] { new RowCondition(1, 1) });

            const string sysObjects = "[dbo].[sysobjects]";
            AddIncident(new InsertDmlOperationIncident(sysIndexes), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 2) });

            const string sysColumns = "[dbo].[syscolumns]";
            AddIncident(new InsertDmlOperationIncident(sysColumns), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(2, 2) });
            AddIncident(new InsertDmlOperationIncident(sysColumns), new UpdateDmlOperationIncident(sysColumns, new[] { 14 }), false,
                        new[] { new RowCondition(2, 2), new RowCondition(9, 9) });

            const string sysComments = "[dbo].[syscomments]";
            AddIncident(new InsertDmlOperationIncident(sysComments), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 2), new RowCondition(2, (short) 0, true) });
            // This rule and the next have the same pair and the same first two conditions. They
            // differ in the last condition's flag and in the main side, so whichever rule's
            // conditions hold decides which insert is reported as main.
            AddIncident(new InsertDmlOperationIncident(sysComments), new InsertDmlOperationIncident(sysComments), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2), new RowCondition(3, (short) 1, true) });
            AddIncident(new InsertDmlOperationIncident(sysComments), new InsertDmlOperationIncident(sysComments), false,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2), new RowCondition(3, (short) 1, false) });
            AddIncident(new InsertDmlOperationIncident(sysComments), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 2), new RowCondition(3, "P ", false) });
            AddIncident(new UpdateDmlOperationIncident(sysColumns, new[] { 14 }), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(14, 2) });

            const string sysReferences = "[dbo].[sysreferences]";
            AddIncident(new InsertDmlOperationIncident(sysReferences), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 2) });

            // Several rules share this insert/insert pair on sysobjects, each with its own
            // conditions and main side. All of them become candidates, and conditions decide which
            // one applies.
            AddIncident(new InsertDmlOperationIncident(sysObjects), new InsertDmlOperationIncident(sysObjects), true,
                        new[] { new RowCondition(9, 2), new RowCondition(3, "F ", true) });
            AddIncident(new InsertDmlOperationIncident(sysColumns), new InsertDmlOperationIncident(sysObjects), true,
                        new[] { new RowCondition(2, 9), new RowCondition(9, 5) });
            AddIncident(new InsertDmlOperationIncident(sysObjects), new InsertDmlOperationIncident(sysObjects), true,
                        new[] { new RowCondition(2, 9), new RowCondition(5, 0, false) });
            AddIncident(new InsertDmlOperationIncident(sysObjects), new InsertDmlOperationIncident(sysComments), true,
                        new[] { new RowCondition(2, 1), new RowCondition(2, (short) 0, false) });
            AddIncident(new InsertDmlOperationIncident(sysObjects), new InsertDmlOperationIncident(sysComments), true,
                        new[] { new RowCondition(2, 1), new RowCondition(3, "P ", true) });
            // The search key from AllowedJoinOperations builds its update side from the table name
            // alone. Whether this pattern's array and ChangedStatusChecker narrow a match
            // therefore depends on DmlOperationIncident.Equals and AllowedOperation.
            AddIncident(new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()),
                        new InsertDmlOperationIncident(sysObjects), false, new[] { new RowCondition(2, 9) });
            AddIncident(new InsertDmlOperationIncident(sysIndexes), new UpdateDmlOperationIncident(sysIndexes, new[] { 27 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(4, 4) });
            AddIncident(new InsertDmlOperationIncident(sysIndexes), new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()), true,
                        new[] { new RowCondition(1, 2) });
            AddIncident(new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()), new InsertDmlOperationIncident(sysIndexes), false,
                        new[] { new RowCondition(2, 1) });
            AddIncident(new InsertDmlOperationIncident(sysIndexes), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 9) });

            // Delete then insert on sysindexes, reported with the insert as main. Two of its
            // conditions differ only in value and flag, and both must hold. A later rule for the
            // same pair swaps those values and reports the delete as main.
            AddIncident(new DeleteDmlOperationIncident(sysIndexes), new InsertDmlOperationIncident(sysIndexes), false,
                new[] { new RowCondition(1, 1), new RowCondition(4, (short)0, true), new RowCondition(4, (short)1, false) });
            // The left update pattern is given only the table name, the same form the search key
            // uses.
            AddIncident(new UpdateDmlOperationIncident(sysIndexes), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 9), new RowCondition(4, (short) 1, true), new RowCondition(3, "PK", false) });
            AddIncident(new UpdateDmlOperationIncident(sysColumns, new[] { 14 }), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(14, 2), new RowCondition(3, "D ", false) });
            AddIncident(new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()),
                        new InsertDmlOperationIncident(sysObjects), false, new[] { new RowCondition(2, 9) });
            AddIncident(new UpdateDmlOperationIncident(sysColumns, new[] { 15 }), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(15, 2), new RowCondition(3, "C ", false) });

            // This update pattern takes an array and false, a different overload from the checker
            // form above. The search key never supplies either.
            AddIncident(new UpdateDmlOperationIncident(sysColumns, new[] {14}, false),
                        new DeleteDmlOperationIncident(sysObjects), false, new[] { new RowCondition(14, 2) });
            // These two delete/delete rules on sysobjects and syscomments use the same conditions
            // and main side as the insert/insert pair registered above for those tables.
            AddIncident(new DeleteDmlOperationIncident(sysObjects), new DeleteDmlOperationIncident(sysComments), true,
                        new[] { new RowCondition(2, 1), new RowCondition(2, (short)0, false) });
            AddIncident(new DeleteDmlOperationIncident(sysObjects), new DeleteDmlOperationIncident(sysComments), true,
                        new[] { new RowCondition(2, 1), new RowCondition(3, "P ", true) });

            AddIncident(new DeleteDmlOperationIncident(sysObjects), new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()), true,
                        new[] { new RowCondition(9, 2) });
            AddIncident(new UpdateDmlOperationIncident(sysColumns, new[] { 15 }, false), new DeleteDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(15, 2) });

            AddIncident(new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()),
                        new InsertDmlOperationIncident(sysReferences), false, new[] { new RowCondition(2, 2) });
            AddIncident(new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()),
                        new InsertDmlOperationIncident(sysReferences), false, new[] { new RowCondition(2, 3) });

            AddIncident(new InsertDmlOperationIncident(sysObjects), new UpdateDmlOperationIncident(sysObjects, new[] { 6 }), true,
                        new[] { new RowCondition(2, 2) });

            // These two rules differ only in the first number of their single condition, so either
            // relation admits the pair.
            AddIncident(new DeleteDmlOperationIncident(sysReferences), new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()),
                        true, new[] { new RowCondition(2, 2) });
            AddIncident(new DeleteDmlOperationIncident(sysReferences), new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()),
                        true, new[] { new RowCondition(3, 2) });
            AddIncident(new DeleteDmlOperationIncident(sysObjects), new DeleteDmlOperationIncident(sysReferences), true,
                        new[] { new RowCondition(2, 1) });

            // These four rules share one condition set and differ only in operation types. A
            // sysindexes update, insert or delete is accepted with a sysobjects insert or delete
            // under the same row test, and the right side is reported as main.
            AddIncident(new UpdateDmlOperationIncident(sysIndexes, new int[0]), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 9), new RowCondition(3, "UQ", false) });
            AddIncident(new InsertDmlOperationIncident(sysIndexes), new InsertDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 9), new RowCondition(3, "UQ", false) });
            AddIncident(new DeleteDmlOperationIncident(sysIndexes), new DeleteDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 9), new RowCondition(3, "UQ", false) });
            AddIncident(new UpdateDmlOperationIncident(sysIndexes, new int[0]), new DeleteDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 9), new RowCondition(3, "UQ", false) });

            AddIncident(new DeleteDmlOperationIncident(sysObjects), new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()), true,
                        new[] { new RowCondition(9, 2) });

            // The literals have the same text as the sysObjects, sysColumns and sysIndexes
            // constants, so they name the same tables as the constants do.
            AddIncident(new UpdateDmlOperationIncident("[dbo].[sysobjects]", new[] { 5 }), new InsertDmlOperationIncident("[dbo].[syscolumns]"), false,
                        new[] { new RowCondition(2, 2) });
            AddIncident(new InsertDmlOperationIncident("[dbo].[syscolumns]"), new UpdateDmlOperationIncident("[dbo].[sysindexes]", new[] { 16 }),
                        true, new[] { new RowCondition(2, 1) });
            AddIncident(new InsertDmlOperationIncident("[dbo].[syscolumns]"), new UpdateDmlOperationIncident("[dbo].[sysindexes]", new[] { 6 }),
                        true, new[] { new RowCondition(2, 1) });

            // Delete then insert on syscomments. Its three conditions each pair an argument with
            // the same value.
            AddIncident(new DeleteDmlOperationIncident(sysComments), new InsertDmlOperationIncident(sysComments), false,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2), new RowCondition(3, 3) });
            AddIncident(new DeleteDmlOperationIncident(sysColumns), new DeleteDmlOperationIncident(sysComments), false,
                        new[] { new RowCondition(2, 1) });
            // The same pair appears twice, with opposite flags on the last condition and opposite
            // main sides, as with the syscomments inserts above.
            AddIncident(new DeleteDmlOperationIncident(sysComments), new DeleteDmlOperationIncident(sysComments), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2), new RowCondition(3, (short) 1, true) });
            AddIncident(new DeleteDmlOperationIncident(sysComments), new DeleteDmlOperationIncident(sysComments), false,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2), new RowCondition(3, (short) 1, false) });
            AddIncident(new DeleteDmlOperationIncident(sysComments), new InsertDmlOperationIncident(sysColumns), true,
                        new[] { new RowCondition(1, 2) });
            AddIncident(new DeleteDmlOperationIncident(sysComments), new UpdateDmlOperationIncident(sysObjects, new[] { 5 }), true,
                        new[] { new RowCondition(1, 2) });

            AddIncident(new InsertDmlOperationIncident(sysColumns), new InsertDmlOperationIncident(sysComments), false,
                        new[] { new RowCondition(2, 1) });
            // Each side builds its own ChangedStatusChecker instance, as every rule here does.
            AddIncident(new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()),
                        new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()), false,
                        new[] { new RowCondition(2, 9) });
            AddIncident(new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()),
                        new InsertDmlOperationIncident(sysComments), false, new[] { new RowCondition(2, 1) });

            AddIncident(new DeleteDmlOperationIncident(sysIndexes), new UpdateDmlOperationIncident(sysObjects, new[] { 6 }, new ChangedStatusChecker()), true,
                        new[] { new RowCondition(1, 2) });
            AddIncident(new DeleteDmlOperationIncident(sysIndexes), new DeleteDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 9) });
            // Reverses an earlier delete/insert rule on sysindexes: the values in the last two
            // conditions are swapped and the left side becomes main.
            AddIncident(new DeleteDmlOperationIncident(sysIndexes), new InsertDmlOperationIncident(sysIndexes), true,
                        new[] { new RowCondition(1, 1), new RowCondition(4, (short)1, true), new RowCondition(4, (short)0, false) });
            AddIncident(new DeleteDmlOperationIncident(sysIndexes), new UpdateDmlOperationIncident(sysIndexes, new int[0]), true,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new DeleteDmlOperationIncident(sysIndexes), new DeleteDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(1, 2) });
            AddIncident(new DeleteDmlOperationIncident(sysColumns), new DeleteDmlOperationIncident(sysObjects), false,
                        new[] { new RowCondition(2, 2) });
            AddIncident(new DeleteDmlOperationIncident(sysObjects), new DeleteDmlOperationIncident(sysObjects), true,
                        new[] { new RowCondition(2, 9) });

            // The final two rules share a pair of updates on sysobjects and sysindexes and differ
            // only in the string tested. Either value lets the pair join with the left side as
            // main.
            AddIncident(new UpdateDmlOperationIncident("[dbo].[sysobjects]", new[] { 1 }), new UpdateDmlOperationIncident("[dbo].[sysindexes]", new[] { 26 }), true,
                 new[] { new RowCondition(9, 1), new RowCondition(3, "PK", true) });
            AddIncident(new UpdateDmlOperationIncident("[dbo].[sysobjects]", new[] { 1 }), new UpdateDmlOperationIncident("[dbo].[sysindexes]", new[] { 26 }), true,
                 new[] { new RowCondition(9, 1), new RowCondition(3, "UQ", true) });
        }

        /// <summary>
        /// Rules for the 2005 catalog, named under [sys]. This is also the base that Initialize2008
        /// and Initialize2011 extend, so a change here affects every version from 2005 on.
        /// </summary>
        private void Initialize2005()
        {
            // Constant locals are scoped to this method, so the later initializers declare their
            // own copies of the names they use.
            const string sysClsObjs = "[sys].[sysclsobjs]";
            const string sysSingleObjRefs = "[sys].[syssingleobjrefs]";
            const string sysIsCols = "[sys].[sysiscols]";
            const string sysRowsets = "[sys].[sysrowsets]";
            const string sysBinSubObjs = "[sys].[sysbinsubobjs]";
            const string sysPrivs = "[sys].[sysprivs]";

            // Conditions with a cast literal such as (byte)50 use a different constructor overload
            // from the (int, int) form. AllowedJoinOperations treats all of them alike through
            // IsTrue.
            AddIncident(new InsertDmlOperationIncident(sysClsObjs),
                        new InsertDmlOperationIncident(sysSingleObjRefs), true,
                new[] { new RowCondition(1, (byte)50, true), new RowCondition(1, 1), new RowCondition(2, 2) });

            // Three rules pair an insert into sysschobjs with an update of it, each with a
            // different one-element array. They are separate entries even though the search key
            // for an update carries no array.
            const string sysSchObjs = "[sys].[sysschobjs]";
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), true,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }), true,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysSchObjs, new[] { 9 }), true,
                        new[] { new RowCondition(1, 1) });

            const string sysColPars = "[sys].[syscolpars]";
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysColPars), true,
                        new[] { new RowCondition(1, 1) });

            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysColPars, new[] { 11 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3), new RowCondition(2, 2) });

            const string sysIdxStats = "[sys].[sysidxstats]";
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysIdxStats), true,
                        new[] { new RowCondition(1, 1) });

            const string sysObjValues = "[sys].[sysobjvalues]";
            // This rule and the next differ only in the int value of one condition, so either
            // value admits the pair with the insert into sysschobjs as main.
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(3, 0, false), new RowCondition(1, (byte)1, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(3, 1, false), new RowCondition(1, (byte)1, false) });

            // Two rules for insert then update on sysidxstats that differ only in the update's
            // array, one element or two.
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new UpdateDmlOperationIncident(sysIdxStats, new[] { 4 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new UpdateDmlOperationIncident(sysIdxStats, new[] { 4, 6 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2) });
            // Accepts a sysidxstats insert paired with a sysobjvalues insert; the next rule does
            // the same for an update. Each operation type needs its own rule because the type is
            // part of the key.
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)60, false) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new UpdateDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)60, false) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysIsCols), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2) });

            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysColPars, new[] { 14 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3), new RowCondition(2, 2), new RowCondition(2, (short)0, false) });
            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysColPars, new[] { 15 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3), new RowCondition(2, 2), new RowCondition(2, (short)0, false) });
            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysColPars, new[] { 13 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3), new RowCondition(2, 2), new RowCondition(2, (short)0, false) });
            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysColPars, new[] { 16 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3), new RowCondition(2, 2), new RowCondition(2, (short)0, false) });

            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] { 14 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, (short)0, true) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] { 15 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, (short)0, true) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] { 13 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, (short)0, true) });

            // A four-condition rule. Each condition is checked against every left/right row
            // pairing, so this rule costs more per candidate than the one-condition ones.
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysColPars, new[] { 14 }), true,
                        new[] { new RowCondition(1, 14), new RowCondition(6, "D ", true), new RowCondition(7, 1), new RowCondition(2, (short)0, false) });

            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "PK", false) });
            // The four-argument RowCondition is yet another overload, evaluated like the rest only
            // through IsTrue.
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "PK", false), new RowCondition(4, 32, true, true) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "F ", true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(6, "F ", false), new RowCondition(1, 7) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysSingleObjRefs), false,
                        new[] { new RowCondition(1, 4), new RowCondition(1, (byte)27, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(6, "F ", true), new RowCondition(1, 2), new RowCondition(1, (byte)27, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(6, "F ", true), new RowCondition(1, 2), new RowCondition(1, (byte)28, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(6, "F ", true), new RowCondition(1, 2), new RowCondition(1, (byte)29, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(6, "C ", true), new RowCondition(7, 1) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(6, "UQ", false), new RowCondition(1, 7) });
            // This rule and the next have the same conditions but different right sides, an insert
            // and an update of syscolpars, because the operation type is part of matching.
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysColPars), true,
                        new[] { new RowCondition(6, "C ", true), new RowCondition(2, (short)0, false), new RowCondition(7, 1),
                            new RowCondition(9, 3) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysColPars, new[] { 15 }), true,
                        new[] { new RowCondition(6, "C ", true), new RowCondition(2, (short)0, false), new RowCondition(7, 1),
                            new RowCondition(9, 3) });
            AddIncident(new InsertDmlOperationIncident(sysColPars), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(3, 3), new RowCondition(2, (short)0, true),
                            new RowCondition(1, (byte)2, false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "TR", false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "TA", false) });
            // Two rules for the same sysrowsets/sysidxstats insert pair, with different condition
            // sets. Either one passing joins the pair with the right side as main.
            AddIncident(new InsertDmlOperationIncident(sysRowsets), new InsertDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(1, 11) });
            AddIncident(new InsertDmlOperationIncident(sysRowsets), new InsertDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(3, 1), new RowCondition(4, 2) });

            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), true,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new UpdateDmlOperationIncident(sysObjValues, new[] { 5, 6 }), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)60, false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 7) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)70, false) });

            // The right update pattern carries an ObjectChangedStatusChecker, not the
            // ChangedStatusChecker used by other update patterns here.
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ObjectChangedStatusChecker()), false,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "TR", false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ObjectChangedStatusChecker()), false,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "TA", false) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 4), new RowCondition(2, 5), new RowCondition(1, (byte)40, false) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 4), new RowCondition(2, 3), new RowCondition(1, (byte)100, false) });
            AddIncident(new InsertDmlOperationIncident(sysSingleObjRefs), new InsertDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(2, 1), new RowCondition(6, "IT", false), new RowCondition(1, (byte)40, true) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)11, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(3, 0, false), new RowCondition(1, (byte)11, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)22, false) });
            // Written as a literal with the same text as the sysScalarTypes constant declared
            // later in this method, so both forms name the same table.
            AddIncident(new InsertDmlOperationIncident("[sys].[sysscalartypes]"), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)38, false) });
            AddIncident(new InsertDmlOperationIncident(sysSingleObjRefs), new InsertDmlOperationIncident(sysBinSubObjs), true,
                        new[] { new RowCondition(4, 2), new RowCondition(2, 3), new RowCondition(1, (byte)11, false) });
            AddIncident(new InsertDmlOperationIncident("[sys].[sysscalartypes]"), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)36, false) });
            AddIncident(new InsertDmlOperationIncident("[sys].[sysscalartypes]"), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)35, false) });

            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "TF", true) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "FT", true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(1, 2), new RowCondition(6, "P ", true), new RowCondition(1, (byte)1, false) });
            // Same pair as the first rule of this method. Two of its conditions differ only in
            // their flag, and both must hold for it to pass.
            AddIncident(new InsertDmlOperationIncident(sysClsObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(2, 2), new RowCondition(1, (byte)50, true), new RowCondition(1, (byte)50, false) });

            // The right update pattern has only the table name, the same form the search key uses.
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new UpdateDmlOperationIncident(sysColPars), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] { 11 }), new UpdateDmlOperationIncident(sysColPars, new[] { 11 }), false,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), true,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysSchObjs, new[] { 9 }), true,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] { 14 }), new InsertDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(14, 1), new RowCondition(6, "D ", false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }), true,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new InsertDmlOperationIncident(sysColPars), new InsertDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "PK", false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysColPars), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysSchObjs, new[] { 9 }), true,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysRowsets), true,
                        new[] { new RowCondition(7, 3), new RowCondition(6, "UQ", true) });

            AddIncident(new UpdateDmlOperationIncident(sysIdxStats, new[] { 11 }), new DeleteDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2) });
            AddIncident(new DeleteDmlOperationIncident(sysRowsets), new DeleteDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(3, 1), new RowCondition(4, 2) });
            // Delete then insert on sysidxstats. A later rule with the same conditions covers
            // insert then delete, because the key's sides are positional and each order needs its
            // own rule.
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(1, 1), new RowCondition(7, (byte)0, true), new RowCondition(7, (byte)1, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysIdxStats), true,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "UQ", true) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }), true,
                        new[] { new RowCondition(1, 1) });
            // Four rules pair two updates on sysschobjs, each side with its own
            // ChangedStatusChecker. They differ in the first condition and in the string tested,
            // and all report the left side as main.
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ChangedStatusChecker()),
                        new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ChangedStatusChecker()), true,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "TR", true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ChangedStatusChecker()),
                        new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ChangedStatusChecker()), true,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "TA", true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ChangedStatusChecker()),
                        new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ChangedStatusChecker()), true,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "TR", true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ChangedStatusChecker()),
                        new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ChangedStatusChecker()), true,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "TA", true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 2 }), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 7) });
            // This rule and the next differ only in one int value, so either value admits the pair
            // with the right side as main.
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)1, true), new RowCondition(3, 0, true) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)1, true), new RowCondition(3, 1, true) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "UQ", false) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(2, 2), new RowCondition(3, 3) });
            AddIncident(new DeleteDmlOperationIncident(sysColPars), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)1, false) });
            AddIncident(new InsertDmlOperationIncident(sysObjValues), new InsertDmlOperationIncident(sysColPars), true,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)1, true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(1, 2), new RowCondition(3, 0, false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ObjectChangedStatusChecker()),
                        false,
                        new[] { new RowCondition(1, 1), new RowCondition(7, 7), new RowCondition(6, "C ", false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ObjectChangedStatusChecker()),
                        false,
                        new[] { new RowCondition(1, 1), new RowCondition(7, 7), new RowCondition(6, "F ", false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ObjectChangedStatusChecker()),
                        false,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "C ", false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ObjectChangedStatusChecker()),
                        false,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "F ", false) });

            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysIsCols), true,
                new[] { new RowCondition(1, 1), new RowCondition(2, 2) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysObjValues), true,
                new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)60, false) });

            // RowExclusiveCondition sits in a RowCondition array, so it must convert to
            // RowCondition, and AllowedJoinOperations evaluates it through the same IsTrue call.
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new DeleteDmlOperationIncident(sysIdxStats), false,
                new[] { new RowCondition(1, 1), new RowExclusiveCondition(6, "IT", true) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), true,
                new[] { new RowCondition(1, 1) });
            AddIncident(new DeleteDmlOperationIncident(sysRowsets), new DeleteDmlOperationIncident(sysIdxStats), false,
                new[] { new RowCondition(1, 11) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysIdxStats), false,
                new[] { new RowCondition(1, 1), new RowCondition(7, (byte)0, true), new RowCondition(7, (byte)1, false) });
            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysIdxStats, new[] { 10 }), true,
                new[] { new RowCondition(1, 1) });
            AddIncident(new UpdateDmlOperationIncident(sysRowsets, new[] { 6 }), new DeleteDmlOperationIncident(sysColPars), false,
                new[] { new RowCondition(3, 1) });
            AddIncident(new InsertDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysObjValues), true,
                new[] { new RowCondition(2, 2), new RowCondition(1, (byte)1, true), new RowCondition(1, (byte)70, false) });
            AddIncident(new InsertDmlOperationIncident(sysObjValues), new InsertDmlOperationIncident(sysObjValues), true,
                new[] { new RowCondition(2, 2), new RowCondition(1, (byte)1, true), new RowCondition(1, (byte)70, false) });

            // Declared here, after earlier rules already used the same text as a literal.
            const string sysScalarTypes = "[sys].[sysscalartypes]";
            AddIncident(new UpdateDmlOperationIncident(sysScalarTypes, new[] { 11 }), new DeleteDmlOperationIncident(sysScalarTypes), false,
                new[] { new RowCondition(1, 1) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysScalarTypes), false,
                new[] { new RowCondition(2, 1), new RowCondition(1, (byte)38, true) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysBinSubObjs), true,
                new[] { new RowCondition(4, 2), new RowCondition(2, 3), new RowCondition(1, (byte)11, false) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysScalarTypes), false,
                new[] { new RowCondition(2, 1), new RowCondition(1, (byte)36, true) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysScalarTypes), false,
                new[] { new RowCondition(2, 1), new RowCondition(1, (byte)35, true) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysClsObjs), false,
                new[] { new RowCondition(1, (byte)50, false), new RowCondition(1, 1), new RowCondition(2, 2) });

            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 9 }), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new DeleteDmlOperationIncident(sysColPars), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(3, 0, true), new RowCondition(1, (byte)1, true) });
            // Two RowExclusiveCondition entries that differ only in one flag, both required along
            // with the two plain conditions.
            AddIncident(new UpdateDmlOperationIncident(sysIdxStats, new[] { 4 }), new DeleteDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2), new RowExclusiveCondition(4, 32, true, true),
                            new RowExclusiveCondition(4, 32, false, true) });
            AddIncident(new UpdateDmlOperationIncident(sysIdxStats, new[] {4, 6}), new DeleteDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(2, 1), new RowCondition(3, 2), new RowCondition(1, (byte)60, true) });
            AddIncident(new DeleteDmlOperationIncident(sysIsCols), new DeleteDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2) });
            // These update-then-delete rules on syscolpars share one condition set across
            // different one-element arrays. Some also pass false as a third argument and some do
            // not.
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] {14}, false), new DeleteDmlOperationIncident(sysColPars), false,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3), new RowCondition(2, 2), new RowCondition(2, (short) 0, true) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] { 16 }), new DeleteDmlOperationIncident(sysColPars), false,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3), new RowCondition(2, 2), new RowCondition(2, (short) 0, true) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] {15}, false), new DeleteDmlOperationIncident(sysColPars), false,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3), new RowCondition(2, 2), new RowCondition(2, (short) 0, true) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] {13}, false), new DeleteDmlOperationIncident(sysColPars), false,
                        new[] { new RowCondition(1, 1), new RowCondition(3, 3), new RowCondition(2, 2), new RowCondition(2, (short) 0, true) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] {14}, false), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(14, 1), new RowCondition(6, "D ", false), new RowCondition(1, 7),
                            new RowCondition(2, (short) 0, true) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] {15}, false), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(15, 1), new RowCondition(6, "C ", false), new RowCondition(1, 7),
                            new RowCondition(2, (short) 0, true) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] {13}, false), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(15, 1), new RowCondition(6, "C ", false), new RowCondition(1, 7),
                            new RowCondition(2, (short) 0, true) });

            // Several delete/delete rules on sysschobjs follow with the same patterns and main
            // side. Whenever a later one that adds conditions to this single condition passes,
            // this one passes too, with the same outcome.
            AddIncident(new DeleteDmlOperationIncident(sysSchObjs), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(7, 1) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(1, 7), new RowCondition(6, "PK", false) });
            AddIncident(new UpdateDmlOperationIncident(sysRowsets, new[] { 6 }), new DeleteDmlOperationIncident(sysIdxStats),
                        false, new[] { new RowCondition(3, 1) });

            AddIncident(new DeleteDmlOperationIncident(sysSchObjs), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(7, 1), new RowCondition(6, "F ", false) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(6, "F ", false), new RowCondition(2, 1), new RowCondition(1, (byte)27, true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }),
                        new DeleteDmlOperationIncident(sysSingleObjRefs), false,
                new[] { new RowCondition(1, 4), new RowCondition(1, (byte)27, false) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(6, "F ", false), new RowCondition(2, 1), new RowCondition(1, (byte)28, true) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(6, "F ", false), new RowCondition(2, 1), new RowCondition(1, (byte)29, true) });

            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(2, 1), new RowCondition(1, (byte)70, true) });

            AddIncident(new DeleteDmlOperationIncident(sysSchObjs), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(6, "C ", false), new RowCondition(1, 7) });
            AddIncident(new DeleteDmlOperationIncident(sysColPars), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(6, "C ", false), new RowCondition(2, (short) 0, true), new RowCondition(1, 7),
                    new RowCondition(3, 9) });
            AddIncident(new UpdateDmlOperationIncident(sysColPars, new[] { 15 }), new DeleteDmlOperationIncident(sysSchObjs), false,
                new[] { new RowCondition(6, "C ", false), new RowCondition(2, (short) 0, true), new RowCondition(1, 7),
                    new RowCondition(3, 9) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysColPars), false,
                new[] { new RowCondition(2, 1), new RowCondition(3, 3), new RowCondition(2, (short) 0, false),
                    new RowCondition(1, (byte)2, true) });

            // The right update pattern takes a one-element array and false. The delete on the left
            // is reported as not main.
            AddIncident(new DeleteDmlOperationIncident(sysRowsets), new UpdateDmlOperationIncident(sysIdxStats, new[] { 11 }, false), false,
                       new[] { new RowCondition(1, 11) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new DeleteDmlOperationIncident(sysColPars), false,
                        new[] { new RowCondition(1, 1) });
            // sysPrivs appears only in this rule.
            AddIncident(new DeleteDmlOperationIncident(sysPrivs), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)1, true) });

            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(4, 1), new RowCondition(5, 2), new RowCondition(1, (byte)40, true) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 4), new RowCondition(2, 3), new RowCondition(1, (byte)100, false) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(2, 1), new RowCondition(6, "IT", false), new RowCondition(1, (byte)40, true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new DeleteDmlOperationIncident(sysIdxStats), true,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "IT", true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new DeleteDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "IT", true) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)11, true) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(3, 0, true), new RowCondition(1, (byte)11, true) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)22, true) });
            AddIncident(new DeleteDmlOperationIncident(sysSchObjs), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "TF", false) });
            AddIncident(new DeleteDmlOperationIncident(sysSchObjs), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "FT", false) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(6, "P ", false), new RowCondition(1, (byte)1, true) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysClsObjs), false,
                        new[] { new RowCondition(2, 2), new RowCondition(1, (byte)50, false), new RowCondition(1, (byte)50, true) });

            // The last two 2005 rules pair the same kinds of update on the sys tables as the final
            // two 2000 rules do on the dbo ones, with the same two strings and the left side as
            // main.
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 2 }), new UpdateDmlOperationIncident(sysIdxStats, new[] { 3 }), true,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "PK", true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 2 }), new UpdateDmlOperationIncident(sysIdxStats, new[] { 3 }), true,
                        new[] { new RowCondition(7, 1), new RowCondition(6, "UQ", true) });
        }

        /// <summary>
        /// Runs every 2005 rule first, then adds rules for 2008 and 2008 R2. None of the 2005
        /// entries is removed, so rules from both sets can be candidates for the same pair.
        /// </summary>
        private void Initialize2008()
        {
            Initialize2005();

            // Declared again because the constants of Initialize2005 are local to it. The text
            // must stay identical for rules from both methods to cover the same tables.
            const string sysRowsets = "[sys].[sysrowsets]";
            const string sysSingleObjRefs = "[sys].[syssingleobjrefs]";
            const string sysIsCols = "[sys].[sysiscols]";

            // Adds rules for pairs beyond those of 2005, and further rules for some pairs
            // Initialize2005 already registered, with other conditions or values.
            AddIncident(new InsertDmlOperationIncident(sysRowsets), new UpdateDmlOperationIncident(sysRowsets, new[] { 6 }), true,
                        new[] { new RowCondition(1, 1) });

            const string sysIdxStats = "[sys].[sysidxstats]";
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new UpdateDmlOperationIncident(sysIdxStats, new[] { 11 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new UpdateDmlOperationIncident(sysIdxStats, new[] { 9 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(2, 2) });

            const string sysSchObjs = "[sys].[sysschobjs]";
            // The insert into sysschobjs is on the left, but the right side is reported as main.
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), false,
                        new[] { new RowCondition(1, (byte)36, false), new RowCondition(1, 4) });

            const string sysScalarTypes = "[sys].[sysscalartypes]";
            AddIncident(new InsertDmlOperationIncident(sysScalarTypes), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, (byte)36, false), new RowCondition(1, 2) });

            const string sysObjValues = "[sys].[sysobjvalues]";
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)66, false) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)92, false) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)93, false) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)94, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), false,
                        new[] { new RowCondition(1, 2), new RowCondition(6, "U ", true), new RowCondition(1, (byte)40, false) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 4), new RowCondition(2, 5), new RowCondition(1, (byte)40, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysIsCols), true,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "FT", true), new RowCondition(4, 64, false, true) });
            const string sysColPars = "[sys].[syscolpars]";
            AddIncident(new InsertDmlOperationIncident(sysColPars), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)42, false) });
            // This rule and the next share their conditions and differ only in the update's
            // two-element array.
            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysRowsets, new[] { 7, 16 }), true,
                        new[] { new RowCondition(1, 3), new RowCondition(2, (short)0, true), new RowCondition(4, 0, false) });
            AddIncident(new InsertDmlOperationIncident(sysColPars), new UpdateDmlOperationIncident(sysRowsets, new[] { 11, 12 }), true,
                        new[] { new RowCondition(1, 3), new RowCondition(2, (short)0, true), new RowCondition(4, 0, false) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new UpdateDmlOperationIncident(sysRowsets, new[] { 6 }), true,
                        new[] { new RowCondition(1, 3), new RowCondition(2, 4), new RowCondition(7, (byte)2, true) });
            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 7), new RowCondition(6, "UQ", false) });

            // The right update pattern has no status checker, unlike the 2005 rules for this same
            // pair, which use ObjectChangedStatusChecker.
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }), false,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "U ", true) });

            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), false,
                        new[] { new RowCondition(1, 2), new RowCondition(6, "IT", true), new RowCondition(1, (byte)40, false) });
            AddIncident(new InsertDmlOperationIncident(sysSingleObjRefs), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(4, 2), new RowCondition(1, (byte)40, true), new RowCondition(1, (byte)95, false) });
            AddIncident(new InsertDmlOperationIncident(sysObjValues), new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)95, true) });

            // Delete rules for the tables and byte values that the 2008 insert rules above
            // introduce.
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(4, 2), new RowCondition(1, (byte)95, false), new RowCondition(1, (byte)40, true) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }, new ChangedStatusChecker()), new DeleteDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)95, false) });
            AddIncident(new DeleteDmlOperationIncident(sysSchObjs), new DeleteDmlOperationIncident(sysSingleObjRefs), false,
                        new[] { new RowCondition(1, (byte)36, false), new RowCondition(1, 4) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysScalarTypes), false,
                        new[] { new RowCondition(1, (byte)36, true), new RowCondition(2, 1) });

            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)66, false) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)92, false) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)93, false) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)94, false) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(2, 1), new RowCondition(6, "U ", false), new RowCondition(1, (byte)40, true)});
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysIdxStats), false,
                        new[] { new RowCondition(4, 1), new RowCondition(5, 2), new RowCondition(1, (byte)40, true) });
            AddIncident(new DeleteDmlOperationIncident(sysIsCols), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "FT", false), new RowCondition(4, 64, true, true) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysColPars), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)42, true) });
        }

        /// <summary>
        /// Used for 2012, 2014 and 2016. It runs Initialize2008, and through it Initialize2005,
        /// before adding its own rules, so m_data holds all three sets.
        /// </summary>
        private void Initialize2011()
        {
            Initialize2008();

            // Same table-name text as in Initialize2005, declared again locally.
            const string sysSchObjs = "[sys].[sysschobjs]";
            const string sysObjValues = "[sys].[sysobjvalues]";
            const string sysSingleObjRefs = "[sys].[syssingleobjrefs]";
            const string sysIdxStats = "[sys].[sysidxstats]";

            // Two conditions differ only in their flag and both must hold. The next rule repeats
            // them for an update with a two-element array.
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysSchObjs, new[] { 9 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "SO", true), new RowCondition(6, "SO", false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysSchObjs, new[] { 9, 5 }), true,
                        new[] { new RowCondition(1, 1), new RowCondition(6, "SO", true), new RowCondition(6, "SO", false) });

            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(6, "SO", true), new RowCondition(1, (byte)43, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(1, 2), new RowCondition(6, "SO", true), new RowCondition(1, (byte)63, false) });
            // These delete, delete/insert and insert/insert rules on sysobjvalues each test the
            // same byte value with both flags.
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(2, 2), new RowCondition(1, (byte)43, true), new RowCondition(1, (byte)63, false) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(2, 2), new RowCondition(1, (byte)63, true), new RowCondition(1, (byte)63, false) });
            AddIncident(new InsertDmlOperationIncident(sysObjValues), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(2, 2), new RowCondition(1, (byte)63, true), new RowCondition(1, (byte)63, false) });

            AddIncident(new UpdateDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(1, 2), new RowCondition(6, "SO", true), new RowCondition(1, (byte)63, false) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(6, "SO", false), new RowCondition(1, (byte)63, true) });

            AddIncident(new InsertDmlOperationIncident(sysIdxStats), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)7, false) });
            AddIncident(new DeleteDmlOperationIncident(sysIdxStats), new DeleteDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(2, 3), new RowCondition(1, (byte)7, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)8, false) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)8, true) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)93, false) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)93, true) });
            AddIncident(new DeleteDmlOperationIncident(sysSingleObjRefs), new DeleteDmlOperationIncident(sysSchObjs), true,
                        new[] { new RowCondition(1, (byte)36, true), new RowCondition(4, 1) });
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(2, 4), new RowCondition(1, (byte)95, true), new RowCondition(1, (byte)40, false) });

            // No update pattern on sysschobjs in the earlier initializers uses this array.
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new UpdateDmlOperationIncident(sysSchObjs, new[] { 12 }), true,
                        new[] { new RowCondition(1, 1) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysSingleObjRefs), true,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)42, false) });
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 11 }), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(1, 2), new RowCondition(1, (byte)98, false) });
            // Delete then insert on sysobjvalues with the left side as main, unlike the earlier
            // rule for the same pair in this method, which reports the right side.
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new InsertDmlOperationIncident(sysObjValues), true,
                        new[] { new RowCondition(2, 2), new RowCondition(1, (byte)98, false), new RowCondition(1, (byte)98, true) });
            // This rule and the next share their conditions and differ only in whether the left
            // record is an update or an insert of sysschobjs.
            AddIncident(new UpdateDmlOperationIncident(sysSchObjs, new[] { 5 }), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(7, 2), new RowCondition(12, 1, true), new RowCondition(1, (byte)98, false) });
            AddIncident(new InsertDmlOperationIncident(sysSchObjs), new InsertDmlOperationIncident(sysObjValues), false,
                        new[] { new RowCondition(7, 2), new RowCondition(12, 1, true), new RowCondition(1, (byte)98, false) });
            // The last rule registered. After the constructor returns, m_data is only read.
            AddIncident(new DeleteDmlOperationIncident(sysObjValues), new DeleteDmlOperationIncident(sysSchObjs), false,
                        new[] { new RowCondition(2, 1), new RowCondition(1, (byte)98, true) });
        }
    }
}
