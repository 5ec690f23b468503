using SelsaRen.Common.Editor;

namespace SelsaRen.Common.UI
{
    /// <summary>The update-check settings that the options dialog edits and the updater reads.</summary>
    public interface IUpdaterOptions
    {
        bool CheckForUpdatesAtStartup { get; set; }
        bool DontShowRenewal { get; set; }
        bool ShowPatches { get; set; }
        void SaveUpdaterOptions();
    }

    /// <summary>Branding that the common windows show.</summary>
    public static class ProductSettings
    {
        public static string ProductDisplayName { get; set; } = "SelsaRen";
    }
}

namespace SelsaRen.Common.UI.Forms
{
    public interface IThemeOptions
    {
        string Theme { get; set; }
    }

    /// <summary>Which editor opens generated scripts.</summary>
    public interface IEditorOptions
    {
        EditorType CurrentEditorType { get; set; }
        string OtherEditorString { get; set; }
        string OtherEditorArguments { get; set; }
    }
}
