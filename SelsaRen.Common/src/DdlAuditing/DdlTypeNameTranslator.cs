/*
 * Translates between DDL operation type values and their display names using two dictionaries that
 * the static constructor fills together from the same list of pairs. GetOperationName looks a type
 * up in the forward map, and GetOperationType looks a name up in the reverse map. Neither lookup
 * throws when nothing matches: it logs an error and falls back, to "N/A" for a type and to
 * DdlOperationTypes.None for a name. Both maps are rebuilt from scratch whenever the forward map
 * is found null, so they always hold the same set of pairs.
 */
using System.Collections.Generic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.DdlAuditing
{
    /// <summary>
    /// Provides an implementation that translates the available DDL operation types into strings
    /// </summary>
    public static class DdlTypeNameTranslator
    {
        // string returned when operation type or name is not found
        private const string NA_STRING = "N/A";

        #region DDL operation type - name pairs constants

        /// <summary>
        /// These display names are the values stored in both maps. Each must stay distinct for the
        /// reverse map to give back one type per name. GetOperationType compares them with the
        /// dictionary's default, case-sensitive string comparer, so "alter function" does not
        /// resolve to AlterFunction.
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

        private const string CONST_ENABLE_DISABLE_TRIGGER_OP_STRING = "Enable/Disable Trigger";

        private const string CONST_GRANT_PERMISSIONS_OP_STRING = "Grant Permissions";

        private const string CONST_RENAME_OBJECT_OP_STRING = "Rename Object";
        private const string CONST_REVOKE_PERMISSIONS_OP_STRING = "Revoke Permissions";

        private const string CONST_CREATE_SEQUENCE_OP_STRING = "Create Sequence";
        private const string CONST_ALTER_SEQUENCE_OP_STRING = "Alter Sequence";
        private const string CONST_DROP_SEQUENCE_OP_STRING = "Drop Sequence";
        /// <summary>
        /// This name breaks the verb-plus-object pattern of the others, so the Rebuild type
        /// translates to and from exactly "Rebuild" and no other spelling.
        /// </summary>
        private const string CONST_REBUILD_INDEX_OP_STRING = "Rebuild";
        #endregion

        // dictionary that will map between DDL operation types and names
        private static Dictionary<DdlOperationTypes, string> s_typeToName;
        // dictionary that will map between DDL operation name and type
        private static Dictionary<string, DdlOperationTypes> s_nameToType;
        
        /// <summary>
        /// Initializes the static component of this class
        /// </summary>
        static DdlTypeNameTranslator()
        {
            // The static constructor runs before any static member is first used, so both maps are
            // filled before either lookup method runs.
            PopulateNamesTypesMaps();
        }

        /// <summary>
        /// Retrieve the description of the DDL operation given as a parameter
        /// </summary>
        /// <param name="type">DDL operation that will be described</param>
        /// <returns>string containing the DDL operation's description</returns>
        public static string GetOperationName (DdlOperationTypes type)
        {
            // If the forward map is null, both maps are rebuilt from the constant pairs, so the
            // lookup below never runs against a null map.
            if(s_typeToName == null)
            {
                PopulateNamesTypesMaps();
            }

            string opName = null;

            // On a miss, TryGetValue leaves opName null, which is why the miss branch must
            // substitute the placeholder.
            var found = s_typeToName.TryGetValue(type, out opName);
            if (!found)
            {
                // An unknown type is logged instead of thrown. For example, DdlOperationTypes.None
                // has no pair below, so it logs this error and returns "N/A".
                Logger.Error("Unknown DDL operation type: {0}", type);

                opName = NA_STRING;
            }

            // The result is never null: it is either the mapped name or "N/A".
            return opName;
        }

        /// <summary>
        /// Retrieve the DDL operation from the given name
        /// </summary>
        /// <param name="name">string containing the DDL operation name</param>
        /// <returns>DDL operation type</returns>
        public static DdlOperationTypes GetOperationType (string name)
        {
            // This guard checks the forward map, but rebuilding always refills both maps together,
            // so the reverse map used below is filled as well.
            if(s_typeToName == null)
            {
                PopulateNamesTypesMaps();
            }

            DdlOperationTypes type;
            // The match is exact and case-sensitive. Passing a null name makes
            // Dictionary.TryGetValue throw ArgumentNullException before the fallback can apply.
            var found = s_nameToType.TryGetValue(name, out type);
            if (!found)
            {
                Logger.Error("Unknown DDL operation name: {0}", name);

                // None is the fallback type. Worked round trip: GetOperationName(None) gives
                // "N/A", which is not a registered name, so GetOperationType("N/A") logs an error
                // and returns None again.
                type = DdlOperationTypes.None;
            }

            return type;
        }

        /// <summary>
        /// Adds a DDL operation type / name pair mapping to both dictionaries that allow us to change between
        /// operation and names
        /// </summary>
        /// <param name="type">constant indicating a DDL operation type</param>
        /// <param name="name"> string containing the DDL operation name</param>
        private static void AddTypeNamePairMapping(DdlOperationTypes type, string name)
        {
            // Assigning through the indexer means a repeated type or name overwrites the earlier
            // entry instead of throwing. With a repeated name, the reverse map would keep only the
            // type registered last.
            s_typeToName[type] = name;
            s_nameToType[name] = type;
        }

        /// <summary>
        /// Populates the maps with all known DDL operation type / name pairs
        /// </summary>
        private static void PopulateNamesTypesMaps()
        {
            // Fresh dictionaries replace any existing ones. They must be created before the pair
            // calls, because AddTypeNamePairMapping writes into both maps.
            s_typeToName = new Dictionary<DdlOperationTypes, string>();
            s_nameToType = new Dictionary<string, DdlOperationTypes>();

            // Every enum value registered here can be translated both ways; a value left out maps
            // to "N/A" by type and cannot be reached by name. Because all names are distinct, the
            // order of these calls does not change the result.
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
            AddTypeNamePairMapping(DdlOperationTypes.CreateSequence, CONST_CREATE_SEQUENCE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.AlterSequence, CONST_ALTER_SEQUENCE_OP_STRING);
            AddTypeNamePairMapping(DdlOperationTypes.DropSequence, CONST_DROP_SEQUENCE_OP_STRING);
            // Rebuild is the type that AlterDdlLogOperation assigns to merged operations, so those
            // operations display as "Rebuild".
            AddTypeNamePairMapping(DdlOperationTypes.Rebuild, CONST_REBUILD_INDEX_OP_STRING);
        }
    }
}
