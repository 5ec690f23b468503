using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SelsaRen.Common.DdlAuditing;

namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// Grid filter on the schema (DDL) operations to show, and the changed objects to leave out (by
    /// <see cref="DdlObject.Id"/>).
    ///</summary>
    public class SchemaOperationOptions : INotifyPropertyChanged
    {
        public SchemaOperationOptions()
        {
            ExcludedSchemaObjects = new List<int>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The DDL operation types shown, as flags.</summary>
        public DdlOperationTypes SelectedDdlOperations { get; set; }

        /// <summary>Ids of the changed objects whose operations are not shown.</summary>
        public List<int> ExcludedSchemaObjects { get; set; }

        /// <summary>Whether operations of this DDL type are shown.</summary>
        public bool this[DdlOperationTypes type]
        {
            get { return type != DdlOperationTypes.None && (SelectedDdlOperations & type) == type; }
            set
            {
                DdlOperationTypes selected = value ? SelectedDdlOperations | type : SelectedDdlOperations & ~type;
                if (selected != SelectedDdlOperations)
                {
                    SelectedDdlOperations = selected;
                    OnPropertyChanged("SelectedDdlOperations");
                }
            }
        }

        /// <summary>Shows exactly the DDL types the audit let through.</summary>
        public void InitializeOperationsToUse(DdlOperationTypes[] types)
        {
            DdlOperationTypes selected = DdlOperationTypes.None;
            foreach (DdlOperationTypes type in types)
                selected |= type;
            SelectedDdlOperations = selected;
        }

        public bool SelectedDdlOperationsEqual(SchemaOperationOptions other)
        {
            return SelectedDdlOperations == other.SelectedDdlOperations;
        }

        public bool CompareTo(SchemaOperationOptions other)
        {
            return SelectedDdlOperationsEqual(other) && ExcludedSchemaObjects.Count == other.ExcludedSchemaObjects.Count
                && ExcludedSchemaObjects.All(other.ExcludedSchemaObjects.Contains);
        }

        public void CopyTo(SchemaOperationOptions destination)
        {
            destination.SelectedDdlOperations = SelectedDdlOperations;
            // The destination gets its own list, so later edits on either side stay separate.
            destination.ExcludedSchemaObjects = new List<int>(ExcludedSchemaObjects);
        }

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
