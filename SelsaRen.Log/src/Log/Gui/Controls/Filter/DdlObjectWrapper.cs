/*
 * Wraps a DdlObject so a filter list can show it: the name and schema pass straight through, while
 * two values are derived from the object type, a small icon and the type's enum name as text. Each
 * property reads the wrapped object on every access, and the wrapper keeps no other state.
 */
using System.Drawing;

using SelsaRen.Common.UI;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Data;

namespace SelsaRen.Log.Gui.Controls.Filter
{
    public class DdlObjectWrapper
    {
        /// <summary>
        /// Set only in the constructor and never replaced, so a wrapper always refers to the same
        /// DdlObject.
        /// </summary>
        private DdlObject ddlObject;
        public DdlObjectWrapper(DdlObject ddlObject)
        {
            this.ddlObject = ddlObject;
        }

        /// <summary>
        /// Exposes the wrapped object itself, so callers can reach members the wrapper doesn't
        /// surface.
        /// </summary>
        public DdlObject DdlObject
        {
            get { return ddlObject; }
        }

        public Image Image
        {
            get
            {
                // Maps each known object type to its small icon; for example, ObjectType Trigger
                // returns Icons.Trigger.Small().
                switch (ddlObject.ObjectType)
                {
                    case OperationObjectTypeEnum.Procedure:
                        return Icons.Procedure.Small();
                    case OperationObjectTypeEnum.Function:
                        return Icons.Function.Small();
                    case OperationObjectTypeEnum.Rule:
                        return Icons.Rule.Small();
                    case OperationObjectTypeEnum.Role:
                        return Icons.Role16_24.Small();
                    case OperationObjectTypeEnum.Table:
                        return Icons.Table.Small();
                    case OperationObjectTypeEnum.Trigger:
                        return Icons.Trigger.Small();
                    case OperationObjectTypeEnum.View:
                        return Icons.View.Small();
                    case OperationObjectTypeEnum.PrimaryKey:
                        return Icons.PrimaryKey16_24.Small();
                    case OperationObjectTypeEnum.Index:
                        return Icons.Index.Small();
                    case OperationObjectTypeEnum.CheckConstraint:
                        return Icons.CheckConstraint16_24.Small();
                    case OperationObjectTypeEnum.DefaultConstraint:
                        return Icons.DefaultConstraint16_24.Small();
                    case OperationObjectTypeEnum.ForeignKey:
                        return Icons.ReferencesConstraint16_24.Small();
                    case OperationObjectTypeEnum.Statistics:
                        return Icons.Statistics.Small();
                    case OperationObjectTypeEnum.Default:
                        return Icons.Default.Small();
                    case OperationObjectTypeEnum.Type:
                        return Icons.DataType.Small();
                    case OperationObjectTypeEnum.Permissions:
                        return Icons.Permission.Small();
                    case OperationObjectTypeEnum.Schema:
                        return Icons._24.Small();
                    case OperationObjectTypeEnum.Sequence:
                        return Icons.Sequence.Small();
                    // Any object type not listed above shows the warning icon rather than
                    // throwing.
                    default:
                        return Icons.Warning.Small();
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
            // Yields the enum member name, for example "PrimaryKey" for
            // OperationObjectTypeEnum.PrimaryKey, not a localized caption.
            get { return ddlObject.ObjectType.ToString(); }
        }
    }
}
