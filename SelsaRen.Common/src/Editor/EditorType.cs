namespace SelsaRen.Common.Editor
{
    /// <summary>Which editor opens a generated script.</summary>
    public enum EditorType
    {
        /// <summary>The program's own script window.</summary>
        None,
        /// <summary>The program the system opens the file with.</summary>
        Text,
        /// <summary>The command line set in the options (OtherEditorString and OtherEditorArguments).</summary>
        Other
    }
}
