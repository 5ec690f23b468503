using System.ComponentModel;

namespace SelsaRen.Log.Classes.ViewModel
{
    /// <summary>Base of the view models that show one session's settings (the grid filter panel) and report changes.</summary>
    public abstract class BaseProjectViewModel : INotifyPropertyChanged
    {
        protected BaseProjectViewModel(LogProject project)
        {
            Project = project;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public LogProject Project { get; private set; }

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
