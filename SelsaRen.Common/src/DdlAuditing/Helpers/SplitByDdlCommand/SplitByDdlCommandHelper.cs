/*
 * Decides whether two system-table log operations belong to one schema statement, using a rule
 * table built once per server version, and splits a permission statement into one statement per
 * row change. The constructor fills m_incidents through one of the cumulative initializers, and
 * each rule is an OperationJoinIncident made of a left incident, a right incident, a main-side
 * flag and row conditions, stored by AddIncident under its hash. AllowedJoinOperations turns the
 * two operations into incidents, looks up the bucket for their hash and returns the first rule
 * whose incidents accept both operations and whose conditions hold on all row pairs, reporting
 * through leftIsMain which side is main. SplitPseudoPermission is static and does not touch the
 * table: it cancels Inserts against earlier equal Deletes and wraps each remaining entry in its
 * own DdlLogOperation in LSN order. The table is written only during construction and only read
 * afterwards.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing.Internal;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    /// <summary>
    /// Holds the per-version rules that say which pair of system-table log operations belongs to
    /// one schema statement, and which side carries the statement.
    /// </summary>
    class SplitByDdlCommandHelper
    {
        #region private properties

        /// <summary>
        /// <para>key is the incident hash code,
        /// value is the list of join incidents with that key</para>
        /// </summary>
        private readonly Dictionary<int, List<OperationJoinIncident>> m_incidents = new Dictionary<int, List<OperationJoinIncident>>();

        #endregion

        #region constructors and initialization

        /// <summary>
        /// Ctor
        /// </summary>
        internal SplitByDdlCommandHelper(IDataSource database)
        {
            // A version that is not listed leaves the rule table empty. AllowedJoinOperations then
            // returns false for every pair.
            switch (database.Version)
            {
                    // Version 90 gets only the base rule set; nothing from the two later
                    // initializers is in its buckets.
                    case SqlServerVersion.SQL_Server_90:
                        // The initializers are cumulative. Initialize2008 runs Initialize2005
                        // first, and Initialize2011 runs Initialize2008. Later rules are appended
                        // after earlier ones in their buckets, so within a bucket the older rules
                        // are tried first.
                        Initialize2005();
                        break;
                    // Versions 100 and 105 get the same rule table, so a rule added to
                    // Initialize2008 changes both of them.
                    case SqlServerVersion.SQL_Server_100:
                    case SqlServerVersion.SQL_Server_105:
                        Initialize2008();
                        break;
                    // All five versions from 110 to 150 share one rule table. A version missing
                    // from these cases, a newer one included, gets no rules at all.
                    case SqlServerVersion.SQL_Server_110:
                    case SqlServerVersion.SQL_Server_120:
                    case SqlServerVersion.SQL_Server_130:
                    case SqlServerVersion.SQL_Server_140:
                    case SqlServerVersion.SQL_Server_150:
                        Initialize2011();
                        break;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Checks if the transactions operations can join one operation
        /// </summary>
        /// <param name="operation1">First operation to check</param>
        /// <param name="operation2">Second operation to check</param>
        /// <param name="leftIsMain">Set to true when the left operation is the main one</param>
        /// <returns>true if a join is allowed, otherwise false</returns>
        internal bool AllowedJoinOperations(DmlLogOperation operation1,
                                                        DmlLogOperation operation2, out bool leftIsMain)
        {
            // leftIsMain stays true whenever the method returns false, so callers should read it
            // only after a true result.
            leftIsMain = true;

            // The key uses only the two operation incidents. isLeftMain and conditions are fixed
            // placeholders, so the lookup below finds the registered rules only if
            // OperationJoinIncident's hash depends on the incidents alone.
            var key = new OperationJoinIncident(CreateOperationIncidentForLogOperation(operation1),
                                                CreateOperationIncidentForLogOperation(operation2),
                                                isLeftMain: true,
                                                conditions: null);

            // Receives the bucket for the key's hash, holding rules in the order AddIncident
            // appended them.
            List<OperationJoinIncident> joinOperations;
            // Buckets are keyed by hash code alone. A bucket can therefore hold rules for other
            // table pairs that share the hash, and the AllowedOperation checks below filter them
            // out.
            if (!m_incidents.TryGetValue(key.GetHashCode(), out joinOperations))
            {
                // No rule was registered under this hash, so the pair cannot join; leftIsMain
                // keeps its default.
                return false;
            }

            // Rules are tried in registration order and the first one that fully matches decides
            // the result. Several rules for the same pair therefore act as alternatives: any one
            // of them is enough. Changing the order can change leftIsMain.
            foreach (OperationJoinIncident joinOperation in joinOperations)
            {
                // The key held only operation kind and table name, so rule details such as an
                // update's column array or a status checker can only take part through the rule's
                // own incidents here. operation1 is always tested against the left incident, so a
                // rule matches only in the order it was registered, and a pair that can arrive in
                // either order needs a rule for each order.
                bool isConditionSatisfy = joinOperation.LeftOperation.AllowedOperation(operation1) &&
                                          joinOperation.RightOperation.AllowedOperation(operation2);

                // Rules whose incidents reject either operation never read rows, and their
                // conditions are not evaluated.
                if (isConditionSatisfy)
                {
                    // Within one rule, the conditions act as an AND. Each condition must hold for
                    // every combination of a left row and a right row. If either side yields no
                    // rows, the condition passes without being tested.
                    foreach (SplitCondition condition in joinOperation.Conditions)
                    {
                        // Left rows come from the rule's left incident applied to operation1, so
                        // the rule, not the caller, decides which rows of the operation are
                        // compared.
                        foreach (Row row1 in joinOperation.LeftOperation.GetRows(operation1))
                        {
                            // The right rows are fetched through GetRows again for every left row
                            // and for every condition. Example: two left rows and three right rows
                            // give six IsTrue calls for a condition that passes every time.
                            foreach (Row row2 in joinOperation.RightOperation.GetRows(operation2))
                            {
                                // Argument order follows the rule's sides: row1 always comes from
                                // operation1 and row2 from operation2.
                                if (!condition.IsTrue(row1, row2))
                                {
                                    // One failing row pair rejects the whole rule, not only this
                                    // condition.
                                    isConditionSatisfy = false;
                                    // This break leaves only the innermost loop; the two flag
                                    // checks below carry the exit through the outer loops.
                                    break;
                                }
                            }

                            // Stops reading further left rows once a pair has failed.
                            if (!isConditionSatisfy)
                            {
                                break;
                            }
                        }

                        // Skips the rule's remaining conditions; control reaches the check below
                        // and then the next rule in the bucket.
                        if (!isConditionSatisfy)
                        {
                            break;
                        }
                    }

                    // Still true only when no row pair failed any condition of this rule.
                    if (isConditionSatisfy)
                    {
                        // true makes operation1 the main operation and false makes operation2
                        // main. Example: a rule registered with false whose left incident is an
                        // update and right incident an insert sets leftIsMain false, so the insert
                        // in operation2 is reported as main.
                        leftIsMain = joinOperation.IsLeftMain;
                        // Later rules in the bucket are not examined, even one that would report
                        // the other side as main.
                        return true;
                    }
                }
            }

            // Every rule in the bucket was rejected, either by its incidents or by a condition.
            return false;
        }

        /// <summary>
        /// Splits a permission operation into separate operations, one for each remaining DML operation
        /// </summary>
        /// <param name="operation">Operation where split is performed</param>
        /// <returns>List of split operations ordered by LSN</returns>
        internal static List<DdlLogOperation> SplitPseudoPermission(DdlLogOperation operation)
        {
            // Delete entries count as revoke or deny and Update entries count as grant. An Insert
            // is a grant unless it cancels an earlier Delete that compares equal under
            // PermissionComparer.
            var grant = new List<DmlLogOperation>();
            // Deletes still waiting for a matching Insert, kept sorted by permissionComparer so
            // BinarySearch can be used on them.
            var revokeOrDeny = new List<DmlLogOperation>();
            // One comparer instance serves both Sort and BinarySearch, so the search uses exactly
            // the ordering the list was sorted by.
            var permissionComparer = new PermissionComparer();

            // Each entry is handled once and lands in at most one of the two lists, or in neither
            // when it cancels a Delete.
            foreach (DmlLogOperation dmlOperation in operation.DmlOperations)
            {
                // Operation types other than Delete, Update and Insert are dropped from the
                // result.
                switch (dmlOperation.OperationType)
                {
                        // A Delete never goes to grant directly; it reaches the output only if no
                        // later equal Insert removes it.
                        case DmlOperationType.Delete:// Revoke or Deny
                        {
                            revokeOrDeny.Add(dmlOperation);
                            // The list is sorted again after every addition because BinarySearch
                            // below gives a correct answer only on a list sorted by the same
                            // comparer.
                            revokeOrDeny.Sort(permissionComparer);
                        }
                        break;
                        // Updates never cancel anything and are not compared with the pending
                        // Deletes.
                        case DmlOperationType.Update:// Grant
                        {
                            grant.Add(dmlOperation);
                        }
                        break;
                        case DmlOperationType.Insert:
                        {
                            // Only Deletes seen earlier can be cancelled. An Insert that comes
                            // before its matching Delete stays a grant, and the Delete remains.
                            // When several Deletes compare equal, exactly one of them is removed.
                            int indexInRevokeOrDeny = revokeOrDeny.BinarySearch(dmlOperation, permissionComparer);

                            // BinarySearch returns a negative value when no equal Delete is
                            // present. An empty revokeOrDeny always gives -1, so an Insert that
                            // comes before any Delete goes to grant.
                            if (indexInRevokeOrDeny < 0)
                            {
                                // With no earlier equal Delete, the Insert is kept as a grant of
                                // its own.
                                grant.Add(dmlOperation);
                            }
                            else
                            {
                                // The cancelled Delete leaves the list and the Insert is added
                                // nowhere, so the pair produces no output. Removing one item from
                                // a sorted list keeps it sorted for the next search.
                                revokeOrDeny.RemoveAt(indexInRevokeOrDeny);
                            }
                        }
                        break;
                }
            }

            // Uncancelled revokes and denies are merged with the grants, then everything is put in
            // LSN order below.
            foreach (var dmlOperation in revokeOrDeny)
            {
                // revokeOrDeny now holds only the Deletes that no later Insert cancelled; their
                // order here does not matter because of the sort that follows.
                grant.Add(dmlOperation);
            }

            // The output follows LSN order no matter how the entries were split into groups. Empty
            // input gives an empty list.
            grant.Sort(DmlLogOperationComparerByLsn.Instance);

            // Example: Delete P at LSN 1, Insert P2 equal to P at LSN 2, Update Q at LSN 3, Insert
            // R at LSN 4, Delete S at LSN 5. P2 cancels P, grant holds Q and R, S stays in
            // revokeOrDeny, and after merging and sorting the result is three operations wrapping
            // Q, R and S in that order.
            var result = new List<DdlLogOperation>();

            // The result has exactly as many items as grant: N surviving entries give N
            // single-entry statements.
            foreach (DmlLogOperation dmlOperation in grant)
            {
                // Every output operation wraps exactly one DML operation, which is also its main
                // operation.
                var ddlLogOperation = new DdlLogOperation(dmlOperation.Transaction)
                {
                    MainOperation = dmlOperation
                };
                // DmlOperations receives the same single object that MainOperation refers to.
                ddlLogOperation.DmlOperations.Add(dmlOperation);

                result.Add(ddlLogOperation);
            }

            // Never null; an operation whose entries all cancel out returns an empty list.
            return result;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Create incident for operation
        /// </summary>
        private void AddIncident(DmlOperationIncident leftOperation, DmlOperationIncident rightOperation,
                                 bool isLeftMain, IEnumerable<SplitCondition> conditions)
        {
            // Rules with the same left and right incidents share one list. Nothing is
            // de-duplicated: registering an identical rule twice adds a second entry to that list.
            var operationJoinIncident = new OperationJoinIncident(leftOperation, rightOperation, isLeftMain, conditions);

            // Receives the existing list when a rule with this hash was registered before.
            List<OperationJoinIncident> operationJoinIncidents;
            // The hash computed here must equal the one AllowedJoinOperations computes from log
            // operations, or the rule sits in a bucket that no lookup reaches.
            if (!m_incidents.TryGetValue(operationJoinIncident.GetHashCode(), out operationJoinIncidents))
            {
                // The first rule for a hash creates its list. The assignment stores the list and
                // hands it back in one step.
                operationJoinIncidents =
                    m_incidents[operationJoinIncident.GetHashCode()] = new List<OperationJoinIncident>();
            }

            // Appending keeps registration order, which is the order AllowedJoinOperations tries
            // the rules in.
            operationJoinIncidents.Add(operationJoinIncident);
        }

        /// <summary>
        /// Create an operation incident
        /// </summary>
        /// <param name="operation">DML operation</param>
        /// <returns>Dml operation indicident</returns>
        private static DmlOperationIncident CreateOperationIncidentForLogOperation(DmlLogOperation operation)
        {
            // Any other operation type gives null. Only Delete, Update and Insert produce
            // incidents that can match the registered rules.
            switch (operation.OperationType)
            {
                    // The incident carries only the table's full name, with no column array or
                    // checker, so it serves the hash lookup but not the detailed matching done by
                    // registered rules.
                    case DmlOperationType.Delete:
                        return new DeleteDmlOperationIncident(operation.Table.FullName);
                    case DmlOperationType.Update:
                        return new UpdateDmlOperationIncident(operation.Table.FullName);
                    case DmlOperationType.Insert:
                        return new InsertDmlOperationIncident(operation.Table.FullName);
                    // For any other operation type a null incident goes into the lookup key.
                    default:
                        return null;
            }
        }

        /// <summary>
        /// Each AddIncident call takes a left incident, a right incident, the main-side flag and
        /// the row conditions. Rules for the same pair of incidents with different conditions are
        /// alternatives to each other.
        /// </summary>
        private void Initialize2005()
        {
            // Tried before the later rule for this same pair of sysclsobjs and syssingleobjrefs
            // inserts, so when both could match this one decides. isLeftMain true makes the
            // sysclsobjs insert the main operation.
            AddIncident(new InsertDmlOperationIncident("[sys].[sysclsobjs]"),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"), true,
                        new[]
                            {
                                new SplitCondition(1, (byte) 50, true),
                                new SplitCondition(1, 1),
                                new SplitCondition(2, 2)
                            });

            // Every table name must be spelled exactly like the name in operation.Table.FullName,
            // or the rule never matches.
            const string sysschobjs2005 = "[sys].[sysschobjs]";

            // An insert into sysschobjs paired with an update of the same table whose incident is
            // built with the column array {11}; the next two rules differ from it only in that
            // array.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Identical to the rule above except for the column array {5}. Registering separate
            // rules makes the arrays alternatives, since any one fully matching rule is enough.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Third rule of this group, with the array {9}; all three share the single condition
            // and make the insert main.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {9}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            const string syscolpars2005 = "[sys].[syscolpars]";

            // Pairs a sysschobjs insert with a syscolpars insert under one condition, with the
            // sysschobjs insert as main.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(syscolpars2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Insert and update on syscolpars with the array {11}; all three conditions must hold
            // on every row pair before the insert is reported as main.
            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new UpdateDmlOperationIncident(syscolpars2005, new[] {11}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, 2)
                            });

            const string sysidxstats2005 = "[sys].[sysidxstats]";

            // Same shape as the sysschobjs/syscolpars insert rule above, with sysidxstats on the
            // right.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysidxstats2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            const string sysobjvalues2005 = "[sys].[sysobjvalues]";

            // First of two sysschobjs/sysobjvalues insert rules that differ only in the value of
            // the middle condition, 0 here and 1 in the next; listing both lets either value
            // match.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(3, 0, false),
                                new SplitCondition(1, (byte) 1, false)
                            });

            // Tried only when the rule above failed for some row pair of the same two operations.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(3, 1, false),
                                new SplitCondition(1, (byte) 1, false)
                            });

            // Insert and update on sysidxstats, the update incident taking the array {4}; the next
            // rule keeps both conditions.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new UpdateDmlOperationIncident(sysidxstats2005, new[] {4}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1), new SplitCondition(2, 2)
                            });

            // Same as the rule above except for the array {4, 6}; how a two-entry array is matched
            // against an update is decided inside UpdateDmlOperationIncident.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new UpdateDmlOperationIncident(sysidxstats2005, new[] {4, 6}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1), new SplitCondition(2, 2)
                            });

            // A sysidxstats insert with a sysobjvalues insert, byte 60; the next rule keeps the
            // same conditions with an update of sysobjvalues on the right instead.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 60, false)
                            });

            // This update incident is built without a column array, unlike most update incidents
            // in this table.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new UpdateDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 60, false)
                            });

            // Joins a sysidxstats insert with a sysiscols insert under two conditions, with the
            // sysidxstats insert as main.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new InsertDmlOperationIncident("[sys].[sysiscols]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1), new SplitCondition(2, 2)
                            });

            // Start of four syscolpars insert/update rules that differ only in the update's array,
            // {14}, {15}, {13} and {16}, and share all four conditions.
            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new UpdateDmlOperationIncident(syscolpars2005, new[] {14}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, 2),
                                new SplitCondition(2, (short) 0, false)
                            });

            // The (short) cast matters to the argument's type: without it the literal 0 would be
            // passed as an int.
            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new UpdateDmlOperationIncident(syscolpars2005, new[] {15}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, 2),
                                new SplitCondition(2, (short) 0, false)
                            });

            // Array {13}, otherwise the same as its neighbours, so any of the four arrays can
            // match.
            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new UpdateDmlOperationIncident(syscolpars2005, new[] {13}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, 2),
                                new SplitCondition(2, (short) 0, false)
                            });

            // Last of the four, with the array {16}; the group of syscolpars/sysschobjs update
            // pairs that follows has no {16} rule.
            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new UpdateDmlOperationIncident(syscolpars2005, new[] {16}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, 2),
                                new SplitCondition(2, (short) 0, false)
                            });

            // Both sides are updates here, syscolpars with {14} on the left and sysschobjs with
            // {11} on the right; the next two rules change only the left array, to {15} and {13}.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {14}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(2, (short) 0, true)
                            });

            // Left array {15}, with the same right incident and conditions as the rule above.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {15}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(2, (short) 0, true)
                            });

            // Left array {13}, closing this group of three.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {13}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(2, (short) 0, true)
                            });

            // Four conditions must all hold between the sysschobjs insert rows and the syscolpars
            // update rows. The string "D " is two characters long, its second a space, so trimming
            // it changes what the condition is built with.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new UpdateDmlOperationIncident(syscolpars2005, new[] {14}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 14),
                                new SplitCondition(6, "D ", true),
                                new SplitCondition(7, 1),
                                new SplitCondition(2, (short) 0, false)
                            });

            // Both sides are inserts into sysschobjs. Several rules for this same pair follow,
            // each an alternative, and the first whose conditions all hold decides.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "PK", false)
                            });

            // isLeftMain is false here, so when this rule matches, the right-hand operation
            // becomes the main one.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "PK", false),
                                new SplitCondition(4, 32, true, true)
                            });

            // A rule fails as soon as any one of its conditions fails, so listing conditions in
            // another order changes only how soon a failing rule is left.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "F ", true)
                            });

            // isLeftMain false: when this rule matches, the sysschobjs insert on the right is
            // reported as main rather than the update on the left.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(6, "F ", false),
                                new SplitCondition(1, 7)
                            });

            // A sysschobjs update with {11} on the left, a syssingleobjrefs insert on the right,
            // and the right side main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                      new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                      false,
                      new[]
                            {
                                new SplitCondition(1, 4),
                                new SplitCondition(1, (byte) 27, false)
                            });

            // First of three rules that differ only in the final byte value, 27 here. Conditions
            // within one rule must all hold, so each accepted value needs a rule of its own.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(6, "F ", true),
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 27, false)
                            });

            // Same as the rule above with the byte value 28.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(6, "F ", true),
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 28, false)
                            });

            // Same again with 29; any of the three values lets these two inserts join with the
            // sysschobjs insert as main.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(6, "F ", true),
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 29, false)
                            });

            // Another sysschobjs insert pair, built with "C "; it is tried after the sysschobjs
            // insert pairs registered above it.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(6, "C ", true),
                                new SplitCondition(7, 1)
                            });

            // Same two conditions as the "PK" rule earlier for this pair, listed in another order
            // and with "UQ" in place of "PK".
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(6, "UQ", false),
                                new SplitCondition(1, 7)
                            });

            // A sysschobjs insert with a syscolpars insert; the next rule keeps all four
            // conditions and puts a syscolpars update with {15} on the right instead.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(syscolpars2005),
                        true,
                        new[]
                            {
                                new SplitCondition(6, "C ", true),
                                new SplitCondition(2, (short) 0, false),
                                new SplitCondition(7, 1),
                                new SplitCondition(9, 3)
                            });

            // Counterpart of the rule above for an update on the right; the sysschobjs insert is
            // main in both.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new UpdateDmlOperationIncident(syscolpars2005, new[] {15}),
                        true,
                        new[]
                            {
                                new SplitCondition(6, "C ", true),
                                new SplitCondition(2, (short) 0, false),
                                new SplitCondition(7, 1),
                                new SplitCondition(9, 3)
                            });

            // Pairs a syscolpars insert with a sysobjvalues insert under four conditions, with the
            // syscolpars insert as main.
            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, (short) 0, true),
                                new SplitCondition(1, (byte) 2, false)
                            });

            // A sysschobjs update with {11} on the left and a sysschobjs insert on the right,
            // built with "TR"; the next rule uses "TA" and a different other condition.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "TR", false)
                            });

            // The right-hand insert is main here as well.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "TA", false)
                            });

            // A sysrowsets insert on the left and a sysidxstats insert on the right, with the
            // sysidxstats insert as main; the next rule is an alternative for the same pair.
            AddIncident(new InsertDmlOperationIncident("[sys].[sysrowsets]"),
                        new InsertDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 11)
                            });

            // Alternative to the rule above; either condition set is enough, and both report the
            // right side as main.
            AddIncident(new InsertDmlOperationIncident("[sys].[sysrowsets]"),
                        new InsertDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(3, 1),
                                new SplitCondition(4, 2)
                            });

            // This rule and the next cover the same two tables in both orders, since a rule only
            // matches with operation1 on its left; here the sysidxstats insert on the left is
            // main.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Reverse order of the rule above; isLeftMain is false, so the sysidxstats insert, now
            // on the right, is still main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new InsertDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Same three conditions as the sysidxstats/sysobjvalues rules earlier, with an update
            // whose array is {5, 6} on the right.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new UpdateDmlOperationIncident(sysobjvalues2005, new[] {5, 6}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 60, false)
                            });

            // Single-condition rule for a sysschobjs update followed by a sysschobjs insert; it
            // sits behind the "F ", "TR" and "TA" rules with these same incidents, so those are
            // tried first.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 7)
                            });

            // A sysschobjs insert with a sysobjvalues insert under two conditions, byte 70.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 70, false)
                            });

            // Unlike the plain {5} update incidents, the right side here is built with an
            // ObjectChangedStatusChecker; this rule and the next differ only in "TR" versus "TA".
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ObjectChangedStatusChecker()),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "TR", false)
                            });

            // Same as the rule above with "TA"; the right-hand update is main in both.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ObjectChangedStatusChecker()),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "TA", false)
                            });

            // A sysidxstats insert with a syssingleobjrefs insert; the next rule for this pair
            // uses different values in two conditions, so the two are alternatives.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 4),
                                new SplitCondition(2, 5),
                                new SplitCondition(1, (byte) 40, false)
                            });

            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 4),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 100, false)
                            });

            // A syssingleobjrefs insert on the left paired with a sysschobjs insert, built with
            // "IT"; the syssingleobjrefs insert is main.
            AddIncident(new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(6, "IT", false),
                                new SplitCondition(1, (byte) 40, true)
                            });

            // Another sysschobjs/syssingleobjrefs insert alternative, with only two conditions and
            // the byte 11.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 11, false)
                            });

            // Same as the first sysschobjs/sysobjvalues insert rule, except for the byte 11 in
            // place of 1.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(3, 0, false),
                                new SplitCondition(1, (byte) 11, false)
                            });

            // Same two-condition form as the byte-11 rule two above, with 22.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 22, false)
                            });

            // A sysscalartypes insert paired with a syssingleobjrefs insert, byte 38; a second
            // rule for this pair with byte 35 follows.
            AddIncident(new InsertDmlOperationIncident("[sys].[sysscalartypes]"),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 38, false)
                            });

            // A syssingleobjrefs insert on the left, a sysbinsubobjs insert on the right, three
            // conditions, left main.
            AddIncident(new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new InsertDmlOperationIncident("[sys].[sysbinsubobjs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(4, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 11, false)
                            });

            // A sysscalartypes insert with a sysobjvalues insert, byte 36, left main.
            AddIncident(new InsertDmlOperationIncident("[sys].[sysscalartypes]"),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 36, false)
                            });

            // Alternative to the byte-38 rule for these sysscalartypes and syssingleobjrefs
            // inserts, with 35.
            AddIncident(new InsertDmlOperationIncident("[sys].[sysscalartypes]"),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 35, false)
                            });

            // Two more sysschobjs insert pairs follow, built with "TF" here and "FT" in the next;
            // each value needs its own rule to be accepted.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "TF", true)
                            });

            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "FT", true)
                            });

            // A sysschobjs update with {11} and a sysobjvalues insert, built with "P "; the space
            // is part of the value, and the insert on the right is main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(6, "P ", true),
                                new SplitCondition(1, (byte) 1, false)
                            });

            // Second rule for the sysclsobjs/syssingleobjrefs insert pair, reached only if the
            // first failed; its last two conditions share arguments apart from the flag, so both
            // must hold.
            AddIncident(new InsertDmlOperationIncident("[sys].[sysclsobjs]"),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 2),
                                new SplitCondition(1, (byte) 50, true),
                                new SplitCondition(1, (byte) 50, false)
                            });

            // A sysschobjs update with {11} paired with a syscolpars update built without a column
            // array; the right side is main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new UpdateDmlOperationIncident(syscolpars2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Both sides use an update incident built the same way on syscolpars with {11}, so
            // each operation must fit that same description; the right-hand update is main.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {11}),
                        new UpdateDmlOperationIncident(syscolpars2005, new[] {11}),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3)
                            });

            // Mirror of the rule two above: the syscolpars update without an array is now on the
            // left and is main, so in both orders the syscolpars update is main.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // A syscolpars insert with a sysschobjs update on {9}; the insert is main.
            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {9}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // A syscolpars update with {14} followed by a sysschobjs insert, built with "D "; left
            // main.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {14}),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(14, 1),
                                new SplitCondition(6, "D ", false)
                            });

            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // A syscolpars insert paired with a sysschobjs insert under the same two "PK"
            // conditions used for the first sysschobjs insert pair; left main.
            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new InsertDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "PK", false)
                            });

            // A sysschobjs update with {11} and a syscolpars insert, with the syscolpars insert
            // main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new InsertDmlOperationIncident(syscolpars2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {9}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // A sysschobjs insert with a sysrowsets insert, built with "UQ" and the flag true,
            // unlike the false flag in the "UQ" rule for two sysschobjs inserts.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident("[sys].[sysrowsets]"),
                        true,
                        new[]
                            {
                                new SplitCondition(7, 3),
                                new SplitCondition(6, "UQ", true)
                            });

            // A sysidxstats update with {11} against a sysidxstats delete, right side main.
            AddIncident(new UpdateDmlOperationIncident(sysidxstats2005, new[] {11}),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(2, 2)
                            });

            // A sysrowsets delete with a sysidxstats delete; its conditions are those of the
            // second sysrowsets/sysidxstats insert rule.
            AddIncident(new DeleteDmlOperationIncident("[sys].[sysrowsets]"),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(3, 1),
                                new SplitCondition(4, 2)
                            });

            // A sysidxstats delete followed by a sysidxstats insert, with the insert main; a later
            // rule with the insert on the left and the delete on the right repeats these three
            // conditions.
            AddIncident(new DeleteDmlOperationIncident(sysidxstats2005),
                        new InsertDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(7, (byte) 0, true),
                                new SplitCondition(7, (byte) 1, false)
                            });

            // A sysschobjs insert with a sysidxstats insert under "UQ"; the earlier
            // single-condition rule for this same pair is tried before it.
            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new InsertDmlOperationIncident(sysidxstats2005),
                        true,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "UQ", true)
                            });

            AddIncident(new InsertDmlOperationIncident(sysschobjs2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Both sides are updates on the same table, each with its own ChangedStatusChecker, so
            // one incident pair covers updates to the same table on both sides.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ChangedStatusChecker()),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ChangedStatusChecker()),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "TR", true)
                            });

            // Same checker-based update pair with "TA"; the next two rules pair "TR" and "TA" with
            // a different first condition.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ChangedStatusChecker()),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ChangedStatusChecker()),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "TA", true)
                            });

            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ChangedStatusChecker()),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ChangedStatusChecker()),
                        true,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "TR", true)
                            });

            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ChangedStatusChecker()),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ChangedStatusChecker()),
                        true,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "TA", true)
                            });

            // A sysschobjs update with {11} against a sysschobjs update with {2}, right side main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {2}),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // First of two rules for a sysschobjs update with {11} followed by a sysschobjs
            // delete; they differ only in the values of their single condition.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Alternative to the rule above; the delete is main either way.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 7)
                            });

            // Delete pair of sysobjvalues and sysschobjs; this rule and the next differ only in
            // the third condition's value, 0 here and 1 in the next.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 1, true),
                                new SplitCondition(3, 0, true)
                            });

            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 1, true),
                                new SplitCondition(3, 1, true)
                            });

            // A sysidxstats delete with a sysschobjs delete under "UQ"; the sysschobjs delete on
            // the right is main.
            AddIncident(new DeleteDmlOperationIncident(sysidxstats2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "UQ", false)
                            });

            // Delete then insert on sysobjvalues, with the insert main. Initialize2011 adds more
            // rules for this exact pair, and this one is tried before them.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 2),
                                new SplitCondition(3, 3)
                            });

            // A syscolpars delete with a sysobjvalues insert, the insert being main.
            AddIncident(new DeleteDmlOperationIncident(syscolpars2005),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 1, false)
                            });

            // A sysobjvalues insert on the left, a syscolpars insert on the right, left main.
            AddIncident(new InsertDmlOperationIncident(sysobjvalues2005),
                        new InsertDmlOperationIncident(syscolpars2005),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 1, true)
                            });

            // A sysschobjs update with {11} and a sysobjvalues insert, whose second condition is
            // built with 0; the right-hand insert is main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(3, 0, false)
                            });

            // Four ObjectChangedStatusChecker rules follow one pattern: two forms of the first
            // conditions, each with "C " and with "F ", and all report the right-hand update as
            // main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ObjectChangedStatusChecker()),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(7, 7),
                                new SplitCondition(6, "C ", false)
                            });

            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ObjectChangedStatusChecker()),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(7, 7),
                                new SplitCondition(6, "F ", false)
                            });

            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ObjectChangedStatusChecker()),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "C ", false)
                            });

            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}, new ObjectChangedStatusChecker()),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "F ", false)
                            });

            // A sysidxstats delete with a sysiscols delete, left main; the rule with these sides
            // swapped comes later and also makes the sysidxstats delete main.
            AddIncident(new DeleteDmlOperationIncident(sysidxstats2005),
                        new DeleteDmlOperationIncident("[sys].[sysiscols]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1), 
                                new SplitCondition(2, 2)
                            });

            // sysidxstats and sysobjvalues deletes with byte 60, the sysidxstats delete being
            // main.
            AddIncident(new DeleteDmlOperationIncident(sysidxstats2005),
                        new DeleteDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 60, false)
                            });

            // SplitExclusiveCondition sits in the same condition list as SplitCondition. Each one
            // is checked through IsTrue for every pair of rows.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitExclusiveCondition(6, "IT", true)
                            });

            // A sysidxstats delete on the left and a sysschobjs update on the right, left main;
            // the other rules for these two take the opposite order.
            AddIncident(new DeleteDmlOperationIncident(sysidxstats2005),
                        new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Same single condition as the first sysrowsets/sysidxstats insert rule, applied to
            // deletes; it follows the two-condition delete rule for this pair.
            AddIncident(new DeleteDmlOperationIncident("[sys].[sysrowsets]"),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 11)
                            });

            // Insert on the left, delete on the right, and the delete is main.
            AddIncident(new InsertDmlOperationIncident(sysidxstats2005),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(7, (byte) 0, true),
                                new SplitCondition(7, (byte) 1, false)
                            });

            // A syscolpars insert with a sysidxstats update on {10}, left main.
            AddIncident(new InsertDmlOperationIncident(syscolpars2005),
                        new UpdateDmlOperationIncident(sysidxstats2005, new[] {10}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // A sysrowsets update with {6} against a syscolpars delete, right main.
            AddIncident(new UpdateDmlOperationIncident("[sys].[sysrowsets]", new[] {6}),
                        new DeleteDmlOperationIncident(syscolpars2005),
                        false,
                        new[]
                            {
                                new SplitCondition(3, 1)
                            });

            // sysobjvalues insert and delete under three conditions; the next rule uses the same
            // three for two sysobjvalues inserts.
            AddIncident(new InsertDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 2),
                                new SplitCondition(1, (byte) 1, true),
                                new SplitCondition(1, (byte) 70, false)
                            });

            // Two sysobjvalues inserts, both sides built the same way, left main.
            AddIncident(new InsertDmlOperationIncident(sysobjvalues2005),
                        new InsertDmlOperationIncident(sysobjvalues2005),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 2),
                                new SplitCondition(1, (byte) 1, true),
                                new SplitCondition(1, (byte) 70, false)
                            });

            const string sysscalartypes2005 = "[sys].[sysscalartypes]";

            // A sysscalartypes update with {11} against a sysscalartypes delete, with the delete
            // main.
            AddIncident(new UpdateDmlOperationIncident(sysscalartypes2005, new[] {11}),
                        new DeleteDmlOperationIncident(sysscalartypes2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Here syssingleobjrefs is on the left and sysscalartypes on the right, with byte 38,
            // and the sysscalartypes delete is main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysscalartypes2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 38, true)
                            });

            // syssingleobjrefs and sysbinsubobjs deletes with the same three conditions as the
            // insert rule for these two tables.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident("[sys].[sysbinsubobjs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(4, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 11, false)
                            });

            // A sysobjvalues delete with a sysscalartypes delete, byte 36, right main.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(sysscalartypes2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 36, true)
                            });

            // Alternative to the byte-38 delete rule for syssingleobjrefs and sysscalartypes, with
            // 35.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysscalartypes2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 35, true)
                            });

            // syssingleobjrefs and sysclsobjs deletes, with the sysclsobjs delete on the right as
            // main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident("[sys].[sysclsobjs]"),
                        false,
                        new[]
                            {
                                new SplitCondition(1, (byte) 50, false),
                                new SplitCondition(1, 1),
                                new SplitCondition(2, 2)
                            });

            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // A sysschobjs update with {5} against a sysschobjs delete; the next rule uses {9}.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {5}),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {9}),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // A syscolpars delete with a sysschobjs delete under one condition, right main.
            AddIncident(new DeleteDmlOperationIncident(syscolpars2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // A sysidxstats delete with a sysschobjs delete under one condition; the "UQ" rule for
            // this same pair is tried first.
            AddIncident(new DeleteDmlOperationIncident(sysidxstats2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(3, 0, true),
                                new SplitCondition(1, (byte) 1, true)
                            });

            // Four conditions, two of them SplitExclusiveCondition objects that share arguments
            // apart from the third; all four must hold for every row pair before the delete is
            // reported as main.
            AddIncident(new UpdateDmlOperationIncident(sysidxstats2005, new[] {4}),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(2, 2),
                                new SplitExclusiveCondition(4, 32, true, true),
                                new SplitExclusiveCondition(4, 32, false, true)
                            });

            // Same incidents as the rule above apart from the array {4, 6}, with only the two
            // plain conditions.
            AddIncident(new UpdateDmlOperationIncident(sysidxstats2005, new[] {4, 6}),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(2, 2)
                            });

            // A sysobjvalues delete with a sysidxstats delete, byte 60, right main.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(3, 2),
                                new SplitCondition(1, (byte) 60, true)
                            });

            AddIncident(new DeleteDmlOperationIncident("[sys].[sysiscols]"),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(2, 2)
                            });

            // This update incident takes an extra false argument, unlike the similar ones
            // registered earlier. That makes it a separate incident variant.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {14}, false),
                        new DeleteDmlOperationIncident(syscolpars2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, 2),
                                new SplitCondition(2, (short) 0, true)
                            });

            // Unlike its neighbours, this update incident has no extra false argument; the group
            // pairs syscolpars updates on {14}, {16}, {15} and {13} with a syscolpars delete.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {16}),
                        new DeleteDmlOperationIncident(syscolpars2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, 2),
                                new SplitCondition(2, (short) 0, true)
                            });

            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {15}, false),
                        new DeleteDmlOperationIncident(syscolpars2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, 2),
                                new SplitCondition(2, (short) 0, true)
                            });

            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {13}, false),
                        new DeleteDmlOperationIncident(syscolpars2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, 2),
                                new SplitCondition(2, (short) 0, true)
                            });

            // A syscolpars update on {14} with the extra false argument, against a sysschobjs
            // delete, with four conditions including "D "; right main.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {14}, false),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(14, 1),
                                new SplitCondition(6, "D ", false),
                                new SplitCondition(1, 7),
                                new SplitCondition(2, (short) 0, true)
                            });

            // Same form with {15} and "C ", the first condition built with 15 instead of 14.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {15}, false),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(15, 1),
                                new SplitCondition(6, "C ", false),
                                new SplitCondition(1, 7),
                                new SplitCondition(2, (short) 0, true)
                            });

            // Array {13} on the left, with the same four conditions as the {15} rule above.
            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {13}, false),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(15, 1),
                                new SplitCondition(6, "C ", false),
                                new SplitCondition(1, 7),
                                new SplitCondition(2, (short) 0, true)
                            });

            // Two sysschobjs deletes under one condition, right main; more rules for this same
            // pair follow.
            AddIncident(new DeleteDmlOperationIncident(sysschobjs2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(7, 1)
                            });

            // A sysidxstats delete with a sysschobjs delete using the two "PK" conditions, right
            // main.
            AddIncident(new DeleteDmlOperationIncident(sysidxstats2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "PK", false)
                            });

            // A sysrowsets update on {6} against a sysidxstats delete, right main; the same update
            // incident was paired with a syscolpars delete earlier.
            AddIncident(new UpdateDmlOperationIncident("[sys].[sysrowsets]", new[] {6}),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(3, 1)
                            });

            AddIncident(new DeleteDmlOperationIncident(sysschobjs2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "F ", false)
                            });

            // A syssingleobjrefs delete with a sysschobjs delete under "F " and byte 27; the two
            // rules after the next use 28 and 29.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(6, "F ", false),
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 27, true)
                            });

            // Like the earlier sysschobjs update/syssingleobjrefs insert rule with the same two
            // conditions, but with a syssingleobjrefs delete on the right.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 4),
                                new SplitCondition(1, (byte) 27, false)
                            });

            // Byte 28 form of the syssingleobjrefs/sysschobjs delete rule built with "F ".
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(6, "F ", false),
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 28, true)
                            });

            // Byte 29 form of the same rule.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(6, "F ", false),
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 29, true)
                            });

            // A sysobjvalues delete with a sysschobjs delete, byte 70, right main.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 70, true)
                            });

            // Two sysschobjs deletes built with "C "; tried after the rules for this pair
            // registered above it.
            AddIncident(new DeleteDmlOperationIncident(sysschobjs2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(6, "C ", false),
                                new SplitCondition(1, 7)
                            });

            // A syscolpars delete with a sysschobjs delete under four conditions including "C ";
            // the next rule keeps all four with a syscolpars update on {15} on the left.
            AddIncident(new DeleteDmlOperationIncident(syscolpars2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(6, "C ", false),
                                new SplitCondition(2, (short) 0, true),
                                new SplitCondition(1, 7),
                                new SplitCondition(3, 9)
                            });

            AddIncident(new UpdateDmlOperationIncident(syscolpars2005, new[] {15}),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(6, "C ", false),
                                new SplitCondition(2, (short) 0, true),
                                new SplitCondition(1, 7),
                                new SplitCondition(3, 9)
                            });

            // A sysobjvalues delete with a syscolpars delete, four conditions, right main.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(syscolpars2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(3, 3),
                                new SplitCondition(2, (short) 0, false),
                                new SplitCondition(1, (byte) 2, true)
                            });

            // A sysrowsets delete with a sysidxstats update on {11} that takes the extra false
            // argument, right main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[sysrowsets]"),
                        new UpdateDmlOperationIncident(sysidxstats2005, new[] {11}, false),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 11)
                            });

            // A sysschobjs update on {11} with a syscolpars delete, right main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new DeleteDmlOperationIncident(syscolpars2005),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // sysprivs appears only in this rule; a delete from it joins a sysschobjs delete, with
            // the sysschobjs delete as main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[sysprivs]"),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 1, true)
                            });

            // A syssingleobjrefs delete with a sysidxstats delete, byte 40, right main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(4, 1),
                                new SplitCondition(5, 2),
                                new SplitCondition(1, (byte) 40, true)
                            });

            // A sysidxstats delete with a syssingleobjrefs delete, byte 100, left main.
            AddIncident(new DeleteDmlOperationIncident(sysidxstats2005),
                        new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 4),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 100, false)
                            });

            // isLeftMain true here, so the syssingleobjrefs delete on the left is main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(6, "IT", false),
                                new SplitCondition(1, (byte) 40, true)
                            });

            // Tried after the SplitExclusiveCondition rule for this same pair, which reports the
            // right side as main; when that earlier rule matches, this one is never reached.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "IT", true)
                            });

            // Third rule for this pair, with a different first condition and the right side main
            // again.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {11}),
                        new DeleteDmlOperationIncident(sysidxstats2005),
                        false,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "IT", true)
                            });

            // A syssingleobjrefs delete with a sysschobjs delete, byte 11, right main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 11, true)
                            });

            // A sysobjvalues delete with a sysschobjs delete, byte 11, next to the condition built
            // with 0.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(3, 0, true),
                                new SplitCondition(1, (byte) 11, true)
                            });

            // Byte 22 form of the syssingleobjrefs/sysschobjs delete rule.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 22, true)
                            });

            AddIncident(new DeleteDmlOperationIncident(sysschobjs2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "TF", false)
                            });

            AddIncident(new DeleteDmlOperationIncident(sysschobjs2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "FT", false)
                            });

            // A sysobjvalues delete with a sysschobjs delete under "P ", right main.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues2005),
                        new DeleteDmlOperationIncident(sysschobjs2005),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(6, "P ", false),
                                new SplitCondition(1, (byte) 1, true)
                            });

            // syssingleobjrefs and sysclsobjs deletes whose last two conditions share arguments
            // apart from the flag; it comes after the earlier rule for this pair.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident("[sys].[sysclsobjs]"),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 2),
                                new SplitCondition(1, (byte) 50, false),
                                new SplitCondition(1, (byte) 50, true)
                            });

            // A sysschobjs update on {2} with a sysidxstats update on {3}, under "PK"; the next
            // rule repeats it with "UQ".
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {2}),
                        new UpdateDmlOperationIncident(sysidxstats2005, new[] {3}),
                        true,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "PK", true)
                            });

            // Last 2005 rule; the later initializers append after every rule registered in this
            // method.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs2005, new[] {2}),
                        new UpdateDmlOperationIncident(sysidxstats2005, new[] {3}),
                        true,
                        new[]
                            {
                                new SplitCondition(7, 1),
                                new SplitCondition(6, "UQ", true)
                            });
        }

        /// <summary>
        /// Adds rules for versions 100 and 105 on top of the 2005 set.
        /// </summary>
        private void Initialize2008()
        {
            // Must run first so that all 2005 rules also apply here and keep their earlier
            // position in each bucket.
            Initialize2005();

            // A sysrowsets insert with a sysrowsets update on {6}, left main; no rule in the 2005
            // set covers this pair.
            AddIncident(new InsertDmlOperationIncident("[sys].[sysrowsets]"),
                        new UpdateDmlOperationIncident("[sys].[sysrowsets]", new[] {6}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // These strings equal the 2005 constants, so rules added here join the same buckets as
            // the matching 2005 rules.
            const string sysidxstats = "[sys].[sysidxstats]";

            // A sysidxstats insert with updates on {11} here and {9} next, alongside the 2005
            // rules for the arrays {4} and {4, 6}.
            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new UpdateDmlOperationIncident(sysidxstats, new[] {11}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(2, 2)
                            });

            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new UpdateDmlOperationIncident(sysidxstats, new[] {9}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(2, 2)
                            });

            const string sysschobjs = "[sys].[sysschobjs]";

            // Unlike the 2005 rules for these sysschobjs and syssingleobjrefs inserts, this one
            // makes the syssingleobjrefs insert main; it decides only when every earlier rule for
            // the pair has failed.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        false,
                        new[]
                            {
                                new SplitCondition(1, (byte) 36, false),
                                new SplitCondition(1, 4)
                            });

            const string sysscalartypes = "[sys].[sysscalartypes]";

            // A sysscalartypes insert with a syssingleobjrefs insert, tried after the 2005 rules
            // for this pair that use bytes 38 and 35.
            AddIncident(new InsertDmlOperationIncident(sysscalartypes),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, (byte) 36, false),
                                new SplitCondition(1, 2)
                            });

            const string sysobjvalues = "[sys].[sysobjvalues]";

            // First of four rules that differ only in the byte value, 66, 92, 93 and 94, added to
            // the 2005 byte-60 rule for the same pair.
            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new InsertDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 66, false)
                            });

            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new InsertDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 92, false)
                            });

            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new InsertDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 93, false)
                            });

            // Last of the four byte values for this pair.
            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new InsertDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 94, false)
                            });

            // A sysschobjs insert with a syssingleobjrefs insert under "U " and byte 40, right
            // main.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(6, "U ", true),
                                new SplitCondition(1, (byte) 40, false)
                            });

            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 4),
                                new SplitCondition(2, 5),
                                new SplitCondition(1, (byte) 40, false)
                            });

            // A sysschobjs insert with a sysiscols insert; its four-argument condition equals the
            // one in the later sysiscols/sysschobjs delete rule except that the third argument is
            // false here.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident("[sys].[sysiscols]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "FT", true),
                                new SplitCondition(4, 64, false, true)
                            });

            const string syscolpars2008 = "[sys].[syscolpars]";

            // A syscolpars insert with a syssingleobjrefs insert, byte 42; the last rule of this
            // method uses the same byte with deletes and the sides swapped.
            AddIncident(new InsertDmlOperationIncident(syscolpars2008),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 42, false)
                            });

            // A syscolpars insert with a sysrowsets update on {7, 16}; the next rule differs only
            // in the array {11, 12}.
            AddIncident(new InsertDmlOperationIncident(syscolpars2008),
                        new UpdateDmlOperationIncident("[sys].[sysrowsets]", new[] {7, 16}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 3),
                                new SplitCondition(2, (short) 0, true),
                                new SplitCondition(4, 0, false)
                            });

            AddIncident(new InsertDmlOperationIncident(syscolpars2008),
                        new UpdateDmlOperationIncident("[sys].[sysrowsets]", new[] {11, 12}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 3),
                                new SplitCondition(2, (short) 0, true),
                                new SplitCondition(4, 0, false)
                            });

            // A sysidxstats insert with a sysrowsets update on {6}; the cast passes the last
            // constant as a byte, not an int.
            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new UpdateDmlOperationIncident("[sys].[sysrowsets]", new[] {6}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 3),
                                new SplitCondition(2, 4),
                                new SplitCondition(7, (byte) 2, true)
                            });

            // Tried after the 2005 rule for a sysidxstats insert followed by a sysschobjs insert,
            // which also reports the right side as main.
            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new InsertDmlOperationIncident(sysschobjs),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 7),
                                new SplitCondition(6, "UQ", false)
                            });

            // A sysschobjs update on {11} followed by a sysschobjs update on {5} built without a
            // checker, under "U ".
            AddIncident(new UpdateDmlOperationIncident(sysschobjs, new[] {11}),
                        new UpdateDmlOperationIncident(sysschobjs, new[] {5}),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "U ", true)
                            });

            // Right-main sysschobjs/syssingleobjrefs insert rule under "IT" and byte 40.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(6, "IT", true),
                                new SplitCondition(1, (byte) 40, false)
                            });

            // A syssingleobjrefs insert with a sysobjvalues insert; two conditions use bytes 40
            // and 95 with different flags, and the sysobjvalues insert is main.
            AddIncident(new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new InsertDmlOperationIncident(sysobjvalues),
                        false,
                        new[]
                            {
                                new SplitCondition(4, 2),
                                new SplitCondition(1, (byte) 40, true),
                                new SplitCondition(1, (byte) 95, false)
                            });

            // A sysobjvalues insert with a sysschobjs update on {5}, right main.
            AddIncident(new InsertDmlOperationIncident(sysobjvalues),
                        new UpdateDmlOperationIncident(sysschobjs, new[] {5}),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 95, true)
                            });

            // Delete pair of syssingleobjrefs and sysobjvalues, again with bytes 40 and 95.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysobjvalues),
                        false,
                        new[]
                            {
                                new SplitCondition(4, 2),
                                new SplitCondition(1, (byte) 95, false),
                                new SplitCondition(1, (byte) 40, true)
                            });

            // The left update incident carries a ChangedStatusChecker, as in the 2005 pairs of two
            // checker-based updates; here it pairs with a sysobjvalues delete.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs, new[] {5}, new ChangedStatusChecker()),
                        new DeleteDmlOperationIncident(sysobjvalues),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 95, false)
                            });

            // A sysschobjs delete with a syssingleobjrefs delete; its conditions are those of the
            // right-main insert rule for these two tables above.
            AddIncident(new DeleteDmlOperationIncident(sysschobjs),
                        new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        false,
                        new[]
                            {
                                new SplitCondition(1, (byte) 36, false),
                                new SplitCondition(1, 4)
                            });

            // A syssingleobjrefs delete with a sysscalartypes delete, byte 36, tried after the
            // 2005 rules for this pair.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysscalartypes),
                        false,
                        new[]
                            {
                                new SplitCondition(1, (byte) 36, true),
                                new SplitCondition(2, 1)
                            });

            // Delete forms of the four insert rules above, with the same bytes and left main.
            AddIncident(new DeleteDmlOperationIncident(sysidxstats),
                        new DeleteDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 66, false)
                            });

            AddIncident(new DeleteDmlOperationIncident(sysidxstats),
                        new DeleteDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 92, false)
                            });

            AddIncident(new DeleteDmlOperationIncident(sysidxstats),
                        new DeleteDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 93, false)
                            });

            AddIncident(new DeleteDmlOperationIncident(sysidxstats),
                        new DeleteDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 94, false)
                            });

            // A syssingleobjrefs delete with a sysschobjs delete under "U " and byte 40, left
            // main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(6, "U ", false),
                                new SplitCondition(1, (byte) 40, true)
                            });

            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysidxstats),
                        false,
                        new[]
                            {
                                new SplitCondition(4, 1),
                                new SplitCondition(5, 2),
                                new SplitCondition(1, (byte) 40, true)
                            });

            AddIncident(new DeleteDmlOperationIncident("[sys].[sysiscols]"),
                        new DeleteDmlOperationIncident(sysschobjs),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "FT", false),
                                new SplitCondition(4, 64, true, true)
                            });

            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(syscolpars2008),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 42, true)
                            });
        }

        /// <summary>
        /// Adds rules for versions 110 through 150 on top of the 2008 set.
        /// </summary>
        private void Initialize2011()
        {
            // Pulls in both the 2008 and 2005 rule sets before adding the rules specific to this
            // version.
            Initialize2008();

            // The same table names as in the earlier initializers. Keep them identical or these
            // rules fall into separate buckets.
            const string sysschobjs = "[sys].[sysschobjs]";
            const string sysobjvalues = "[sys].[sysobjvalues]";
            const string sysidxstats = "[sys].[sysidxstats]";

            // Two conditions share the same arguments and differ only in the final flag, so both
            // must hold.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new UpdateDmlOperationIncident(sysschobjs, new[] {9}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "SO", true),
                                new SplitCondition(6, "SO", false)
                            });

            // Same as the rule above except for the array {9, 5}; both carry the two "SO"
            // conditions.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new UpdateDmlOperationIncident(sysschobjs, new[] {9, 5}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1),
                                new SplitCondition(6, "SO", true),
                                new SplitCondition(6, "SO", false)
                            });

            // A sysschobjs insert with a syssingleobjrefs insert under "SO" and byte 43.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(6, "SO", true),
                                new SplitCondition(1, (byte) 43, false)
                            });

            // A sysschobjs insert with a sysobjvalues insert under "SO" and byte 63.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(6, "SO", true),
                                new SplitCondition(1, (byte) 63, false)
                            });

            // A syssingleobjrefs delete with a sysobjvalues delete, using bytes 43 and 63 as in
            // the two insert rules above, right main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysobjvalues),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 2),
                                new SplitCondition(1, (byte) 43, true),
                                new SplitCondition(1, (byte) 63, false)
                            });

            // Delete then insert on sysobjvalues with byte 63 under both flags; tried after the
            // 2005 rule for this pair and before the byte-98 rule added below.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues),
                        new InsertDmlOperationIncident(sysobjvalues),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 2),
                                new SplitCondition(1, (byte) 63, true),
                                new SplitCondition(1, (byte) 63, false)
                            });

            // Two sysobjvalues inserts with byte 63 under both flags, left main, following the
            // 2005 rule for two sysobjvalues inserts.
            AddIncident(new InsertDmlOperationIncident(sysobjvalues),
                        new InsertDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 2),
                                new SplitCondition(1, (byte) 63, true),
                                new SplitCondition(1, (byte) 63, false)
                            });

            // This sysschobjs update incident is built without a column array, unlike the other
            // sysschobjs update incidents in this table.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident(sysobjvalues),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(6, "SO", true),
                                new SplitCondition(1, (byte) 63, false)
                            });

            // A sysobjvalues delete with a sysschobjs delete under "SO" and byte 63, right main.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues),
                        new DeleteDmlOperationIncident(sysschobjs),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(6, "SO", false),
                                new SplitCondition(1, (byte) 63, true)
                            });

            // A sysidxstats insert with a syssingleobjrefs insert, byte 7; the next rule is its
            // delete form.
            AddIncident(new InsertDmlOperationIncident(sysidxstats),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 7, false)
                            });

            AddIncident(new DeleteDmlOperationIncident(sysidxstats),
                        new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(2, 3),
                                new SplitCondition(1, (byte) 7, false)
                            });

            // Byte 8 pair: an insert rule here and a delete rule next with the sides swapped, the
            // sysschobjs operation being main in both.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 8, false)
                            });

            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 8, true)
                            });

            // Same arrangement for byte 93.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 93, false)
                            });

            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 93, true)
                            });

            // isLeftMain true, so the syssingleobjrefs delete on the left is main.
            AddIncident(new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        new DeleteDmlOperationIncident(sysschobjs),
                        true,
                        new[]
                            {
                                new SplitCondition(1, (byte) 36, true),
                                new SplitCondition(4, 1)
                            });

            // A sysobjvalues delete with a syssingleobjrefs delete, bytes 95 and 40, left main.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues),
                        new DeleteDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 4),
                                new SplitCondition(1, (byte) 95, true),
                                new SplitCondition(1, (byte) 40, false)
                            });

            // A sysschobjs insert with a sysschobjs update on {12}, an array used only in this
            // rule.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new UpdateDmlOperationIncident(sysschobjs, new[] {12}),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 1)
                            });

            // Byte 42 rule for a sysschobjs insert and a syssingleobjrefs insert; the 2008 byte-42
            // rule has syscolpars on the left instead.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident("[sys].[syssingleobjrefs]"),
                        true,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 42, false)
                            });

            // A sysschobjs update on {11} with a sysobjvalues insert, byte 98, right main.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs, new[] {11}),
                        new InsertDmlOperationIncident(sysobjvalues),
                        false,
                        new[]
                            {
                                new SplitCondition(1, 2),
                                new SplitCondition(1, (byte) 98, false)
                            });

            // Delete then insert on sysobjvalues with byte 98 under both flags. Unlike the earlier
            // rules for this pair it makes the delete main, but only after those rules have
            // failed.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues),
                        new InsertDmlOperationIncident(sysobjvalues),
                        true,
                        new[]
                            {
                                new SplitCondition(2, 2),
                                new SplitCondition(1, (byte) 98, false),
                                new SplitCondition(1, (byte) 98, true)
                            });

            // A sysschobjs update on {5} with a sysobjvalues insert; the next rule keeps the same
            // three conditions with a sysschobjs insert on the left.
            AddIncident(new UpdateDmlOperationIncident(sysschobjs, new[] {5}),
                        new InsertDmlOperationIncident(sysobjvalues),
                        false,
                        new[]
                            {
                                new SplitCondition(7, 2),
                                new SplitCondition(12, 1, true),
                                new SplitCondition(1, (byte) 98, false)
                            });

            // Right-main rule appended behind all earlier sysschobjs/sysobjvalues insert rules,
            // which make the left side main; it decides only when all of them fail.
            AddIncident(new InsertDmlOperationIncident(sysschobjs),
                        new InsertDmlOperationIncident(sysobjvalues),
                        false,
                        new[]
                            {
                                new SplitCondition(7, 2),
                                new SplitCondition(12, 1, true),
                                new SplitCondition(1, (byte) 98, false)
                            });

            // Last rule of the table: a sysobjvalues delete with a sysschobjs delete, byte 98,
            // right main.
            AddIncident(new DeleteDmlOperationIncident(sysobjvalues),
                        new DeleteDmlOperationIncident(sysschobjs),
                        false,
                        new[]
                            {
                                new SplitCondition(2, 1),
                                new SplitCondition(1, (byte) 98, true)
                            });
        }
        #endregion
    }
}
