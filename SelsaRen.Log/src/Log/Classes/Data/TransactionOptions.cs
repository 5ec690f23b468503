/*
 * Holds the transaction part of the grid filter: four state switches and a minimum-duration
 * switch, each kept as a FilterOption<bool>, plus a minimum duration in seconds that is clamped to
 * a floor set from the audit. The Gui properties are what the grid binds to; they write the option
 * values and raise PropertyChanged only when a value really changes. CompareTo and CopyTo let a
 * caller keep a second instance, compare it with the edited one and copy values across.
 */
using System.ComponentModel;

namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// Grid filter on the transaction states to show and on a minimum transaction duration (in seconds).
    /// Each option also carries whether the grid may change it (Enabled): the audit only read what its own filter let through.
    ///</summary>
    public class TransactionOptions : INotifyPropertyChanged
    {
        private int m_minimumTransactionDuration;

        /// <summary>
        /// Every option starts Enabled with Value false, so every switch is off until the grid or
        /// CopyTo sets it.
        /// </summary>
        public TransactionOptions()
        {
            Aborted = new FilterOption<bool>();
            Commited = new FilterOption<bool>();
            Running = new FilterOption<bool>();
            Unknown = new FilterOption<bool>();
            UseMinimumTransactionDuration = new FilterOption<bool>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public FilterOption<bool> Aborted { get; set; }
        public FilterOption<bool> Commited { get; set; }
        public FilterOption<bool> Running { get; set; }
        public FilterOption<bool> Unknown { get; set; }
        public FilterOption<bool> UseMinimumTransactionDuration { get; set; }

        public bool GuiAborted
        {
            get { return Aborted.Value; }
            // The event carries the option's name, such as "Aborted", not the Gui property's name,
            // so listeners must match on those five option names.
            set { SetOption(Aborted, value, "Aborted"); }
        }

        public bool GuiCommited
        {
            get { return Commited.Value; }
            set { SetOption(Commited, value, "Commited"); }
        }

        public bool GuiRunning
        {
            get { return Running.Value; }
            set { SetOption(Running, value, "Running"); }
        }

        public bool GuiUnknown
        {
            get { return Unknown.Value; }
            set { SetOption(Unknown, value, "Unknown"); }
        }

        public bool GuiUseMinimumTransactionDuration
        {
            get { return UseMinimumTransactionDuration.Value; }
            set { SetOption(UseMinimumTransactionDuration, value, "UseMinimumTransactionDuration"); }
        }

        /// <summary>Minimum duration in seconds; it is not set below MinimumTransactionDurationMinValue.</summary>
        public int MinimumTransactionDuration
        {
            get { return m_minimumTransactionDuration; }
            set
            {
                // The clamp runs before the comparison. With MinimumTransactionDurationMinValue
                // 10, setting 5 stores 10 and raises the event once; setting 10 again raises
                // nothing.
                if (value < MinimumTransactionDurationMinValue)
                    value = MinimumTransactionDurationMinValue;
                // Changing MinimumTransactionDurationMinValue later does not rerun this clamp, so
                // a value stored under an older, lower floor stays until the duration is set
                // again.
                if (m_minimumTransactionDuration != value)
                {
                    m_minimumTransactionDuration = value;
                    OnPropertyChanged("MinimumTransactionDuration");
                }
            }
        }

        public int GuiMinimumTransactionDuration
        {
            get { return MinimumTransactionDuration; }
            set { MinimumTransactionDuration = value; }
        }

        /// <summary>The audit's own minimum duration; the grid can only narrow it further.</summary>
        public int MinimumTransactionDurationMinValue { get; set; }

        /// <summary>
        /// Compares values only. Enabled flags and MinimumTransactionDurationMinValue are ignored,
        /// so two instances built from audits with different floors can still compare equal.
        /// </summary>
        public bool CompareTo(TransactionOptions other)
        {
            return Aborted.Value == other.Aborted.Value && Commited.Value == other.Commited.Value
                && Running.Value == other.Running.Value && Unknown.Value == other.Unknown.Value
                && UseMinimumTransactionDuration.Value == other.UseMinimumTransactionDuration.Value
                && MinimumTransactionDuration == other.MinimumTransactionDuration;
        }

        public void CopyTo(TransactionOptions destination)
        {
            // Copies into the FilterOption objects the destination already holds, so those must
            // not be null, and references to them that were taken earlier see the new values.
            Aborted.CopyTo(destination.Aborted);
            Commited.CopyTo(destination.Commited);
            Running.CopyTo(destination.Running);
            Unknown.CopyTo(destination.Unknown);
            UseMinimumTransactionDuration.CopyTo(destination.UseMinimumTransactionDuration);
            // The floor is copied and the duration is written straight to the field, so the
            // source's value arrives unclamped and the destination raises no PropertyChanged for
            // any part of the copy.
            destination.MinimumTransactionDurationMinValue = MinimumTransactionDurationMinValue;
            destination.m_minimumTransactionDuration = m_minimumTransactionDuration;
        }

        private void SetOption(FilterOption<bool> option, bool value, string propertyName)
        {
            // Only a real change raises the event, under the option's own name.
            if (option.Value != value)
            {
                option.Value = value;
                OnPropertyChanged(propertyName);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
