namespace SelsaRen.Log.Classes.ViewModel
{
    /// <summary>View model of the Script editor options page: the options copy being edited.</summary>
    public class OptionsScriptEditorViewModel
    {
        public OptionsScriptEditorViewModel(ApplicationOptions options)
        {
            Options = options;
        }

        public ApplicationOptions Options { get; private set; }
    }
}
