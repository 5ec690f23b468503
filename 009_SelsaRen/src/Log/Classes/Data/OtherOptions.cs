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
        public OtherOptions()
        {
            Descriptions = new List<string>();
            Spid = new List<short>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Transaction descriptions whose operations are shown; empty shows all.</summary>
        public List<string> Descriptions { get; private set; }

        /// <summary>SPIDs whose operations are shown; empty shows all.</summary>
        public List<short> Spid { get; private set; }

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
            destination.OnPropertyChanged("Descriptions");
            destination.OnPropertyChanged("Spid");
        }

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
