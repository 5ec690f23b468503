namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The classes of catalog objects the scripter reads.
    /// </summary>
    public enum SqlObjClass
    {
        Schema,
        SqlObjClassUDT,
        SqlObjClassXMLSchemaCollection,
        Table,
        View,
        StoredProcedure,
        UserDefinedFunction,
        Trigger,
        DdlTrigger,
        Rule,
        Default,
        Sequence,
        Synonym
    }
}
