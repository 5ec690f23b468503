/*
 * Kinds of object a DDL operation acts on, each with a fixed number. DdlObjects.GetObjectType
 * returns None for any unmapped operation and never returns Role.
 */
using System.Reflection;

namespace SelsaRen.Log.Gui.Classes
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum OperationObjectTypeEnum
    {
        Procedure = 0,
        Function = 1,
        Rule = 2,
        Role = 3,
        Table = 4,
        Trigger = 5,
        View = 6,
        PrimaryKey = 7,
        Index = 8,
        CheckConstraint = 9,
        DefaultConstraint = 10,
        ForeignKey = 11,
        Statistics = 12,
        Default = 13,
        Type = 14,
        Permissions = 15,
        Schema = 16,
        Sequence = 17,
        None = 18
    }
}
