/*
 * Resolves numeric ids read from the log into model objects exposed by an IScripting instance:
 * top-level and system objects, data types, schemas, DDL triggers, and table sub-objects such as
 * defaults, checks, foreign keys, indexes, statistics and primary keys. Most sub-object lookups
 * first fetch the parent with GetTopObjectById. They then type-test it and read the member from
 * the matching collection. When the parent or the member is not of the expected kind, they return
 * null. Several methods also report through an out flag whether the match is a system object. The
 * index and permission lookups can rewrite the caller's DdlOperationTypes through a ref parameter.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    internal class ScripterHelper
    {
        /// <summary>
        /// The private constructor prevents instances; every member is static.
        /// </summary>
        private ScripterHelper()
        {
        }

        /// <summary>
        /// The system flag is false whenever no DDL trigger matches the id.
        /// </summary>
        internal static SqlObject GetDdlTrigger(int id, IScripting scripting, out bool isSystemObject)
        {
            SqlObject ddlTrigger = GetDdlTriggerById(id, scripting);
            isSystemObject = ddlTrigger != null && ddlTrigger.IsSystemObject;
            return ddlTrigger;
        }

        internal static SqlObject GetObjectName(int id, IScripting scripting, out bool isSystemObject)
        {
            SqlObject obj = scripting.GetTopObjectById(id);

            // The flag is assigned up front so it has a value on every return path.
            isSystemObject = false;

            if (obj != null)
            {
                // Objects found among top-level objects are never reported as system objects.
                return obj;
            }
            else
            {
                obj = scripting.GetSystemObjectById(id);

                if (obj != null)
                {
                    isSystemObject = true;
                }
            }

            return null;
        }

        /// <summary>
        /// Does a linear scan of the data types, and the first entry with a matching id wins. The
        /// flag comes from that entry and is false when nothing matches.
        /// </summary>
        internal static SqlObject GetTypeName(int id, IScripting scripting, out bool isSystemObject)
        {
            foreach (SqlObject tempDataType in scripting.DataTypes)
            {
                if (tempDataType.Id == id)
                {
                    isSystemObject = tempDataType.IsSystemObject;
                    return tempDataType;
                }
            }

            isSystemObject = false;
            return null;
        }

        /// <summary>
        /// Returns null when the id is not a table or the default entry is not a
        /// SqlDefaultConstraint.
        /// </summary>
        internal static SqlConstraint GetDefaultConstraintName(int tableId, int defaultId, IScripting scripting)
        {
            //Get table 
            SqlObject topObject = scripting.GetTopObjectById(tableId);

            if (topObject is SqlTable)
            {
                SqlTable table = topObject as SqlTable;

                SqlObject defaultObject = table.DefaultsById[defaultId];

                if (defaultObject is SqlDefaultConstraint)
                {
                    SqlDefaultConstraint constraint = defaultObject as SqlDefaultConstraint;

                    return constraint;
                }
            }

            return null;
        }

        /// <summary>
        /// Same pattern as the default lookup, but through the table's ChecksById collection and
        /// the SqlCheckConstraint type.
        /// </summary>
        internal static SqlConstraint GetCheckConstraintName(int tableId, int checkId, IScripting scripting)
        {
            //Get table 
            SqlObject topObject = scripting.GetTopObjectById(tableId);

            if (topObject is SqlTable)
            {
                SqlTable table = topObject as SqlTable;

                SqlObject checkObject = table.ChecksById[checkId];

                if (checkObject is SqlCheckConstraint)
                {
                    SqlCheckConstraint constraint = checkObject as SqlCheckConstraint;

                    return constraint;
                }
            }

            return null;
        }

        /// <summary>
        /// Same pattern through ForeignKeysById, accepting only a SqlForeignKey.
        /// </summary>
        internal static SqlConstraint GetForeignKeyName(int tableId, int fkId, IScripting scripting)
        {
            //Get table 
            SqlObject topObject = scripting.GetTopObjectById(tableId);

            if (topObject is SqlTable)
            {
                SqlTable table = topObject as SqlTable;

                SqlObject fkObject = table.ForeignKeysById[fkId];

                if (fkObject is SqlForeignKey)
                {
                    return fkObject as SqlForeignKey;
                }
            }

            return null;
        }

        internal static SqlConstraint GetIndexName(int tableId, int indexId, IScripting scripting)
        {
            // With None as the starting value, neither switch in the full overload changes
            // anything, so callers get only the member.
            DdlOperationTypes operationType = DdlOperationTypes.None;

            return GetIndexName(tableId, indexId, scripting, ref operationType);
        }

        /// <summary>
        /// Works for any top object implementing IIndexedObject, not only tables. It also keeps the
        /// caller's operation type in line with the member's real kind.
        /// </summary>
        internal static SqlConstraint GetIndexName(int tableId, int indexId, IScripting scripting, ref DdlOperationTypes operationType)
        {
            SqlObject topObject = scripting.GetTopObjectById(tableId);

            if (topObject is IIndexedObject)
            {
                IIndexedObject indObject = topObject as IIndexedObject;

                SqlIndexedConstraint indexMember = indObject.GetIndexedMemberById(indexId);

                if (indexMember != null)
                {
                    if (indexMember is SqlPrimaryKey)
                    {
                        // Example: a DropIndex whose id resolves to a primary key becomes
                        // DropPrimaryKey. Operation types other than the two create/drop pairs are
                        // left as they are.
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
                        // This is the reverse correction: a primary key operation on an ordinary
                        // index member turns into the plain index operation.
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
                    // The member is returned whether or not the operation type was rewritten.
                    return indexMember;
                }
            }

            return null;
        }

        /// <summary>
        /// Only tables and views carry statistics. Any other top object, or an id that matches no
        /// entry, gives null.
        /// </summary>
        internal static SqlConstraint GetStatisticName(int tableId, int statId, IScripting scripting)
        {
            SqlObject topObject = scripting.GetTopObjectById(tableId);
            
            SubObjectsCollection collection = null;
            
            if (topObject is SqlTable)
            {
                //Statistics
                SqlTable table = topObject as SqlTable;
                collection = table.Statistics;
            }

            if (topObject is SqlView)
            {
                //Statistics
                SqlView view = topObject as SqlView;
                collection = view.Statistics;
            }

            if (collection != null)
            {
                // Each collection entry is cast to SqlStatistics by the foreach, and the first one
                // whose id matches is returned.
                foreach (SqlStatistics stat in collection)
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
        /// Returns null when the id is not a table or the table has no primary key.
        /// </summary>
        internal static SqlConstraint GetPrimaryKeyName(int tableId, IScripting scripting)
        {
            SqlObject topObject = scripting.GetTopObjectById(tableId);

            if (topObject is SqlTable)
            {
                SqlTable table = topObject as SqlTable;
                if (table.PrimaryKey != null)
                {
                    return table.PrimaryKey;
                }
            }

            return null;
        }

        /// <summary>
        /// The class byte selects the lookup: 1 resolves a top-level or system object and 6
        /// resolves a data type. For the other listed values the operation type is reset to None
        /// and null is returned. Any unlisted value leaves the operation type unchanged and also
        /// returns null.
        /// </summary>
        internal static SqlObject GetModifiedObjectForPermission(int id, byte bClass, Scripting.Scripting scripting, ref DdlOperationTypes operationType, out bool isSystemObject)
        {
            SqlObject sqlObject = null;

            isSystemObject = false;

            switch (bClass)
            {
                case 1:
                    sqlObject = GetObjectName(id, scripting, out isSystemObject);
                    break;
                case 6:
                    sqlObject = GetTypeName(id, scripting, out isSystemObject);
                    break;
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

            return sqlObject;
        }

        /// <summary>
        /// Maps an object that has a definition body to its matching Alter operation. DML and DDL
        /// triggers both map to AlterTrigger. A null object or any other class gives None.
        /// </summary>
        internal static DdlOperationTypes GetOperationTypeForAlterBodyObject(SqlObject obj)
        {
            if(obj != null)
            {
                switch (obj.ObjectClass)
                {
                    case SqlObjClass.SQLFunction:
                        {
                            return DdlOperationTypes.AlterFunction;
                        }
                    case SqlObjClass.SQLView:
                        {
                            return DdlOperationTypes.AlterView;
                        }
                    case SqlObjClass.SQLProcedure:
                        {
                            return DdlOperationTypes.AlterProcedure;
                        }
                    case SqlObjClass.SQLDMLTrigger:
                    case SqlObjClass.SQLDDLTrigger:
                        {
                            return DdlOperationTypes.AlterTrigger;
                        }
                }
            }

            return DdlOperationTypes.None;
        }

        /// <summary>
        /// Same first-match scan as GetTypeName, without the system flag.
        /// </summary>
        internal static SqlObject GetSqlTypeById(int id, IScripting scripting)
        {
            foreach (SqlObject tempDataType in scripting.DataTypes)
            {
                if (tempDataType.Id == id)
                {
                    return tempDataType;
                }
            }
            
            return null;
        }

        internal static SqlObject GetTopObjectById(int id, IScripting scripting)
        {
            return scripting.GetTopObjectById(id);
        }

        internal static SqlObject GetDdlTriggerById(int id, IScripting scripting)
        {
            // The as cast turns a result that is not a SqlObject into null.
            return scripting.GetObject(SqlObjClass.SQLDDLTrigger, id) as SqlObject;
        }

        /// <summary>
        /// Does a linear scan of the schemas and returns the first one whose id matches, or null.
        /// </summary>
        internal static SqlObject GetSchemaById(int id, IScripting scripting)
        {
            foreach (SqlObject tempSchema in scripting.Schemas)
            {
                if (tempSchema.Id == id)
                {
                    return tempSchema;
                }
            }

            return null;
        }
    }
}
