using System;
using System.Drawing;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Common.UI;

namespace SelsaRen.Log.Controls.DdlParts
{
    /// <summary>
    /// An operation row from main form operations dropdown
    /// </summary>
    internal class OperationRow
	{
		#region Fields

		/// <summary>
		/// Alter Function string
		/// </summary>
		private const string ALTER_FUNCTION = "Alter Function";
		/// <summary>
		/// Alter Procedure string
		/// </summary>
		private const string ALTER_PROCEDURE = "Alter Procedure";
		/// <summary>
		/// Alter Sequence string
		/// </summary>
		private const string ALTER_SEQUENCE = "Alter Sequence";
		/// <summary>
		/// Alter Table string
		/// </summary>
		private const string ALTER_TABLE = "Alter Table";
		/// <summary>
		/// Alter Trigger string
		/// </summary>
		private const string ALTER_TRIGGER = "Alter Trigger";
		/// <summary>
		/// Alter View string
		/// </summary>
		private const string ALTER_VIEW = "Alter View";
		/// <summary>
		/// Create Check Constrain string
		/// </summary>
		private const string CREATE_CHECK_CONSTRAINT = "Create Check Constraint";
		/// <summary>
		/// Create Default Constraint string
		/// </summary>
		private const string CREATE_DEFAULT_CONSTRAINT = "Create Default Constraint";
		/// <summary>
		/// Create Default string
		/// </summary>
		private const string CREATE_DEFAULT = "Create Default";
		/// <summary>
		/// Create Foreign Key string
		/// </summary>
		private const string CREATE_FOREIGN_KEY = "Create Foreign Key";
		/// <summary>
		/// Create Function string
		/// </summary>
		private const string CREATE_FUNCTION = "Create Function";
		/// <summary>
		/// Create Index string
		/// </summary>
		private const string CREATE_INDEX = "Create Index";
		/// <summary>
		/// Create Primary key string
		/// </summary>
		private const string CREATE_PRIMARY_KEY = "Create Primary Key";
		/// <summary>
		/// Create Procedure string
		/// </summary>
		private const string CREATE_PROCEDURE = "Create Procedure";
		/// <summary>
		/// Create Rule string
		/// </summary>
		private const string CREATE_RULE = "Create Rule";
		/// <summary>
		/// Create schema string
		/// </summary>
		private const string CREATE_SCHEMA = "Create Schema";
		/// <summary>
		/// Create Sequence DDL operation
		/// </summary>
		private const string CREATE_SEQUENCE = "Create Sequence";
		/// <summary>
		/// Create Statistics string
		/// </summary>
		private const string CREATE_STATISTICS = "Create Statistics";
		/// <summary>
		/// Create Table string
		/// </summary>
		private const string CREATE_TABLE = "Create Table";
		/// <summary>
		/// Create Trigger string
		/// </summary>
		private const string CREATE_TRIGGER = "Create Trigger";
		/// <summary>
		/// Create Type string
		/// </summary>
		private const string CREATE_TYPE = "Create Type";
		/// <summary>
		/// Create View string
		/// </summary>
		private const string CREATE_VIEW = "Create View";
		/// <summary>
		/// Drop Check Constraint 
		/// </summary>
		private const string DROP_CHECK_CONSTRAINT = "Drop Check Constraint";
		/// <summary>
		/// Drop Default Constraint string
		/// </summary>
		private const string DROP_DEFAULT_CONSTRAINT = "Drop Default Constraint";
		/// <summary>
		/// Drop Default string
		/// </summary>
		private const string DROP_DEFAULT = "Drop Default";
		/// <summary>
		/// Drop Foreign Key string
		/// </summary>
		private const string DROP_FOREIGN_KEY = "Drop Foreign Key";
		/// <summary>
		/// Drop Function string
		/// </summary>
		private const string DROP_FUNCTION = "Drop Function";
		/// <summary>
		/// Drop Index string
		/// </summary>
		private const string DROP_INDEX = "Drop Index";
		/// <summary>
		/// Drop Primary key string
		/// </summary>
		private const string DROP_PRIMARY_KEY = "Drop Primary Key";
		/// <summary>
		/// Drop Procedure string
		/// </summary>
		private const string DROP_PROCEDURE = "Drop Procedure";
		/// <summary>
		/// Drop Rule string
		/// </summary>
		private const string DROP_RULE = "Drop Rule";
		/// <summary>
		/// Drop Schema string
		/// </summary>
		private const string DROP_SCHEMA = "Drop Schema";
		/// <summary>
		/// Drop Sequence DDL operation
		/// </summary>
		private const string DROP_SEQUENCE = "Drop Sequence";
		/// <summary>
		/// Drop Statistics string
		/// </summary>
		private const string DROP_STATISTICS = "Drop Statistics";
		/// <summary>
		/// Drop Table string
		/// </summary>
		private const string DROP_TABLE = "Drop Table";
		/// <summary>
		/// Drop Trigger string
		/// </summary>
		private const string DROP_TRIGGER = "Drop Trigger";
		/// <summary>
		/// Drop Type string
		/// </summary>
		private const string DROP_TYPE = "Drop Type";
		/// <summary>
		/// Drop View string
		/// </summary>
		private const string DROP_VIEW = "Drop View";
        /// <summary>
        /// Enable/Disable Trigger string
        /// </summary>
        private const string ENABLE_DISABLE_TRIGGER = "Enable/Disable Trigger";
        /// <summary>
        /// Grant permissins string
        /// </summary>
        private const string GRANT_PERMISSIONS = "Grant Permissions";
        /// <summary>
        /// Rename object string
        /// </summary>
        private const string RENAME_OBJECT = "Rename Object";
        /// <summary>
        /// Revoke permissions string
        /// </summary>
        private const string REVOKE_PERMISSIONS = "Revoke Permissions";
        /// <summary>
        /// Rebuild string
        /// </summary>
        private const string REBUILD = "Rebuild";
        /// <summary>
        /// Name returned for an unknown ddl operation
        /// </summary>
        private const string NA_STRING = "N/A";

