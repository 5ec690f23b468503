/*
 * Holds the DDL objects found in a log in the order they were added, with two lookup indexes
 * beside the list: one by each object's string Key and one by its integer Id. Add and AddObject
 * both skip an object whose key is already stored. Remove and Clear update the list and both
 * indexes together, so all three stores hold the same objects. Two static switches convert
 * operation types to the kind of object they act on, and back again.
 */
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing;

namespace SelsaRen.Log.Gui.Classes.Data
{
    public class DdlObjects : IList<DdlObject>
    {
        #region Fields

        /// <summary>
        /// Insertion-ordered store behind Count, the indexer, Contains and enumeration.
        /// </summary>
        private List<DdlObject> m_objects;
        /// <summary>
        /// Objects by Id, kept in ascending Id order; within this class it is read only by
        /// ContainsKey(int).
        /// </summary>
        private SortedDictionary<int, DdlObject> m_objectsId;
        /// <summary>
        /// Objects by their Key string; Add checks it to reject duplicates, AddObject looks up keys
        /// built with DdlObject.CalculateKey, and GetDdlObject reads from it.
        /// </summary>
        private Dictionary<string, DdlObject> m_sortedObjects;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Starts empty; every add and remove path in this class touches all three stores so that
        /// they stay in step.
        /// </summary>
        public DdlObjects()
        {
            m_objects = new List<DdlObject>();
            m_sortedObjects = new Dictionary<string, DdlObject>();
            m_objectsId = new SortedDictionary<int, DdlObject>();
        } 

        #endregion Constructors

        #region Internal methods

        /// <summary>
        /// Collapses create, alter, drop and related operation types onto the kind of object they
        /// act on, e.g. DROP_VIEW gives View. Any operation type without a case falls to None, and
        /// no input ever yields Role.
        /// </summary>
        internal static OperationObjectTypeEnum GetObjectType(DdlOperationTypes type)
        {
            switch (type)
            {
                case DdlOperationTypes.TABLE:
                case DdlOperationTypes.ALTER_TABLE:
                case DdlOperationTypes.DROP_TABLE:
                    return OperationObjectTypeEnum.Table;
                case DdlOperationTypes.VIEW:
                case DdlOperationTypes.ALTER_VIEW:
                case DdlOperationTypes.DROP_VIEW:
                    return OperationObjectTypeEnum.View;
                case DdlOperationTypes.PROCEDURE:
                case DdlOperationTypes.ALTER_PROCEDURE:
                case DdlOperationTypes.DROP_PROCEDURE:
                    return OperationObjectTypeEnum.Procedure;
                case DdlOperationTypes.INDEX:
                case DdlOperationTypes.ALTER_INDEX:
                    // Only INDEX and ALTER_INDEX map to Index, and GetOperationTypes(Index) yields
                    // the same two.
                    return OperationObjectTypeEnum.Index;
                case DdlOperationTypes.FUNCTION:
                case DdlOperationTypes.ALTER_FUNCTION:
                case DdlOperationTypes.DROP_FUNCTION:
                    return OperationObjectTypeEnum.Function;
                case DdlOperationTypes.TRIGGER:
                case DdlOperationTypes.ALTER_TRIGGER:
                case DdlOperationTypes.DROP_TRIGGER:
                // ENABLE_TRIGGER counts as a trigger operation, and GetOperationTypes(Trigger)
                // yields it as its fourth value.
                case DdlOperationTypes.ENABLE_TRIGGER:
                    return OperationObjectTypeEnum.Trigger;
                case DdlOperationTypes.RULE:
                case DdlOperationTypes.DROP_RULE:
                    return OperationObjectTypeEnum.Rule;
                case DdlOperationTypes.NONE:
                    return OperationObjectTypeEnum.None;
                case DdlOperationTypes.PRIMARY_KEY:
                case DdlOperationTypes.DROP_PRIMARY_KEY:
                    return OperationObjectTypeEnum.PrimaryKey;
                case DdlOperationTypes.FOREIGN_KEY:
                case DdlOperationTypes.DROP_FOREIGN_KEY:
                    return OperationObjectTypeEnum.ForeignKey;
                case DdlOperationTypes.DEFAULT:
                case DdlOperationTypes.DROP_DEFAULT:
                    return OperationObjectTypeEnum.Default;
                case DdlOperationTypes.DEFAULT_CONSTRAINT:
                case DdlOperationTypes.DROP_DEFAULT_CONSTRAINT:
                    return OperationObjectTypeEnum.DefaultConstraint;
                case DdlOperationTypes.CHECK_CONSTRAINT:
                case DdlOperationTypes.DROP_CHECK_CONSTRAINT:
                    return OperationObjectTypeEnum.CheckConstraint;
                case DdlOperationTypes.TYPE:
                case DdlOperationTypes.DROP_TYPE:
                    return OperationObjectTypeEnum.Type;
                case DdlOperationTypes.CREATE_STATISTICS:
                case DdlOperationTypes.DROP_STATISTICS:
                    return OperationObjectTypeEnum.Statistics;
                case DdlOperationTypes.GRANT_DATABASE:
                case DdlOperationTypes.REVOKE_DATABASE:
                    return OperationObjectTypeEnum.Permissions;
                case DdlOperationTypes.SCHEMA:
                case DdlOperationTypes.DROP_SCHEMA:
                    return OperationObjectTypeEnum.Schema;
                case DdlOperationTypes.SEQUENCE:
                case DdlOperationTypes.ALTER_SEQUENCE:
                case DdlOperationTypes.DROP_SEQUENCE:
                    return OperationObjectTypeEnum.Sequence;
                default:
                    return OperationObjectTypeEnum.None;
            }
        }

