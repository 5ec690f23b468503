using System.Drawing;

using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Classes.Data;
using SelsaRen.Log.Gui.Properties;

namespace SelsaRen.Log.Gui.Controls.Filter
{
    /// <summary>
    /// Read-only view over a DdlObject that exposes icon, name, schema and type as properties so
    /// list and grid controls can bind to them directly.
    /// </summary>
    public class DdlObjectWrapper
    {
        private DdlObject ddlObject;
        public DdlObjectWrapper(DdlObject ddlObject)
        {
            // The wrapped object is stored as given. Every property reads through it on each
            // access, so a null here only fails once a property is read.
            this.ddlObject = ddlObject;
        }

        public DdlObject DdlObject
        {
            get { return ddlObject; }
        }

        public Image Image
        {
            get
            {
                // Each known object type maps to its own small icon. Any type not listed here,
                // including values added to the enum later, falls back to the warning icon rather
                // than throwing.
                switch (ddlObject.ObjectType)
                {
                    case OperationObjectTypeEnum.Procedure:
                        return Resources.Procedure_small;
                    case OperationObjectTypeEnum.Function:
                        return Resources.Function_small;
                    case OperationObjectTypeEnum.Rule:
                        return Resources.Rule_small;
                    case OperationObjectTypeEnum.Role:
                        return Resources.Role_small;
                    case OperationObjectTypeEnum.Table:
                        return Resources.Table_small;
                    case OperationObjectTypeEnum.Trigger:
                        return Resources.Trigger_small;
                    case OperationObjectTypeEnum.View:
                        return Resources.View_small;
                    case OperationObjectTypeEnum.PrimaryKey:
                        return Resources.PK_small;
                    case OperationObjectTypeEnum.Index:
                        return Resources.Index_small;
                    case OperationObjectTypeEnum.CheckConstraint:
                        return Resources.Check_small;
                    case OperationObjectTypeEnum.DefaultConstraint:
                        return Resources.DefaultConstraint_small;
                    case OperationObjectTypeEnum.ForeignKey:
                        return Resources.FK_small;
                    case OperationObjectTypeEnum.Statistics:
                        return Resources.ObjectStats_small;
                    case OperationObjectTypeEnum.Default:
                        return Resources.ObjectDefault_small;
                    case OperationObjectTypeEnum.Type:
                        return Resources.Datatype_small;
                    case OperationObjectTypeEnum.Permissions:
                        return Resources.Permission_small;
                    case OperationObjectTypeEnum.Schema:
                        return Resources.Schema_small;
                    case OperationObjectTypeEnum.Sequence:
                        return Resources.Sequence_small;
                    default:
                        return Resources.Warning_small;
                }
            }
        }

        public string Name
        {
            get { return ddlObject.Name; }
        }

        public string Schema
        {
            get { return ddlObject.Schema; }
        }

        public string Type
        {
            // Uses the enum member name as display text, so renaming an enum member changes what
            // the list shows.
            get { return ddlObject.ObjectType.ToString(); }
        }
    }
}
