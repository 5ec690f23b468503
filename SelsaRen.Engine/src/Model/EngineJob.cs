namespace SelsaRen.Engine
{
    /// <summary>The jobs whose progress the engine and the program report through UserInterface.</summary>
    public enum EngineJob
    {
        Unknown = 0,
        Auditing,
        OperationAuditing = Auditing,
        AcquireFileLocks,
        WalkingLogFile,
        JoiningTransactions,
        OptimizeLsnTailSearch,
        BuildPreviewIndex,
        ExportDMLLsnsToTDL,
        LoggingToCsv,
        HtmlTransform,
        CreatingHtmlFile
    }
}
