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
        // Operations the callers name that the log's catalog changes are not turned into.
        TruncateTable = 1L << 43,
        UpdateStatistics = 1L << 44,
        CreateSynonym = 1L << 45,
        DropSynonym = 1L << 46,
        CreateRole = 1L << 47,
        DropRole = 1L << 48,
        CreateUser = 1L << 49,
        DropUser = 1L << 50,
        CreateAssembly = 1L << 51,
        DropAssembly = 1L << 52,
        CreateCertificate = 1L << 53,
        DropCertificate = 1L << 54,
        DenyPermissions = 1L << 55,
        AlterCheckConstraint = 1L << 56,
        AlterDefaultConstraint = 1L << 57,
        Other = 1L << 58,
        // The names the callers use for the operations above (same values).
        CREATE_TABLE = CreateTable, TableAdd = CreateTable,
        DROP_TABLE = DropTable, TableDrop = DropTable,
        ALTER_TABLE = AlterTable, TableAlter = AlterTable,
        CREATE_VIEW = CreateView, ViewAdd = CreateView,
        DROP_VIEW = DropView, ViewDrop = DropView,
        ALTER_VIEW = AlterView, ViewAlter = AlterView,
        CREATE_PROCEDURE = CreateProcedure, ProcedureAdd = CreateProcedure,
        DROP_PROCEDURE = DropProcedure, ProcedureDrop = DropProcedure,
        ALTER_PROCEDURE = AlterProcedure, ProcedureAlter = AlterProcedure,
        CREATE_INDEX = CreateIndex, IndexAdd = CreateIndex,
        DROP_INDEX = DropIndex, IndexDrop = DropIndex,
        CREATE_FUNCTION = CreateFunction, FunctionAdd = CreateFunction,
        DROP_FUNCTION = DropFunction, FunctionDrop = DropFunction,
        ALTER_FUNCTION = AlterFunction, FunctionAlter = AlterFunction,
        CREATE_TRIGGER = CreateTrigger, TriggerAdd = CreateTrigger,
        DROP_TRIGGER = DropTrigger, TriggerDrop = DropTrigger,
        ALTER_TRIGGER = AlterTrigger, TriggerAlter = AlterTrigger,
        UpdateTrigger = EnableDisableTrigger, StartTrigger = EnableDisableTrigger,
        TableDisableTrigger = EnableDisableTrigger, RENAME_TRIGGER = EnableDisableTrigger,
        CREATE_RULE = CreateRule, RuleAdd = CreateRule,
        DROP_RULE = DropRule, RuleDrop = DropRule,
        Rename = RenameObject,
        CREATE_PRIMARY_KEY = CreatePrimaryKey, PrimaryKeyAdd = CreatePrimaryKey,
        DROP_PRIMARY_KEY = DropPrimaryKey, PrimaryKeyDrop = DropPrimaryKey,
        CREATE_FOREIGN_KEY = CreateForeignKey, ForeignKeyAdd = CreateForeignKey,
        DROP_FOREIGN_KEY = DropForeignKey, ForeignKeyDrop = DropForeignKey,
        CREATE_DEFAULT = CreateDefault, DefaultAdd = CreateDefault,
        DROP_DEFAULT = DropDefault, DefaultDrop = DropDefault,
        CREATE_DEFAULT_CONSTRAINT = CreateDefaultConstraint, TableAddDefaultConstraint = CreateDefaultConstraint,
        DROP_DEFAULT_CONSTRAINT = DropDefaultConstraint, TableDropDefaultConstraint = DropDefaultConstraint,
        CREATE_CHECK_CONSTRAINT = CreateCheckConstraint, TableAddCheckConstraint = CreateCheckConstraint,
        DROP_CHECK_CONSTRAINT = DropCheckConstraint, TableDropCheckConstraint = DropCheckConstraint,
        CREATE_TYPE = CreateType, TypeAdd = CreateType,
        DROP_TYPE = DropType, TypeDrop = DropType,
        CREATE_STATISTICS = CreateStatistics, StatisticsAdd = CreateStatistics,
        DROP_STATISTICS = DropStatistics, StatisticsDrop = DropStatistics,
        GRANT_STATEMENT = GrantPermissions, Grant = GrantPermissions, PermissionsGrant = GrantPermissions,
        REVOKE_STATEMENT = RevokePermissions, Revoke = RevokePermissions, PermissionsRevoke = RevokePermissions,
        DENY_STATEMENT = DenyPermissions,
        CREATE_SCHEMA = CreateSchema, SchemaAdd = CreateSchema,
        DROP_SCHEMA = DropSchema, SchemaDrop = DropSchema,
        CREATE_SEQUENCE = CreateSequence, SequenceAdd = CreateSequence,
        ALTER_SEQUENCE = AlterSequence, SequenceAlter = AlterSequence,
        DROP_SEQUENCE = DropSequence, SequenceDrop = DropSequence,
        AlterIndex = Rebuild, RENAME_INDEX = Rebuild, StatisticsIndex = Rebuild,
        /// <summary>
        /// Dll operation for all operation types
        /// </summary>
        AllOperation = ((long) CreateTable | DropTable | AlterTable | CreateView | DropView | AlterView |
            CreateProcedure | DropProcedure | AlterProcedure | CreateIndex | DropIndex | CreateFunction | DropFunction |
            AlterFunction | CreateTrigger | DropTrigger | AlterTrigger | EnableDisableTrigger | DropRule | CreateRule |
            RenameObject | CreatePrimaryKey | DropPrimaryKey | CreateForeignKey | DropForeignKey | CreateDefault |
            DropDefault | CreateDefaultConstraint | DropDefaultConstraint | CreateCheckConstraint | DropCheckConstraint |
            CreateType | DropType | CreateStatistics | DropStatistics | GrantPermissions | RevokePermissions | CreateSchema |
            DropSchema | CreateSequence | AlterSequence | DropSequence | Rebuild),
        All = AllOperation
    }
}
