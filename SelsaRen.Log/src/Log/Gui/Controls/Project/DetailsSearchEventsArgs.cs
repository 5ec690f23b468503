/*
 * Event data that pairs search options with two flags saying whether details and history are
 * searched; all three are set in the constructor and are read-only outside the class.
 */
using System;

namespace SelsaRen.Log.Gui.Controls.Project
{
    public class DetailsSearchEventsArgs : EventArgs
    {
        /// <summary>
        /// The two flags are stored separately, so both true or both false is accepted.
        /// </summary>
        public DetailsSearchEventsArgs(SearchOptions options, bool isDetailsSearch, 
            bool isHistorySearch)
        {
            this.Options = options;
            this.IsDetailsSearch = isDetailsSearch;
            this.IsHistorySearch = isHistorySearch;
        }

        public bool IsDetailsSearch { get; private set; }
        public bool IsHistorySearch { get; private set; }
        public SearchOptions Options { get; private set; }
    }
}
