using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// Grid filter on the transaction descriptions and the server process IDs (SPIDs) to show
    ///</summary>
    public class OtherOptions : INotifyPropertyChanged
    {
        private List<string> m_descriptions = new List<string>();
        private List<short> m_spid = new List<short>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Transaction descriptions whose operations are shown; empty shows all.</summary>
        public List<string> Descriptions
        {
            get { return m_descriptions; }
            set { m_descriptions = value; OnPropertyChanged("Descriptions"); }
        }

        /// <summary>SPIDs whose operations are shown; empty shows all.</summary>
        public List<short> Spid
        {
            get { return m_spid; }
            set { m_spid = value; OnPropertyChanged("Spid"); }
        }

        /// <summary>Equal when both hold the same descriptions and SPIDs, in any order.</summary>
        public bool CompareTo(OtherOptions other)
        {
            return Descriptions.Count == other.Descriptions.Count && Descriptions.All(other.Descriptions.Contains)
                && Spid.Count == other.Spid.Count && Spid.All(other.Spid.Contains);
        }

        public void CopyTo(OtherOptions destination)
        {
            // The destination gets its own lists, so later edits on either side stay separate.
            destination.Descriptions = new List<string>(Descriptions);
            destination.Spid = new List<short>(Spid);
        }

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
