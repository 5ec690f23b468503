/*
 * Filter categories: Unknown, then kinds of database and server objects, then operation kinds from
 * Insert to Revoke.
 */
using System;

namespace SelsaRen.Log.Gui.Classes.FieldFilter
{
    public enum FilterType
    {
        Unknown,
        Datatype,
        Default,
        FullTextCatalog,
        Function,
        Procedure,
        Role,
        Rule,
        Table,
        Trigger,
        User,
        View,
        Assembly,
        AsymmetricKey,
        Certificate,
        Contract,
        DdlTrigger,
        EventNotification,
        MessageType,
        PartitionFunction,
        PartitionScheme,
        Queue,
        RemoteServiceBinding,
        Route,
        Schema,
        Service,
        SymmetricKey,
        Synonym,
        XmlSchemaCollection,
        Index,
        Database,
        Key,
        SqlServer,
        Permission,
        Alert,
        BackupDevice,
        Credential,
        Job,
        LinkedServer,
        Login,
        Operator,
        ServerRole,
        FullTextStopList,
        /// <summary>
        /// Sequence is pinned to 44, so value 43 is unused and each member after it counts up from
        /// 44, e.g. Revoke is 61. Inserting a member among them shifts the values of all that
        /// follow.
        /// </summary>
        Sequence = 44,
        SearchPropertyList,
        File,
        Statistics,
        CheckConstraint,
        DefaultConstraint,
        ForeignKey,
        PrimaryKey,
        Insert,
        Delete,
        Update,
        Alter,
        Create,
        Drop,
        EnableDisable,
        Grant,
        Rename,
        Revoke
    }
}
