using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Schema;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>An object matched in both databases (or present in one only).</summary>
    public class CatalogObject
    {
        internal CatalogObject(SqlObject object1, SqlObject object2)
        {
            SqlObjectCore1 = object1;
            SqlObjectCore2 = object2;
        }

        public ISqlObject SqlObjectCore1 { get; }
        public ISqlObject SqlObjectCore2 { get; }
        public bool CheckedForComparison { get; set; }
        public bool CheckedForSynchronize { get; set; }

        /// <summary>Set by Compare: the two sides differ.</summary>
        public bool IsDifferent { get; internal set; }
    }

    /// <summary>The matched objects of one object class.</summary>
    public class MatchedObjectsCollection : List<CatalogObject>
    {
        /// <summary>Compare every object of the class, checked or not.</summary>
        public bool CompareAll { get; set; } = true;
    }

    /// <summary>
    /// The objects of both databases matched by class and id.
    /// </summary>
    public class Catalog
    {
        private readonly CoreProject m_project;

        internal Catalog(CoreProject project)
        {
            m_project = project;
        }

        public Dictionary<SqlObjClass, MatchedObjectsCollection> CollectionsByObjectClass { get; } =
            new Dictionary<SqlObjClass, MatchedObjectsCollection>();

        public IEnumerable<CatalogObject> Objects => CollectionsByObjectClass.Values.SelectMany(c => c);

        /// <summary>
        /// Matches the objects the two catalogs hold now, for the classes the options load.
        /// </summary>
        public void Reload()
        {
            CollectionsByObjectClass.Clear();
            var objects1 = Loaded(m_project.Database1.Catalog);
            var objects2 = Loaded(m_project.Database2.Catalog);
            foreach (var key in objects1.Keys.Union(objects2.Keys))
            {
                objects1.TryGetValue(key, out var object1);
                objects2.TryGetValue(key, out var object2);
                if (!CollectionsByObjectClass.TryGetValue(key.Key, out var collection))
                {
                    collection = new MatchedObjectsCollection();
                    CollectionsByObjectClass.Add(key.Key, collection);
                }
                collection.Add(new CatalogObject(object1, object2));
            }
        }

        /// <summary>
        /// Marks the checked objects (all of a class whose CompareAll is set) that differ.
        /// </summary>
        public void Compare()
        {
            foreach (var collection in CollectionsByObjectClass.Values)
            {
                foreach (var catalogObject in collection.Where(o => collection.CompareAll || o.CheckedForComparison))
                {
                    catalogObject.IsDifferent = SchemaSynchronizer.AreDifferent(
                        (SqlObject)catalogObject.SqlObjectCore1, (SqlObject)catalogObject.SqlObjectCore2);
                }
            }
        }

        /// <summary>
        /// Writes the script that turns the target database's objects checked for synchronization
        /// into the source's: B into A for FromDbAtoDbB, A into B for FromDbBtoDbA.
        /// </summary>
        public void Synchronize(out string script)
        {
            var text = new StringBuilder();
            bool aToB = m_project.ComparisonDirection == ComparisonDirection.SelsaRenSynchronizationFromDbAtoDbB;
            foreach (var catalogObject in Objects.Where(o => o.CheckedForSynchronize && o.IsDifferent))
            {
                var object1 = (SqlObject)catalogObject.SqlObjectCore1;
                var object2 = (SqlObject)catalogObject.SqlObjectCore2;
                text.Append(aToB
                    ? SchemaSynchronizer.Synchronize(object1, object2, m_project.Options)
                    : SchemaSynchronizer.Synchronize(object2, object1, m_project.Options));
            }
            script = text.ToString();
        }

        private Dictionary<KeyValuePair<SqlObjClass, int>, SqlObject> Loaded(Scripting catalog)
        {
            var objects = new Dictionary<KeyValuePair<SqlObjClass, int>, SqlObject>();
            if (catalog == null)
            {
                return objects;
            }
            foreach (var sqlObject in catalog.AllObjects)
            {
                if (!m_project.Options.Load.TryGetValue(sqlObject.ObjectClass, out var load) || load)
                {
                    objects[new KeyValuePair<SqlObjClass, int>(sqlObject.ObjectClass, sqlObject.Id)] = sqlObject;
                }
            }
            return objects;
        }
    }
}
