/*
 * Static lookups that turn numeric ids from DDL log records into schema objects held by a
 * scripting engine: tables and their check, default, foreign key, index, primary key and
 * statistics members, DDL triggers, schemas, data types and top-level objects. Member lookups
 * first resolve the parent object by its id and then the member by its own id, returning null at
 * whichever step fails. Several lookups also report through an out parameter whether the match is
 * a system object. The index lookup can rewrite a ref operation type so that it matches the kind
 * of member actually found.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Schema;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    /// <summary>
    /// The only constructor is private and every member is static, so the class is used purely
    /// through its static methods.
    /// </summary>
    internal class ScripterHelper
    {
        private ScripterHelper()
        { }

        /// <summary>
        /// get check constraint name by scripting engine
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="checkId"></param>
        /// <param name="scripting"></param>
        /// <returns></returns>
        internal static SqlConstraint GetCheckConstraintName(int tableId, int checkId, IScripting scripting)
        {
            // The top object is cast with as, so an id that names something other than a table
            // yields null here and the method returns null without touching ChecksById.
            SqlTable table = scripting.GetTopObjectById(tableId) as SqlTable;

            if (table != null)
            {
                // The check is taken from the table's ChecksById by its own id; an entry of
                // another type casts to null and is handled like no match.
                SqlCheckConstraint check = table.ChecksById[checkId] as SqlCheckConstraint;

                if (check != null)
                {
                    return check;
                }
            }
            return null;
        }

        /// <summary>
        /// get ddl trigger by scripting engine
        /// </summary>
        /// <param name="id"></param>
        /// <param name="scripting"></param>
        /// <param name="isSystemObject"></param>
        /// <returns></returns>
        internal static SqlObject GetDdlTrigger(int id, IScripting scripting, out bool isSystemObject)
        {
            SqlObject trigger = GetDdlTriggerById(id, scripting);

            // The flag is false whenever no trigger is found, so callers may read it without first
            // testing the returned object.
            isSystemObject = (trigger != null && trigger.IsSystemObject);

            return trigger;
        }

        internal static SqlObject GetDdlTriggerById(int id, IScripting scripting)
        {
            // DDL triggers are fetched through GetObject with the DdlTrigger class, not through
            // GetTopObjectById like the table-based lookups.
            return scripting.GetObject(SqlObjClass.DdlTrigger, id) as SqlObject;
        }

        /// <summary>
        /// get default constraint name by scripting engine
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="defaultId"></param>
        /// <param name="scripting"></param>
        /// <returns></returns>
        internal static SqlConstraint GetDefaultConstraintName(int tableId, int defaultId, IScripting scripting)
        {
            SqlTable table = scripting.GetTopObjectById(tableId) as SqlTable;

            if (table != null)
            {
                // Same two-step pattern as the check lookup, using the table's DefaultsById
                // collection keyed by the default's id.
                var sqlDefaultConstraint = table.DefaultsById[defaultId] as SqlDefaultConstraint;

                if (sqlDefaultConstraint != null)
                {
                    return sqlDefaultConstraint;
                }
            }

            return null;
        }

        /// <summary>
        /// get foreign key name by scripting engine
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="fkId"></param>
        /// <param name="scripting"></param>
        /// <returns></returns>
        internal static SqlConstraint GetForeignKeyName(int tableId, int fkId, IScripting scripting)
        {
            SqlTable table = scripting.GetTopObjectById(tableId) as SqlTable;

            if (table != null)
            {
                // Foreign keys are taken from ForeignKeysById; a non-table top object or a
                // non-matching entry both end in null.
                var sqlForeignKey = table.ForeignKeysById[fkId] as SqlForeignKey;

                if (sqlForeignKey != null)
                {
                    return sqlForeignKey;
                }
            }

            return null;
        }

        /// <summary>
        /// get index name by scripting engine
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="indexId"></param>
        /// <param name="scripting"></param>
        /// <returns></returns>
        internal static SqlConstraint GetIndexName(int tableId, int indexId, IScripting scripting)
        {
            // None matches neither switch in the other overload, so the operation type is never
            // rewritten here and only the found member matters.
            var operationType = DdlOperationTypes.None;
            return GetIndexName(tableId, indexId, scripting, ref operationType);
        }

        /// <summary>
        /// get index name by scripting engine
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="indexId"></param>
        /// <param name="scripting"></param>
        /// <param name="operationType"></param>
        /// <returns></returns>
        internal static SqlConstraint GetIndexName(int tableId, int indexId, IScripting scripting, ref DdlOperationTypes operationType)
        {
            // Any top object implementing IIndexedObject is accepted, not only tables, so indexes
            // on other indexed objects resolve as well.
            IIndexedObject currentObject = scripting.GetTopObjectById(tableId) as IIndexedObject;
            if (currentObject != null)
            {
                SqlIndexedConstraint indexedConstraint = currentObject.GetIndexedMemberById(indexId);
                if (indexedConstraint != null)
                {
                    // The operation type is corrected to the member actually found: CreateIndex
                    // becomes CreatePrimaryKey and DropIndex becomes DropPrimaryKey for a primary
                    // key, while for any other member CreatePrimaryKey becomes CreateIndex and
                    // DropPrimaryKey becomes DropIndex. Other operation types pass through
                    // unchanged.
                    if (indexedConstraint is SqlPrimaryKey)
                    {
                        switch (operationType)
                        {
                            case DdlOperationTypes.CreateIndex:
                                operationType = DdlOperationTypes.CreatePrimaryKey;
                                break;
                            case DdlOperationTypes.DropIndex:
                                operationType = DdlOperationTypes.DropPrimaryKey;
                                break;
                        }
                    }
                    else
                    {
                        switch (operationType)
                        {
                            case DdlOperationTypes.CreatePrimaryKey:
                                operationType = DdlOperationTypes.CreateIndex;
                                break;
                            case DdlOperationTypes.DropPrimaryKey:
                                operationType = DdlOperationTypes.DropIndex;
                                break;
                        }
                    }

                    return indexedConstraint;
                }
            }

            // When no member is found, the ref operation type keeps whatever value the caller
            // passed in.
            return null;
        }

        /// <summary>
        /// get modified object for permission
        /// </summary>
        /// <param name="id"></param>
        /// <param name="bClass"></param>
        /// <param name="scripting"></param>
        /// <param name="operationType"></param>
        /// <param name="isSystemObject"></param>
        /// <returns></returns>
        internal static SqlObject GetModifiedObjectForPermission(int id, byte bClass, SelsaRen.Common.Scripting.Scripting scripting, ref DdlOperationTypes operationType, out bool isSystemObject)
        {
            SqlObject relatedTableObject = null;
            // Set up front so the out parameter has a value even for class values that perform no
            // lookup.
            isSystemObject = false;

            // Only class values 1 and 6 perform a lookup; every path through this switch apart
            // from those two returns null.
            switch (bClass)
            {
                case 1: // OBJECT
                    relatedTableObject = GetObjectName(id, scripting, out isSystemObject);
                    break;
                case 6: // TYPE                 
                    relatedTableObject = GetTypeName(id, scripting, out isSystemObject);
                    break;
                // For the listed class values the operation type is cleared to None; any class
                // value not listed at all leaves the operation type as passed in.
                case 0:
                case 3:
                case 4:
                case 5:
                case 10:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 23:
                case 24:
                case 25:
                case 26:
                    operationType = DdlOperationTypes.None;
                    break;
            }
            return relatedTableObject;
        }

        /// <summary>
        /// get object name by scripting engine
        /// </summary>
        /// <param name="id"></param>
        /// <param name="scripting"></param>
        /// <param name="isSystemObject"></param>
        /// <returns></returns>
        internal static SqlObject GetObjectName(int id, IScripting scripting, out bool isSystemObject)
        {
            // A user object is returned as soon as it is found; isSystemObject stays false on that
            // path.
            SqlObject obj = scripting.GetTopObjectById(id);
            isSystemObject = false;
            if (obj != null)
            {
                return obj;
            }
            else
            {
                // When no user object matches, the id is checked among system objects only to set
                // the flag, and null is still returned: an id known only as a system object gives
                // null with isSystemObject true.
                if (scripting.GetSystemObjectById(id) != null)
                {
                    isSystemObject = true;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps an object's class to its Alter operation; both DML and DDL triggers give
        /// AlterTrigger, and null or any other class gives None.
        /// </summary>
        internal static DdlOperationTypes GetOperationTypeForAlterBodyObject(SqlObject obj)
        {
            if (obj != null)
            {
                switch (obj.ObjectClass)
                {
                    case SqlObjClass.UserDefinedFunction:
                        return DdlOperationTypes.AlterFunction;
                    case SqlObjClass.View:
                        return DdlOperationTypes.AlterView;
                    case SqlObjClass.StoredProcedure:
                        return DdlOperationTypes.AlterProcedure;
                    case SqlObjClass.Trigger:
                    case SqlObjClass.DdlTrigger:
                        return DdlOperationTypes.AlterTrigger;
                }
            }
            return DdlOperationTypes.None;
        }

        /// <summary>
        /// get primary key name by scripting engine
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="scripting"></param>
        /// <returns></returns>
        internal static SqlConstraint GetPrimaryKeyName(int tableId, IScripting scripting)
        {
            SqlTable table = scripting.GetTopObjectById(tableId) as SqlTable;

            // Null is returned both when the id is not a table and when the table has no primary
            // key.
            if (table != null && table.PrimaryKey != null)
            {
                return table.PrimaryKey;
            }

            return null;
        }

        /// <summary>
        /// get schema name by scripting engine
        /// </summary>
        /// <param name="id"></param>
        /// <param name="scripting"></param>
        /// <returns></returns>
        internal static SqlObject GetSchemaById(int id, IScripting scripting)
        {
            // Linear scan of every schema; the first one with a matching Id wins.
            foreach (SqlObject schema in scripting.Schemas)
            {
                if (schema.Id == id)
                {
                    return schema;
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-match scan over DataTypes as GetTypeName, without reporting the system flag.
        /// </summary>
        internal static SqlObject GetSqlTypeById(int id, IScripting scripting)
        {
            foreach (SqlObject type in scripting.DataTypes)
            {
                if (type.Id == id)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>
        /// get statistic name by scripting engine
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="statId"></param>
        /// <param name="scripting"></param>
        /// <returns></returns>
        internal static SqlConstraint GetStatisticName(int tableId, int statId, IScripting scripting)
        {
            SqlObject parentObject = scripting.GetTopObjectById(tableId);
            SubObjectsCollection statistics = null;

            // Tables and views each expose their own Statistics; any other top object, or an
            // unknown id, leaves the collection null so the method returns null.
            if (parentObject is SqlTable)
            {
                statistics = (parentObject as SqlTable).Statistics;
            }

            if (parentObject is SqlView)
            {
                statistics = (parentObject as SqlView).Statistics;
            }

            if (statistics != null)
            {
                // The foreach casts every element to SqlStatistics and returns the first whose Id
                // equals statId.
                foreach (SqlStatistics stat in statistics)
                {
                    if (stat.Id == statId)
                    {
                        return stat;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// get top object by scripting engine
        /// </summary>
        /// <param name="id"></param>
        /// <param name="scripting"></param>
        /// <returns></returns>
        internal static SqlObject GetTopObjectById(int id, IScripting scripting)
        {
            // Thin wrapper kept beside the other lookups; it adds no checks of its own.
            return scripting.GetTopObjectById(id);
        }

        /// <summary>
        /// get type name by scripting engine
        /// </summary>
        /// <param name="id"></param>
        /// <param name="scripting"></param>
        /// <param name="isSystemObject"></param>
        /// <returns></returns>
        internal static SqlObject GetTypeName(int id, IScripting scripting, out bool isSystemObject)
        {
            foreach (SqlObject type in scripting.DataTypes)
            {
                if (type.Id == id)
                {
                    // The flag comes from the matched type itself, so a system data type is still
                    // returned, with isSystemObject true.
                    isSystemObject = type.IsSystemObject;
                    return type;
                }
            }
            // No matching type leaves the flag false along with a null result.
            isSystemObject = false;
            return null;
        }
    }
}