        /// <summary>
        /// Indicates the object type (some info for setting image in the group row)
        /// </summary>
        private OperationObjectTypeEnum m_objectType;

        /// <summary>
        /// Whether the operation is a DML or Other (additional info for setting image in the group row)
        /// </summary>
        private OperationRowGroupEnum m_operationGroup;

		#endregion

		#region Constructor

		/// <summary>
		/// For DML rows DdlOperationType stays at its default value, and the image comes from the
		/// DML image lookup. Name may be null when the type is not Insert, Update or Delete.
		/// </summary>
		public OperationRow(DmlOperationType dmlOperationType, OperationRowGroupEnum group,
                            OperationObjectTypeEnum objectType)
		{
			DmlOperationType = dmlOperationType;
			Name = GetDmlOperationName(dmlOperationType);
			m_operationGroup = group;
            m_objectType = objectType;
            Image = LogCommon.GetDmlOperationImage(dmlOperationType);
		}

		/// <summary>
		/// For DDL rows DmlOperationType stays at its default value. Name becomes "N/A" when the
		/// DDL type has no mapping.
		/// </summary>
		public OperationRow(DdlOperationTypes ddlOperationType, OperationRowGroupEnum group,
                            OperationObjectTypeEnum objectType)
		{
			DdlOperationType = ddlOperationType;
			Name = GetDdlOperationName(ddlOperationType);
			m_operationGroup = group;
            m_objectType = objectType;
            Image = LogCommon.GetDdlOperationImage(ddlOperationType); 
		}

		#endregion

		#region Properties

		public DdlOperationTypes DdlOperationType { get; set; }
		public DmlOperationType DmlOperationType { get; set; }
        /// <summary>
        /// Image is assigned only in the constructors and has no setter.
        /// </summary>
        public Image Image { get; }
        public string Name { get; set; }