        /// <summary>
        /// Reverse of GetObjectType, written as an iterator, so the switch runs only when the
        /// result is enumerated; values come in create, alter, drop order. For every case but None,
        /// the set yielded is exactly what GetObjectType maps to that kind, so a new operation type
        /// has to be added to both switches. Example: Rule yields RULE then DROP_RULE, and both map
        /// back to Rule.
        /// </summary>
        internal static IEnumerable<DdlOperationTypes> GetOperationTypes(OperationObjectTypeEnum obj)
        {
            switch (obj)
            {
                case OperationObjectTypeEnum.Table:
                    yield return DdlOperationTypes.TABLE;
                    yield return DdlOperationTypes.ALTER_TABLE;
                    yield return DdlOperationTypes.DROP_TABLE;
                    break;
                case OperationObjectTypeEnum.View:
                    yield return DdlOperationTypes.VIEW;
                    yield return DdlOperationTypes.ALTER_VIEW;
                    yield return DdlOperationTypes.DROP_VIEW;
                    break;
                case OperationObjectTypeEnum.Procedure:
                    yield return DdlOperationTypes.PROCEDURE;
                    yield return DdlOperationTypes.ALTER_PROCEDURE;
                    yield return DdlOperationTypes.DROP_PROCEDURE;
                    break;
                case OperationObjectTypeEnum.Index:
                    yield return DdlOperationTypes.INDEX;
                    yield return DdlOperationTypes.ALTER_INDEX;
                    break;
                case OperationObjectTypeEnum.Function:
                    yield return DdlOperationTypes.FUNCTION;
                    yield return DdlOperationTypes.ALTER_FUNCTION;
                    yield return DdlOperationTypes.DROP_FUNCTION;
                    break;
                case OperationObjectTypeEnum.Trigger:
                    yield return DdlOperationTypes.TRIGGER;
                    yield return DdlOperationTypes.ALTER_TRIGGER;
                    yield return DdlOperationTypes.DROP_TRIGGER;
                    yield return DdlOperationTypes.ENABLE_TRIGGER;
                    break;
                case OperationObjectTypeEnum.Rule:
                    yield return DdlOperationTypes.RULE;
                    yield return DdlOperationTypes.DROP_RULE;
                    break;
                // None yields only NONE, although GetObjectType also sends every unlisted
                // operation type to None.
                case OperationObjectTypeEnum.None:
                    yield return DdlOperationTypes.NONE;
                    break;
                case OperationObjectTypeEnum.PrimaryKey:
                    yield return DdlOperationTypes.PRIMARY_KEY;
                    yield return DdlOperationTypes.DROP_PRIMARY_KEY;
                    break;
                case OperationObjectTypeEnum.ForeignKey:
                    yield return DdlOperationTypes.FOREIGN_KEY;
                    yield return DdlOperationTypes.DROP_FOREIGN_KEY;
                    break;
                case OperationObjectTypeEnum.Default:
                    yield return DdlOperationTypes.DEFAULT;
                    yield return DdlOperationTypes.DROP_DEFAULT;
                    break;
                case OperationObjectTypeEnum.DefaultConstraint:
                    yield return DdlOperationTypes.DEFAULT_CONSTRAINT;
                    yield return DdlOperationTypes.DROP_DEFAULT_CONSTRAINT;
                    break;
                case OperationObjectTypeEnum.CheckConstraint:
                    yield return DdlOperationTypes.CHECK_CONSTRAINT;
                    yield return DdlOperationTypes.DROP_CHECK_CONSTRAINT;
                    break;
                case OperationObjectTypeEnum.Type:
                    yield return DdlOperationTypes.TYPE;
                    yield return DdlOperationTypes.DROP_TYPE;
                    break;
                case OperationObjectTypeEnum.Statistics:
                    yield return DdlOperationTypes.CREATE_STATISTICS;
                    yield return DdlOperationTypes.DROP_STATISTICS;
                    break;
                case OperationObjectTypeEnum.Permissions:
                    yield return DdlOperationTypes.GRANT_DATABASE;
                    yield return DdlOperationTypes.REVOKE_DATABASE;
                    break;
                case OperationObjectTypeEnum.Schema:
                    yield return DdlOperationTypes.SCHEMA;
                    yield return DdlOperationTypes.DROP_SCHEMA;
                    break;
                case OperationObjectTypeEnum.Sequence:
                    yield return DdlOperationTypes.SEQUENCE;
                    yield return DdlOperationTypes.ALTER_SEQUENCE;
                    yield return DdlOperationTypes.DROP_SEQUENCE;
                    break;
                // Kinds without a case here, such as Role, yield just NONE.
                default:
                    yield return DdlOperationTypes.NONE;
                    break;
            }
        }

