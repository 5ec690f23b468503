using System;

namespace SelsaRen.Common.DdlAuditing
{
    /// <summary>
    /// Each operation is a separate bit, so several operations can be combined in one value and
    /// tested with a bitwise AND. The backing type is long because the values go past bit 31; from
    /// CreateType on, each shift uses 1L, since shifting an int 1 by 31 or more would overflow or
    /// wrap around instead of giving the intended bit. For example, 1L &lt;&lt; 35 is 34359738368,
    /// while an int shift by 35 is the same as shifting by 3 and gives 8. AllOperation is the OR of
    /// every bit from 0 to 42, so any new member has to be added to that expression as well, or the
    /// combined value will not include it. The long cast on the first operand makes the whole OR
    /// expression evaluate as long. None is zero, so checking a flag against None with HasFlag is
    /// always true and says nothing; compare a value against None with equality instead.
    /// </summary>
    [Flags]
    public enum DdlOperationTypes : long
    {
        None = 0,
        /// <summary>
        /// Dll operation for creating a table
        /// </summary>
        CreateTable = 1 << 0,
        /// <summary>
        /// Dll operation for dropping a table
        /// </summary>
        DropTable = 1 << 1,
        /// <summary>
        /// Dll operation for altering a table
        /// </summary>
        AlterTable = 1 << 2,
        /// <summary>
        /// Dll operation for creating a view
        /// </summary>
        CreateView = 1 << 3,
        /// <summary>
        /// Dll operation for dropping a view
        /// </summary>
        DropView = 1 << 4,
        /// <summary>
        /// Dll operation for altering a view
        /// </summary>
        AlterView = 1 << 5,
        /// <summary>
        /// Dll operation for creating stored procedure
        /// </summary>
        CreateProcedure = 1 << 6,
        /// <summary>
        /// Dll operation for dropping the stored procedure
        /// </summary>
        DropProcedure = 1 << 7,
        /// <summary>
        /// Dll operation for altering the stored procedure
        /// </summary>
        AlterProcedure = 1 << 8,
        /// <summary>
        /// Dll operation for creating an index
        /// </summary>
        CreateIndex = 1 << 9,
        /// <summary>
        /// Dll operation for dropping an index
        /// </summary>
        DropIndex = 1 << 10,
        /// <summary>
        /// Dll operation for creating a function
        /// </summary>
        CreateFunction = 1 << 11,
        /// <summary>
        /// Dll operation for dropping a function
        /// </summary>
        DropFunction = 1 << 12,
        /// <summary>
        /// Dll operation for altering a function
        /// </summary>
        AlterFunction = 1 << 13,
        /// <summary>
        /// Dll operation for creating a trigger
        /// </summary>
        CreateTrigger = 1 << 14,
        /// <summary>
        /// Dll operation for dropping a trigger
        /// </summary>
        DropTrigger = 1 << 15,
        /// <summary>
        /// Dll operation for altering a trigger
        /// </summary>
        AlterTrigger = 1 << 16,
        /// <summary>
        /// Dll operation for enabling or disabling a trigger
        /// </summary>
        EnableDisableTrigger = 1 << 17,
        /// <summary>
        /// Dll operation for creating a rule
        /// </summary>
        CreateRule = 1 << 18,
        /// <summary>
        /// Dll operation for dropping a rule
        /// </summary>
        DropRule = 1 << 19,
        /// <summary>
        /// Dll operation for renaming any database object
        /// </summary>
        RenameObject = 1 << 20,
        /// <summary>
        /// Dll operation for creating a primary key
        /// </summary>
        CreatePrimaryKey = 1 << 21,
        /// <summary>
        /// Dll operation for dropping a primary key
        /// </summary>
        DropPrimaryKey = 1 << 22,
        /// <summary>
        /// Dll operation for creating a foreign key
        /// </summary>
        CreateForeignKey = 1 << 23,
        /// <summary>
        /// Dll operation for dropping a foreign key
        /// </summary>
        DropForeignKey = 1 << 24,
        /// <summary>
        /// Dll operation for creating a default row identifier
        /// </summary>
        CreateDefault = 1 << 25,
        /// <summary>
        /// Dll operation for dropping a default row identifier
        /// </summary>
        DropDefault = 1 << 26,
        /// <summary>
        /// Dll operation for creating a default constraint
        /// </summary>
        CreateDefaultConstraint = 1 << 27,
        /// <summary>
        /// Dll operation for dropping a default constraint
        /// </summary>
        DropDefaultConstraint = 1 << 28,
        /// <summary>
        /// Dll operation for creating a check constraint
        /// </summary>
        CreateCheckConstraint = 1 << 29,
        /// <summary>
        /// Dll operation for dropping a check constraint
        /// </summary>
        DropCheckConstraint = 1 << 30,
        /// <summary>
        /// Dll operation for creating a type
        /// </summary>
        CreateType = 1L << 31,
        /// <summary>
        /// Dll operation for dropping a type
        /// </summary>
        DropType = 1L << 32,
        /// <summary>
        /// Dll operation for creating a statistic
        /// </summary>
        CreateStatistics = 1L << 33,
        /// <summary>
        /// Dll operation for dropping a statistic
        /// </summary>
        DropStatistics = 1L << 34,
        /// <summary>
        /// Dll operation for granting permissions
        /// </summary>
        GrantPermissions = 1L << 35,
        /// <summary>
        /// Dll operation for revoking permissions
        /// </summary>
        RevokePermissions = 1L << 36,
        /// <summary>
        /// Dll operation for creating a schema
        /// </summary>
        CreateSchema = 1L << 37,
        /// <summary>
        /// Dll operation for dropping a schema
        /// </summary>
        DropSchema = 1L << 38,
        /// <summary>
        /// Dll operation for creating a sequence
        /// </summary>
        CreateSequence = 1L << 39,
        /// <summary>
        /// Dll operation for modifying a sequence
        /// </summary>
        AlterSequence = 1L << 40,
        /// <summary>
        /// Dll operation for dropping a sequence
        /// </summary>
        DropSequence = 1L << 41,
        /// <summary>
        /// Dll operation for rebuild an object
        /// </summary>
        Rebuild = 1L << 42,
        /// <summary>
        /// Dll operation for all operation types
        /// </summary>
        AllOperation = ((long) CreateTable | DropTable | AlterTable | CreateView | DropView | AlterView |
            CreateProcedure | DropProcedure | AlterProcedure | CreateIndex | DropIndex | CreateFunction | DropFunction |
            AlterFunction | CreateTrigger | DropTrigger | AlterTrigger | EnableDisableTrigger | DropRule | CreateRule |
            RenameObject | CreatePrimaryKey | DropPrimaryKey | CreateForeignKey | DropForeignKey | CreateDefault |
            DropDefault | CreateDefaultConstraint | DropDefaultConstraint | CreateCheckConstraint | DropCheckConstraint |
            CreateType | DropType | CreateStatistics | DropStatistics | GrantPermissions | RevokePermissions | CreateSchema |
            DropSchema | CreateSequence | AlterSequence | DropSequence | Rebuild)
    }
}