		/// <summary>
		/// Each caption returned here is matched back by OperationObjectTypeFromString. Any object
		/// type without a case, including new enum members, is shown as "None".
		/// </summary>
		public string ObjType
		{
			get
			{
				switch (m_objectType)
				{
					case OperationObjectTypeEnum.CheckConstraint:
						return "Check Constraint";
					case OperationObjectTypeEnum.Default:
						return "Default";
					case OperationObjectTypeEnum.DefaultConstraint:
						return "Default Constraint";
					case OperationObjectTypeEnum.ForeignKey:
						return "Foreign Key";
					case OperationObjectTypeEnum.Function:
						return "Function";
					case OperationObjectTypeEnum.Index:
						return "Index";
					case OperationObjectTypeEnum.None:
						return "None";
					case OperationObjectTypeEnum.Permissions:
						return "Permissions";
					case OperationObjectTypeEnum.PrimaryKey:
						return "Primary Key";
					case OperationObjectTypeEnum.Procedure:
						return "Procedure";
					case OperationObjectTypeEnum.Role:
						return "Role";
					case OperationObjectTypeEnum.Rule:
						return "Rule";
					case OperationObjectTypeEnum.Statistics:
						return "Statistics";
					case OperationObjectTypeEnum.Table:
						return "Table";
					case OperationObjectTypeEnum.Trigger:
						return "Trigger";
					case OperationObjectTypeEnum.Type:
						return "Type";
					case OperationObjectTypeEnum.View:
						return "View";
					case OperationObjectTypeEnum.Schema:
						return "Schema";
                    case OperationObjectTypeEnum.Sequence:
                        return "Sequence";
                    default:
						return "None";
				}
			}
		}

		/// <summary>
		/// These captions round-trip through OperationGroupFromString. An unlisted group, None
		/// included, is displayed as "Other".
		/// </summary>
		public string OperationGroup
		{
			get
			{
				switch (m_operationGroup)
				{
					case OperationRowGroupEnum.AlterOperation:
						return "Alter";
					case OperationRowGroupEnum.CreateOperation:
						return "Create";
					case OperationRowGroupEnum.DmlOperation:
						return "DML Operation";
					case OperationRowGroupEnum.DropOperation:
						return "Drop";
					case OperationRowGroupEnum.OtherOperation:
						return "Other";
					// An unlisted group such as None is shown as "Other" here, yet "Other" parses
					// back as OtherOperation and never as None.
					default:
						return "Other";
				}
			}
		}

        #endregion

		#region Methods

		/// <summary>
		/// Returns ddl operation name from given operation type
		/// </summary>
		/// <param name="type">Operation type</param>
		public static string GetDdlOperationName(DdlOperationTypes type)
		{
            // don't rely on ToString() to get the enum string name, because this wouldn't work on SQL Server 2014
            switch (type)
			{
				case DdlOperationTypes.AlterFunction:
					return ALTER_FUNCTION;
				case DdlOperationTypes.AlterProcedure:
					return ALTER_PROCEDURE;
				case DdlOperationTypes.AlterTable:
					return ALTER_TABLE;
				case DdlOperationTypes.AlterTrigger:
					return ALTER_TRIGGER;
				case DdlOperationTypes.AlterView:
					return ALTER_VIEW;
				case DdlOperationTypes.CreateCheckConstraint:
					return CREATE_CHECK_CONSTRAINT;
				case DdlOperationTypes.CreateDefault:
					return CREATE_DEFAULT;
				case DdlOperationTypes.CreateDefaultConstraint:
					return CREATE_DEFAULT_CONSTRAINT;
				case DdlOperationTypes.CreateForeignKey:
					return CREATE_FOREIGN_KEY;
				case DdlOperationTypes.CreateFunction:
					return CREATE_FUNCTION;
				case DdlOperationTypes.CreateIndex:
					return CREATE_INDEX;
				case DdlOperationTypes.CreatePrimaryKey:
					return CREATE_PRIMARY_KEY;
				case DdlOperationTypes.CreateProcedure:
					return CREATE_PROCEDURE;
				case DdlOperationTypes.CreateRule:
					return CREATE_RULE;
				case DdlOperationTypes.CreateStatistics:
					return CREATE_STATISTICS;
				case DdlOperationTypes.CreateTable:
					return CREATE_TABLE;
				case DdlOperationTypes.CreateTrigger:
					return CREATE_TRIGGER;
				case DdlOperationTypes.CreateType:
					return CREATE_TYPE;
				case DdlOperationTypes.CreateView:
					return CREATE_VIEW;
				case DdlOperationTypes.DropCheckConstraint:
					return DROP_CHECK_CONSTRAINT;
				case DdlOperationTypes.DropDefault:
					return DROP_DEFAULT;
				case DdlOperationTypes.DropDefaultConstraint:
					return DROP_DEFAULT_CONSTRAINT;
				case DdlOperationTypes.DropForeignKey:
					return DROP_FOREIGN_KEY;
				case DdlOperationTypes.DropFunction:
					return DROP_FUNCTION;
				case DdlOperationTypes.DropIndex:
					return DROP_INDEX;
				case DdlOperationTypes.DropPrimaryKey:
					return DROP_PRIMARY_KEY;
				case DdlOperationTypes.DropProcedure:
					return DROP_PROCEDURE;
				case DdlOperationTypes.DropRule:
					return DROP_RULE;
				case DdlOperationTypes.DropStatistics:
					return DROP_STATISTICS;
				case DdlOperationTypes.DropTable:
					return DROP_TABLE;
				case DdlOperationTypes.DropTrigger:
					return DROP_TRIGGER;
				case DdlOperationTypes.DropType:
					return DROP_TYPE;
				case DdlOperationTypes.DropView:
					return DROP_VIEW;
                // UpdateTrigger is shown as "Enable/Disable Trigger" and not under its enum name.
                case DdlOperationTypes.UpdateTrigger:
                    return ENABLE_DISABLE_TRIGGER;
                case DdlOperationTypes.Grant:
                    return GRANT_PERMISSIONS;
                case DdlOperationTypes.Rename:
                    return RENAME_OBJECT;
                case DdlOperationTypes.Revoke:
                    return REVOKE_PERMISSIONS;
                case DdlOperationTypes.CreateSchema:
                    return CREATE_SCHEMA;
                case DdlOperationTypes.DropSchema:
                    return DROP_SCHEMA;
                case DdlOperationTypes.CreateSequence:
                    return CREATE_SEQUENCE;
                case DdlOperationTypes.AlterSequence:
                    return ALTER_SEQUENCE;
                case DdlOperationTypes.DropSequence:
                    return DROP_SEQUENCE;
                case DdlOperationTypes.Rebuild:
                    return REBUILD;
                // Any DDL type without a case here, including types added later, is displayed as
                // "N/A".
                default:
					return NA_STRING;
			}
		}

