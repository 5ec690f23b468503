/*
 * Maps the General options page onto the ApplicationOptions object passed in, which it edits in
 * place with no copy of its own. Each property reads or writes one options field directly.
 */
using System;

namespace SelsaRen.Log.Classes.ViewModel
{
    /// <summary>
    /// View model of the General options page: the page's controls are bound to these properties, which read and
    /// write the options copy being edited.
    /// </summary>
    public class OptionsGeneralViewModel
    {
        public OptionsGeneralViewModel(ApplicationOptions options)
        {
            Options = options;
        }

        public ApplicationOptions Options { get; private set; }

        public bool LoadAdditionalSources
        {
            get { return Options.LoadAddtionalSources; }
            set { Options.LoadAddtionalSources = value; }
        }

        public decimal MaximumRecentItems
        {
            get { return Options.MaxRecentFiles; }
            // Convert.ToInt32 rounds a decimal to the nearest integer, with ties going to the even
            // number, so 6.5 stores 6 and 7.5 stores 8. A value outside the int range throws.
            set { Options.MaxRecentFiles = Convert.ToInt32(value); }
        }

        public bool StartupActionNone
        {
            get { return Options.StartupAction == StartupActionType.None; }
            // The three startup flags act as a radio group over one StartupAction value. Only a
            // true assignment changes it, so clearing a button leaves the choice to the button
            // that is set.
            set { if (value) Options.StartupAction = StartupActionType.None; }
        }

        public bool StartupActionLastOpened
        {
            get { return Options.StartupAction == StartupActionType.ShowLastOpened; }
            set { if (value) Options.StartupAction = StartupActionType.ShowLastOpened; }
        }

        public bool StartupActionShowProject
        {
            get { return Options.StartupAction == StartupActionType.ShowProjectManagementDialog; }
            set { if (value) Options.StartupAction = StartupActionType.ShowProjectManagementDialog; }
        }

        public string SynchronizeFolder
        {
            get { return Options.DefaultOutputDir; }
            // A null value is kept as null, and any other value is stored without leading or
            // trailing whitespace.
            set { Options.DefaultOutputDir = value?.Trim(); }
        }

        public string IntermediaryFolder
        {
            get { return Options.IntermediaryDir; }
            set { Options.IntermediaryDir = value?.Trim(); }
        }

        public void ClearRecentList()
        {
            Options.RecentFiles.Clear();
        }

        public bool ClearRecentListEnabled()
        {
            return Options.RecentFiles.Count > 0;
        }
    }
}
