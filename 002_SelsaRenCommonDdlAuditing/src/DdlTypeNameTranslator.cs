/*
 * Translates between DdlOperationTypes values and fixed display strings such as "Alter Table", in
 * both directions. The static constructor fills two dictionaries in one pass, so each type and its
 * string map to each other in both maps. GetOperationName is what DdlLogOperation.Name returns,
 * and GetOperationType parses such a string back. A value that is not registered is logged as an
 * error and gives "N/A" or DdlOperationTypes.None instead of throwing.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.DdlAuditing
{
    /// <summary>
    /// Translator of DDL oparation name / type
    /// </summary>
    public static class DdlTypeNameTranslator
    {
        /// <summary>
        /// Returned for any type with no mapping. It is never added to s_nameToType, so
        /// GetOperationType("N/A") gives None and logs an error rather than round-tripping.
        /// </summary>
        private const string NA_STRING = "N/A";
        /// <summary>
        /// These strings are both the display text and the keys of s_nameToType, which uses the
        /// default ordinal comparer. Lookups are therefore exact and case-sensitive: "alter table"
        /// does not match "Alter Table". Renaming a string changes which names GetOperationType
        /// accepts.
        /// </summary>
        private const string CONST_ALTER_FUNCTION_OP_STRING = "Alter Function";
        private const string CONST_ALTER_PROCEDURE_OP_STRING = "Alter Procedure";
        private const string CONST_ALTER_TABLE_OP_STRING = "Alter Table";
        private const string CONST_ALTER_TRIGGER_OP_STRING = "Alter Trigger";
        private const string CONST_ALTER_VIEW_OP_STRING = "Alter View";
        private const string CONST_CREATE_FUNCTION_OP_STRING = "Create Function";
        private const string CONST_CREATE_PROCEDURE_OP_STRING = "Create Procedure";
        private const string CONST_CREATE_TABLE_OP_STRING = "Create Table";
        private const string CONST_CREATE_TRIGGER_OP_STRING = "Create Trigger";
        private const string CONST_CREATE_VIEW_OP_STRING = "Create View";
        private const string CONST_CREATE_CHECK_CONSTRAINT_OP_STRING = "Create Check Constraint";
        private const string CONST_CREATE_DEFAULT_OP_STRING = "Create Default";
        private const string CONST_CREATE_DEFAULT_CONSTRAINT_OP_STRING = "Create Default Constraint";
        private const string CONST_CREATE_FOREIGN_KEY_OP_STRING = "Create Foreign Key";
        private const string CONST_CREATE_INDEX_OP_STRING = "Create Index";
        private const string CONST_CREATE_PRIMARY_KEY_OP_STRING = "Create Primary Key";
        private const string CONST_CREATE_RULE_OP_STRING = "Create Rule";
        private const string CONST_CREATE_STATISTICS_OP_STRING = "Create Statistics";
        private const string CONST_CREATE_TYPE_OP_STRING = "Create Type";
        private const string CONST_CREATE_SCHEMA_OP_STRING = "Create Schema";
        private const string CONST_DROP_FUNCTION_OP_STRING = "Drop Function";
        private const string CONST_DROP_PROCEDURE_OP_STRING = "Drop Procedure";
        private const string CONST_DROP_TABLE_OP_STRING = "Drop Table";
        private const string CONST_DROP_TRIGGER_OP_STRING = "Drop Trigger";
        private const string CONST_DROP_VIEW_OP_STRING = "Drop View";
        private const string CONST_DROP_CHECK_CONSTRAINT_OP_STRING = "Drop Check Constraint";
        private const string CONST_DROP_DEFAULT_OP_STRING = "Drop Default";
        private const string CONST_DROP_DEFAULT_CONSTRAINT_OP_STRING = "Drop Default Constraint";
        private const string CONST_DROP_FOREIGN_KEY_OP_STRING = "Drop Foreign Key";
        private const string CONST_DROP_INDEX_OP_STRING = "Drop Index";
        private const string CONST_DROP_PRIMARY_KEY_OP_STRING = "Drop Primary Key";
        private const string CONST_DROP_RULE_OP_STRING = "Drop Rule";
        private const string CONST_DROP_STATISTICS_OP_STRING = "Drop Statistics";
        private const string CONST_DROP_TYPE_OP_STRING = "Drop Type";
        private const string CONST_DROP_SCHEMA_OP_STRING = "Drop Schema";
        /// <summary>
        /// One string covers both directions of the trigger toggle, because it maps to the single
        /// EnableDisableTrigger type.
        /// </summary>
        private const string CONST_ENABLE_DISABLE_TRIGGER_OP_STRING = "Enable/Disable Trigger";
        private const string CONST_GRANT_PERMISSIONS_OP_STRING = "Grant Permissions";
        private const string CONST_RENAME_OBJECT_OP_STRING = "Rename Object";
        private const string CONST_REVOKE_PERMISSIONS_OP_STRING = "Revoke Permissions";
        private const string CONST_CREATE_SEQUENCE_OP_STRING = "Create Sequence";
        private const string CONST_ALTER_SEQUENCE_OP_STRING = "Alter Sequence";
        private  const string CONST_DROP_SEQUENCE_OP_STRING = "Drop Sequence";

        /// <summary>
        /// Forward map, keyed by enum value; each registered type has exactly one name.
        /// </summary>
        private static Dictionary<DdlOperationTypes, string> s_typeToName;
        /// <summary>
        /// Reverse map. It stays the exact inverse of s_typeToName only while every registered
        /// string is distinct; if two types shared a string, the later registration would own that
        /// name here.
        /// </summary>
        private static Dictionary<string, DdlOperationTypes> s_nameToType;

        #region Constructor
        /// <summary>
        /// Initializes static instance
        /// </summary>
        static DdlTypeNameTranslator()
        {
            // The static constructor runs before the first member access, so both maps are built
            // before either getter reads them.
            PopulateNamesTypesMaps();
        }
        #endregion

        /// <summary>
        /// Get operation name by operation type
        /// </summary>
        /// <param name="type">Operation type</param>
        /// <returns>Name of operation</returns>
        public static string GetOperationName(DdlOperationTypes type)
        {
            // In normal flow the static constructor has already filled the map, so this rebuild
            // only runs if the field is null.
            if (s_typeToName == null)
                PopulateNamesTypesMaps();

            string name;
            // An enum value with no registration, such as DdlOperationTypes.None, misses here. It
            // falls through to the error log.
            if (s_typeToName.TryGetValue(type, out name))
                return name;

            //hope this never happens
            Logger.Error("Unknown DDL operation type: {0}", type);
            // Example: GetOperationName(DdlOperationTypes.None) logs "Unknown DDL operation type:
            // None" and returns "N/A".
            return NA_STRING;
        }

        /// <summary>
        /// Get operation type by operation name
        /// </summary>
        /// <param name="name">Operation name</param>
        /// <returns>Operation type</returns>
        public static DdlOperationTypes GetOperationType(string name)
        {
            // Both maps are assigned together in PopulateNamesTypesMaps. Checking s_typeToName is
            // therefore taken as a check on s_nameToType too.
            if (s_typeToName == null)
                PopulateNamesTypesMaps();

            DdlOperationTypes type;
            // A null name makes Dictionary.TryGetValue throw ArgumentNullException, so null never
            // reaches the logging fallback below.
            if (s_nameToType.TryGetValue(name, out type))
                return type;

            //hope this never happens
            Logger.Error("Unknown DDL operation name: {0}", name);
            // Example: "Drop table" (lowercase t) is not a key, so the result is None and an error
            // is logged.
            return DdlOperationTypes.None;
        }

        /// <summary>
        /// Adds pair type-name to mappings
        /// </summary>
        /// <param name="type">Mapping type</param>
        /// <param name="name">Mapping name</param>
        private static void AddTypeNamePairMapping(DdlOperationTypes type, string name)
        {
            // Indexer assignment overwrites an existing entry instead of throwing as Add would. A
            // repeated registration therefore replaces the earlier pair silently.
            s_typeToName[type] = name;
            // Written after the forward entry so that both maps hold the pair once this method
            // returns.
            s_nameToType[name] = type;
        }

        /// <summary>
        /// Initializes type-name and name-type mappings
        /// </summary>
        private static void PopulateNamesTypesMaps()
        {
            // Fresh dictionaries replace any previous ones, so calling this again rebuilds both
            // maps from scratch rather than adding duplicates.
            s_typeToName = new Dictionary<DdlOperationTypes, string>();
            s_nameToType = new Dictionary<string, DdlOperationTypes>();

            // Registration order does not affect lookups. A new DdlOperationTypes member needs its
            // own line here, otherwise its Name reads "N/A" and its string parses to None.
            AddTypeNamePairMapping(DdlOperationTypes.AlterFunction, CONST_ALTER_FUNCTION_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.AlterProcedure, CONST_ALTER_PROCEDURE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.AlterTable, CONST_ALTER_TABLE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.AlterTrigger, CONST_ALTER_TRIGGER_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.AlterView, CONST_ALTER_VIEW_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateCheckConstraint, CONST_CREATE_CHECK_CONSTRAINT_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateDefault, CONST_CREATE_DEFAULT_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateDefaultConstraint, CONST_CREATE_DEFAULT_CONSTRAINT_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateForeignKey, CONST_CREATE_FOREIGN_KEY_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateFunction, CONST_CREATE_FUNCTION_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateIndex, CONST_CREATE_INDEX_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreatePrimaryKey, CONST_CREATE_PRIMARY_KEY_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateProcedure, CONST_CREATE_PROCEDURE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateRule, CONST_CREATE_RULE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateStatistics, CONST_CREATE_STATISTICS_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateTable, CONST_CREATE_TABLE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateTrigger, CONST_CREATE_TRIGGER_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateType, CONST_CREATE_TYPE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateView, CONST_CREATE_VIEW_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropCheckConstraint, CONST_DROP_CHECK_CONSTRAINT_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropDefault, CONST_DROP_DEFAULT_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropDefaultConstraint, CONST_DROP_DEFAULT_CONSTRAINT_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropForeignKey, CONST_DROP_FOREIGN_KEY_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropFunction, CONST_DROP_FUNCTION_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropIndex, CONST_DROP_INDEX_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropPrimaryKey, CONST_DROP_PRIMARY_KEY_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropProcedure, CONST_DROP_PROCEDURE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropRule, CONST_DROP_RULE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropStatistics, CONST_DROP_STATISTICS_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropTable, CONST_DROP_TABLE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropTrigger, CONST_DROP_TRIGGER_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropType, CONST_DROP_TYPE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropView, CONST_DROP_VIEW_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.EnableDisableTrigger, CONST_ENABLE_DISABLE_TRIGGER_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.GrantPermissions, CONST_GRANT_PERMISSIONS_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.RenameObject, CONST_RENAME_OBJECT_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.RevokePermissions, CONST_REVOKE_PERMISSIONS_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.CreateSchema, CONST_CREATE_SCHEMA_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropSchema, CONST_DROP_SCHEMA_OP_STRING);
            // The sequence operations are registered like every other pair. Each needs its own
            // distinct string for the reverse lookup to work.
            AddTypeNamePairMapping(DdlOperationTypes.CreateSequence, CONST_CREATE_SEQUENCE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.AlterSequence, CONST_ALTER_SEQUENCE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropSequence, CONST_DROP_SEQUENCE_OP_STRING);
        }
    }
}
