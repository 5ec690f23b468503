using System.ComponentModel;

namespace SelsaRen.Log.Classes.ViewModel
{
    /// <summary>
    /// Base of the view models that run the auditor for a session: to the grid (ProjectViewModel) or to files and
    /// databases (ProcessToFileViewModel). AuditProgress drives them through Start and Cancel.
    /// </summary>
    public abstract class AuditingBaseViewModel : INotifyPropertyChanged
    {
        protected AuditingBaseViewModel(LogProject project)
        {
            Project = project;
            // The licence state is read once, when the run is set up.
            IsTrial = LogCommon.IsTrial(project.Database);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>True while the session's server runs under the evaluation licence.</summary>
        public bool IsTrial { get; private set; }

        public LogProject Project { get; private set; }

        public abstract void Cancel();

        /// <summary>Runs the auditor: into the grid when processToGrid is true, else to the project's outputs.</summary>
        public abstract void Start(bool processToGrid);

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
