using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing;

namespace SelsaRen.Log.Classes.Data
{
    /// <summary>
    /// Sorted collection of DDL objects
    /// </summary>
    public class DdlObjects : IList<DdlObject>
    {
        #region Fields

        /// <summary>
        /// List of all objects. Uses for indexed iteration.
        /// </summary>
        private List<DdlObject> m_objects;

        /// <summary>
        /// Sorted by Id objects
        /// </summary>
        private SortedDictionary<int, DdlObject> m_objectsId;

        /// <summary>
        /// Sorted by name objects. Uses for quick objects' keys search.
        /// </summary>
        private Dictionary<string, DdlObject> m_sortedObjects;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DdlObjects"/> class.
        /// </summary>
        public DdlObjects()
        {
            // All three containers hold the same objects, and every mutator must update them
            // together. m_objects gives insertion order for the indexer and enumeration,
            // m_sortedObjects finds an object by Key, and m_objectsId finds it by Id.
            m_objects = new List<DdlObject>();
            m_sortedObjects = new Dictionary<string, DdlObject>();
            m_objectsId = new SortedDictionary<int, DdlObject>();
        }

        #endregion Constructors

        #region ICollection<DdlObjects> Members

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </exception>
        public void Add(DdlObject item)
        {
            // An item whose Key is already present is silently ignored. Add never replaces an
            // existing object and never throws on duplicates.
            if (!m_sortedObjects.ContainsKey(item.Key))
            {
                m_objects.Add(item);
                m_sortedObjects[item.Key] = item;
                // This assigns through the indexer. An item whose Id is already held under a
                // different Key replaces that entry here, while both items stay in m_objects.
                m_objectsId[item.Id] = item;
            }
        }

        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </exception>
        public void Clear()
        {
            m_objects.Clear();
            m_sortedObjects.Clear();
            m_objectsId.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"/> contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        /// <returns>
        /// true if <paramref name="item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false.
        /// </returns>
        public bool Contains(DdlObject item)
        {
            // This is a linear scan using the list's equality comparison, not a key lookup. Use
            // ContainsKey to search by Key or by Id instead.
            return m_objects.Contains(item);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(DdlObject[] array, int arrayIndex)
        {
            // Because CopyTo throws, copying through ICollection<T> fails with
            // NotSupportedException, for example new List<DdlObject>(objects) or
            // Enumerable.ToList. Copy by enumerating instead.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </returns>
        public int Count
        {
            get { return m_objects.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only; otherwise, false.
        ///                 </returns>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        /// <returns>
        /// true if <paramref name="item"/> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </exception>
        public bool Remove(DdlObject item)
        {
            // The list removal decides the result. The Key and Id entries are dropped only when
            // the item was actually in the list.
            if (m_objects.Remove(item))
            {
                m_sortedObjects.Remove(item.Key);
                m_objectsId.Remove(item.Id);
                return true;
            }
            return false;
        }

        #endregion ICollection<DdlObjects> Members

        #region IEnumerable Members

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        #endregion IEnumerable Members

        #region IEnumerable<DdlObject> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        IEnumerator<DdlObject> IEnumerable<DdlObject>.GetEnumerator()
        {
            // Enumeration follows insertion order, not Id or name order.
            return m_objects.GetEnumerator();
        }

        #endregion IEnumerable<DdlObject> Members

        #region IList<DdlObject> Members

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
        /// <returns>
        /// The index of <paramref name="item"/> if found in the list; otherwise, -1.
        /// </returns>
        public int IndexOf(DdlObject item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// 	<paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
        /// </exception>
        public void Insert(int index, DdlObject item)
        {
            // Positional changes are not supported. Items enter only through Add or AddObject,
            // which keep the three containers in step.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <returns>
        /// The element at the specified index.
        /// </returns>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// 	<paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The property is set and the <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
        /// </exception>
        public DdlObject this[int index]
        {
            get { return m_objects[index]; }
            // Replacing by index is not supported, since it would also need the Key and Id entries
            // updated.
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Removes the <see cref="T:System.Collections.Generic.IList`1"/> item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// 	<paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
        /// </exception>
        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        #endregion IList<DdlObject> Members

        /// <summary>
        /// Adds the object.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="name">The object name.</param>
        /// <param name="schema">The schema name.</param>
        /// <returns>The object Id.</returns>
        public int AddObject(DdlOperationTypes type, string name, string schema)
        {
            // Returns the Id of the object matching type, name and schema. The object is created
            // and stored only when its key is absent, so repeated calls with the same arguments
            // return the same Id.
            OperationObjectTypeEnum objectType = GetObjectType(type);

            // Null and empty schema give the same key, so both find the same object. The
            // constructor below still receives schema unchanged.
            string key = DdlObject.CalculateKey(name, string.IsNullOrEmpty(schema) ? string.Empty : schema, objectType);

            DdlObject ddlObject;

            if (!m_sortedObjects.TryGetValue(key, out ddlObject))
            {
                ddlObject = new DdlObject(name, schema, objectType);
                // ForceAdd is enough here because TryGetValue has just shown the key is absent.
                ForceAdd(ddlObject);
            }
            return ddlObject.Id;
        }

        /// <summary>
        /// Looks up by Key as stored in m_sortedObjects. AddObject forms that key with
        /// DdlObject.CalculateKey.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return m_sortedObjects.ContainsKey(key);
        }

        /// <summary>
        /// Looks up by Id rather than by Key.
        /// </summary>
        public bool ContainsKey(int key)
        {
            return m_objectsId.ContainsKey(key);
        }

        /// <summary>
        /// Gets the ddl object.
        /// </summary>
        /// <param name="key">The key.</param>
        public DdlObject GetDdlObject(string key)
        {
            DdlObject ddl = null;

            // Returns null when the key is absent, because TryGetValue leaves ddl at its default.
            m_sortedObjects.TryGetValue(key, out ddl);

            return ddl;
        }

        /// <summary>
        /// Returns <see cref="OperationObjectTypeEnum" /> value by <see cref="DdlOperationTypes" />. 
        /// </summary>
        /// <param name="type">The type.</param>
        internal static OperationObjectTypeEnum GetObjectType(DdlOperationTypes type)
        {
            // Several change kinds share one object kind: StatisticsIndex counts as Index and
            // TableDisableTrigger as Trigger. Other and any kind not listed map to None. Keep this
            // switch and GetOperationTypes in step, since each inverts the other for the listed
            // kinds.
            switch (type)
            {
                case DdlOperationTypes.TableAdd:
                case DdlOperationTypes.TableAlter:
                case DdlOperationTypes.TableDrop:
                    return OperationObjectTypeEnum.Table;
                case DdlOperationTypes.ViewAdd:
                case DdlOperationTypes.ViewAlter:
                case DdlOperationTypes.ViewDrop:
                    return OperationObjectTypeEnum.View;
                case DdlOperationTypes.ProcedureAdd:
                case DdlOperationTypes.ProcedureAlter:
                case DdlOperationTypes.ProcedureDrop:
                    return OperationObjectTypeEnum.Procedure;
                case DdlOperationTypes.IndexAdd:
                case DdlOperationTypes.IndexDrop:
                case DdlOperationTypes.StatisticsIndex:
                    return OperationObjectTypeEnum.Index;
                case DdlOperationTypes.FunctionAdd:
                case DdlOperationTypes.FunctionAlter:
                case DdlOperationTypes.FunctionDrop:
                    return OperationObjectTypeEnum.Function;
                case DdlOperationTypes.TriggerAdd:
                case DdlOperationTypes.TriggerAlter:
                case DdlOperationTypes.TriggerDrop:
                case DdlOperationTypes.TableDisableTrigger:
                    return OperationObjectTypeEnum.Trigger;
                case DdlOperationTypes.RuleAdd:
                case DdlOperationTypes.RuleDrop:
                    return OperationObjectTypeEnum.Rule;
                case DdlOperationTypes.Other:
                    return OperationObjectTypeEnum.None;
                case DdlOperationTypes.PrimaryKeyAdd:
                case DdlOperationTypes.PrimaryKeyDrop:
                    return OperationObjectTypeEnum.PrimaryKey;
                case DdlOperationTypes.ForeignKeyAdd:
                case DdlOperationTypes.ForeignKeyDrop:
                    return OperationObjectTypeEnum.ForeignKey;
                case DdlOperationTypes.DefaultAdd:
                case DdlOperationTypes.DefaultDrop:
                    return OperationObjectTypeEnum.Default;
                case DdlOperationTypes.TableAddDefaultConstraint:
                case DdlOperationTypes.TableDropDefaultConstraint:
                    return OperationObjectTypeEnum.DefaultConstraint;
                case DdlOperationTypes.TableAddCheckConstraint:
                case DdlOperationTypes.TableDropCheckConstraint:
                    return OperationObjectTypeEnum.CheckConstraint;
                case DdlOperationTypes.TypeAdd:
                case DdlOperationTypes.TypeDrop:
                    return OperationObjectTypeEnum.Type;
                case DdlOperationTypes.StatisticsAdd:
                case DdlOperationTypes.StatisticsDrop:
                    return OperationObjectTypeEnum.Statistics;
                case DdlOperationTypes.PermissionsGrant:
                case DdlOperationTypes.PermissionsRevoke:
                    return OperationObjectTypeEnum.Permissions;
                case DdlOperationTypes.SchemaAdd:
                case DdlOperationTypes.SchemaDrop:
                    return OperationObjectTypeEnum.Schema;
                case DdlOperationTypes.SequenceAdd:
                case DdlOperationTypes.SequenceDrop:
                case DdlOperationTypes.SequenceAlter:
                    return OperationObjectTypeEnum.Sequence;
                default:
                    return OperationObjectTypeEnum.None;
            }
        }

        /// <summary>
        /// Gets the DDL types by operation type.
        /// </summary>
        /// <param name="objectType">The objectType.</param>
        internal static IEnumerable<DdlOperationTypes> GetOperationTypes(OperationObjectTypeEnum objectType)
        {
            // This is a lazy iterator, so the switch runs only when the result is enumerated.
            // Every object kind yields at least one change kind, and None or an unlisted kind
            // yields Other, so the result is never empty. For example, Table yields TableAdd,
            // TableAlter and TableDrop, and GetObjectType maps each of those back to Table.
            switch (objectType)
            {
                case OperationObjectTypeEnum.Table:
                    yield return DdlOperationTypes.TableAdd;
                    yield return DdlOperationTypes.TableAlter;
                    yield return DdlOperationTypes.TableDrop;

                    break;
                case OperationObjectTypeEnum.View:
                    yield return DdlOperationTypes.ViewAdd;
                    yield return DdlOperationTypes.ViewAlter;
                    yield return DdlOperationTypes.ViewDrop;
                    break;

                case OperationObjectTypeEnum.Procedure:
                    yield return DdlOperationTypes.ProcedureAdd;
                    yield return DdlOperationTypes.ProcedureAlter;
                    yield return DdlOperationTypes.ProcedureDrop;
                    break;

                case OperationObjectTypeEnum.Index:
                    yield return DdlOperationTypes.IndexAdd;
                    yield return DdlOperationTypes.IndexDrop;
                    yield return DdlOperationTypes.StatisticsIndex;
                    break;

                case OperationObjectTypeEnum.Function:
                    yield return DdlOperationTypes.FunctionAdd;
                    yield return DdlOperationTypes.FunctionAlter;
                    yield return DdlOperationTypes.FunctionDrop;
                    break;

                case OperationObjectTypeEnum.Trigger:
                    yield return DdlOperationTypes.TriggerAdd;
                    yield return DdlOperationTypes.TriggerAlter;
                    yield return DdlOperationTypes.TriggerDrop;
                    yield return DdlOperationTypes.TableDisableTrigger;
                    break;

                case OperationObjectTypeEnum.Rule:
                    yield return DdlOperationTypes.RuleAdd;
                    yield return DdlOperationTypes.RuleDrop;
                    break;

                case OperationObjectTypeEnum.None:
                    yield return DdlOperationTypes.Other;
                    break;

                case OperationObjectTypeEnum.PrimaryKey:
                    yield return DdlOperationTypes.PrimaryKeyAdd;
                    yield return DdlOperationTypes.PrimaryKeyDrop;
                    break;

                case OperationObjectTypeEnum.ForeignKey:
                    yield return DdlOperationTypes.ForeignKeyAdd;
                    yield return DdlOperationTypes.ForeignKeyDrop;
                    break;

                case OperationObjectTypeEnum.Default:
                    yield return DdlOperationTypes.DefaultAdd;
                    yield return DdlOperationTypes.DefaultDrop;
                    break;

                case OperationObjectTypeEnum.DefaultConstraint:
                    yield return DdlOperationTypes.TableAddDefaultConstraint;
                    yield return DdlOperationTypes.TableDropDefaultConstraint;
                    break;

                case OperationObjectTypeEnum.CheckConstraint:
                    yield return DdlOperationTypes.TableAddCheckConstraint;
                    yield return DdlOperationTypes.TableDropCheckConstraint;
                    break;

                case OperationObjectTypeEnum.Type:
                    yield return DdlOperationTypes.TypeAdd;
                    yield return DdlOperationTypes.TypeDrop;
                    break;

                case OperationObjectTypeEnum.Statistics:
                    yield return DdlOperationTypes.StatisticsAdd;
                    yield return DdlOperationTypes.StatisticsDrop;
                    break;

                case OperationObjectTypeEnum.Permissions:
                    yield return DdlOperationTypes.PermissionsGrant;
                    yield return DdlOperationTypes.PermissionsRevoke;
                    break;

                case OperationObjectTypeEnum.Schema:
                    yield return DdlOperationTypes.SchemaAdd;
                    yield return DdlOperationTypes.SchemaDrop;
                    break;

                case OperationObjectTypeEnum.Sequence:
                    yield return DdlOperationTypes.SequenceAdd;
                    yield return DdlOperationTypes.SequenceDrop;
                    yield return DdlOperationTypes.SequenceAlter;
                    break;

                default:
                    yield return DdlOperationTypes.Other;
                    break;
            }
        }

        /// <summary>
        /// Forces the add, when needed.
        /// </summary>
        /// <param name="item">The item.</param>
        private void ForceAdd(DdlObject item)
        {
            // There is no duplicate check here. The caller must know Key is absent, or m_objects
            // gains a second entry while the dictionaries keep only the last one.
            m_objects.Add(item);
            m_sortedObjects[item.Key] = item;
            m_objectsId[item.Id] = item;
        }
    }
}