		/// <summary>
		/// Gets the operation group of type OperationRowGroupEnum 
		/// from the openration group name given as a string
		/// </summary>
		/// <param name="opGroup">The name of the operation group</param>
		public static OperationRowGroupEnum OperationGroupFromString(string opGroup)
		{
			// The comparison is exact and case-sensitive, and the strings must match those
			// produced by the OperationGroup property. If a caption changes in one place but not
			// the other, GetImageForGroup will start treating the group name as an object type.
			switch (opGroup)
			{
				case "Alter":
					return OperationRowGroupEnum.AlterOperation;
				case "Create":
					return OperationRowGroupEnum.CreateOperation;
				case "DML Operation":
					return OperationRowGroupEnum.DmlOperation;
				case "Drop":
					return OperationRowGroupEnum.DropOperation;
				case "Other":
					return OperationRowGroupEnum.OtherOperation;
				default:
					return OperationRowGroupEnum.None;
			}
		}

        /// <summary>
        /// Gets the operation object type of type OperationObjectTypeEnum 
        /// from the object type name given as a string
        /// </summary>
        /// <param name="objType">The name of the object type</param>
        public static OperationObjectTypeEnum OperationObjectTypeFromString(string objType)
        {
            // These strings must stay in step with the ObjType property, because the lookup is
            // exact and case-sensitive. An unmatched string maps to None rather than raising an
            // error.
            switch (objType)
			{
				case "Check Constraint":
					return OperationObjectTypeEnum.CheckConstraint;
				case "Default":
					return OperationObjectTypeEnum.Default;
				case "Default Constraint":
					return OperationObjectTypeEnum.DefaultConstraint;
				case "Foreign Key":
					return OperationObjectTypeEnum.ForeignKey;
				case "Function":
					return OperationObjectTypeEnum.Function;
				case "Index":
					return OperationObjectTypeEnum.Index;
				case "None":
					return OperationObjectTypeEnum.None;
				case "Permissions":
					return OperationObjectTypeEnum.Permissions;
				case "Primary Key":
					return OperationObjectTypeEnum.PrimaryKey;
				case "Procedure":
					return OperationObjectTypeEnum.Procedure;
				case "Role":
					return OperationObjectTypeEnum.Role;
				case "Rule":
					return OperationObjectTypeEnum.Rule;
				case "Statistics":
					return OperationObjectTypeEnum.Statistics;
				case "Table":
					return OperationObjectTypeEnum.Table;
				case "Trigger":
					return OperationObjectTypeEnum.Trigger;
				case "Type":
					return OperationObjectTypeEnum.Type;
				case "View":
					return OperationObjectTypeEnum.View;
				case "Schema":
					return OperationObjectTypeEnum.Schema;
                case "Sequence":
                    return OperationObjectTypeEnum.Sequence;
                default:
					return OperationObjectTypeEnum.None;
			}
        }

