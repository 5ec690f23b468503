/*
 * Kinds of database object an operation refers to, numbered from Procedure at 0.
 */
using System;
using System.Reflection;

namespace SelsaRen.Log.Classes
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum OperationObjectTypeEnum
    {
        Procedure = 0,
        Function,
        Rule,
        Role,
        Table,
        Trigger,
        View,
        PrimaryKey,
        Index,
        CheckConstraint,
        DefaultConstraint,
        ForeignKey,
        Statistics,
        Default,
        Type,
        Permissions,
        Schema,
        Sequence,

        /// <summary>
        /// None is last, with value 18 rather than 0, so a default-initialized field reads as
        /// Procedure.
        /// </summary>
        None
    }
}