        #endregion Internal methods

        #region IList<DdlObject> members

        #region Properties

        public int Count
        {
            get { return m_objects.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Reads by position in insertion order. The setter throws NotSupportedException, so
        /// objects enter only through Add and AddObject, which also fill both indexes.
        /// </summary>
        public DdlObject this[int index]
        {
            get { return m_objects[index]; }
            set { throw new System.NotSupportedException(); }
        } 

        #endregion Properties

        #region Methods

        /// <summary>
        /// Adds only when no stored object has the same Key. A duplicate is ignored without error,
        /// and the first object under that key stays. The Id index is assigned rather than added
        /// to, so an object with a new key but an existing Id replaces the earlier entry in that
        /// index.
        /// </summary>
        public void Add(DdlObject item)
        {
            if (!m_sortedObjects.ContainsKey(item.Key))
            {
                m_objects.Add(item);
                m_sortedObjects[item.Key] = item;
                m_objectsId[item.Id] = item;
            }
        }

        /// <summary>
        /// Returns the Id of the object this operation targets, creating and storing one only when
        /// its key is new. Example: AddObject(ALTER_TABLE, "Orders", null) maps to Table and builds
        /// the key from "Orders", an empty schema and Table. A later AddObject(DROP_TABLE,
        /// "Orders", "") builds the same key, so it returns the same Id and adds nothing.
        /// </summary>
        public int AddObject(DdlOperationTypes type, string name, string schema)
        {
            DdlObject obj;
            OperationObjectTypeEnum typeEnum = GetObjectType(type);
            // Null and empty schemas both become string.Empty for the key, so they count as one
            // schema; the object itself is built with the schema as passed.
            string key = DdlObject.CalculateKey(name, (string.IsNullOrEmpty(schema) ? string.Empty : schema), typeEnum);

            if(!m_sortedObjects.TryGetValue(key, out obj))
            {
                obj = new DdlObject(name, schema, typeEnum);
                // The key was just found absent, so ForceAdd skips the duplicate check that Add
                // would repeat.
                ForceAdd(obj);
            }

            return obj.Id;
        }

        /// <summary>
        /// Empties all three stores together, so none keeps objects the others lack.
        /// </summary>
        public void Clear()
        {
            m_objects.Clear();
            m_sortedObjects.Clear();
            m_objectsId.Clear();
        }

        /// <summary>
        /// Linear search of the list using DdlObject's equality, not the key index.
        /// </summary>
        public bool Contains(DdlObject item)
        {
            return m_objects.Contains(item);
        }

        /// <summary>
        /// Same key test that Add uses to reject duplicates.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return m_sortedObjects.ContainsKey(key);
        }

        /// <summary>
        /// Looks the Id up in the sorted Id index.
        /// </summary>
        public bool ContainsKey(int key)
        {
            return m_objectsId.ContainsKey(key);
        }

        public void CopyTo(DdlObject[] array, int arrayIndex)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Enumerates in insertion order, straight from the list.
        /// </summary>
        IEnumerator<DdlObject> IEnumerable<DdlObject>.GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        /// <summary>
        /// Returns null when the key is absent instead of throwing.
        /// </summary>
        public DdlObject GetDdlObject(string key)
        {
            DdlObject obj = null;
            m_sortedObjects.TryGetValue(key, out obj);
            return obj;
        }

        public int IndexOf(DdlObject item)
        {
            throw new System.NotSupportedException();
        } 

        public void Insert(int index, DdlObject item)
        {
            throw new System.NotSupportedException();
        } 

        /// <summary>
        /// Removes from the list by equality, then drops the index entries under the passed item's
        /// Key and Id. If the item is not in the list, neither index is touched and false is
        /// returned.
        /// </summary>
        public bool Remove(DdlObject item)
        {
            if(m_objects.Remove(item))
            {
                m_sortedObjects.Remove(item.Key);
                m_objectsId.Remove(item.Id);
                return true;
            }

            return false;
        }

        public void RemoveAt(int index)
        {
            throw new System.NotSupportedException();
        } 

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        #endregion Methods 

        #endregion IList<DdlObject> members

        #region Private methods

        /// <summary>
        /// Adds to all three stores without checking the key. Callers must first make sure the key
        /// is absent, as AddObject does, or the list would gain a second object under one key.
        /// </summary>
        private void ForceAdd(DdlObject item)
        {
            m_objects.Add(item);
            m_sortedObjects[item.Key] = item;
            m_objectsId[item.Id] = item;
        }

        #endregion Private methods
    }
}