        /// <summary>
        /// Accepts either a group caption or an object type caption, and only an unknown group name
        /// falls through to the object type lookup. The value must be non-null, since ToString() is
        /// called on it directly. For example, "Drop" gives the delete icon, "Table" gives the
        /// table icon, and any unrecognised text gives the BlueSm icon.
        /// </summary>
        internal static Image GetImageForGroup(object value)
        {
            OperationRowGroupEnum group = OperationGroupFromString(value.ToString());
            switch (group)
            {
                case OperationRowGroupEnum.AlterOperation:
                    {
                        return Icons.BlueSm.Small();
                    }
                case OperationRowGroupEnum.CreateOperation:
                    {
                        return Icons.Add.Small();
                    }
                case OperationRowGroupEnum.DropOperation:
                    {
                        return Icons.Delete.Small();
                    }
                // The "Other" group deliberately has no icon, so null is returned here rather than
                // the fallback icon.
                case OperationRowGroupEnum.OtherOperation:
                    {
                        return null;
                    }
                // DML rows reuse the same add icon as the Create group.
                case OperationRowGroupEnum.DmlOperation:
                    {
                        return Icons.Add.Small();
                    }
                // A value matches this branch when it is not one of the five group captions, which
                // means it is treated as an object type name.
                default:
                    {
                        // "None" and any unknown text both map to OperationObjectTypeEnum.None,
                        // and that value ends in the BlueSm fallback below.
                        OperationObjectTypeEnum objectType = OperationObjectTypeFromString(value.ToString());

                        switch (objectType)
                        {
                            case OperationObjectTypeEnum.CheckConstraint:
                                return Icons.CheckConstraint16_24.Small();
                            case OperationObjectTypeEnum.Default:
                                return Icons.Default16_24.Small();
                            case OperationObjectTypeEnum.DefaultConstraint:
                                return Icons.DefaultConstraint16_24.Small();
                            case OperationObjectTypeEnum.ForeignKey:
                                return Icons.ReferencesConstraint16_24.Small();
                            case OperationObjectTypeEnum.Function:
                                return Icons.Function16_24.Small();
                            case OperationObjectTypeEnum.Index:
                                return Icons.Index16_24.Small();
                            case OperationObjectTypeEnum.Permissions:
                                return Icons.Permission16_24.Small();
                            case OperationObjectTypeEnum.PrimaryKey:
                                return Icons.PrimaryKey16_24.Small();
                            case OperationObjectTypeEnum.Procedure:
                                return Icons.Procedure16_24.Small();
                            case OperationObjectTypeEnum.Role:
                                return Icons.Role16_24.Small();
                            case OperationObjectTypeEnum.Rule:
                                return Icons.Rule16_24.Small();
                            case OperationObjectTypeEnum.Statistics:
                                return Icons.Statistics16_24.Small();
                            case OperationObjectTypeEnum.Table:
                                return Icons.Table16_24.Small();
                            case OperationObjectTypeEnum.Trigger:
                                return Icons.Trigger16_24.Small();
                            case OperationObjectTypeEnum.Type:
                                return Icons.Cylinders.Small();
                            case OperationObjectTypeEnum.View:
                                return Icons.View16_24.Small();
                            case OperationObjectTypeEnum.Schema:
                                return Icons._24.Small();
                            case OperationObjectTypeEnum.Sequence:
                                return Icons.Layer.Small();
                            default:
                                return Icons.BlueSm.Small();
                        }
                    }
            }
        }

        /// <summary>
		/// Gets operation name from given DML operation type
		/// </summary>
		/// <param name="dmlOperationType">DML operation type</param>
		private static string GetDmlOperationName(DmlOperationType dmlOperationType)
		{
			// DML names come from the localized resources, unlike the fixed English DDL names.
			switch (dmlOperationType)
			{
				case DmlOperationType.Insert:
					return Properties.GuiStrings.InsertRow;
				case DmlOperationType.Update:
					return Properties.GuiStrings.UpdateRow;
				case DmlOperationType.Delete:
					return Properties.GuiStrings.DeleteRow;
				// Any other DML type leaves the row Name set to null.
				default:
					return null;
			}
        }
        #endregion
    }
}
