/*
 * Hosts the SPID and transaction-description filters on the filter form. ControlInitialize binds
 * each link's text to a formatted model property and shows each label and link pair only where the
 * project's grid filter reports that filter as available. Clicking a link opens EditItemsForm on a
 * copy of the current values and writes a new list back to OtherFilter only when the dialog
 * returns true.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using SelsaRen.Common.Metro;
using SelsaRen.Log.Forms;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Controls.Filter
{
    public partial class Other : BaseFilterControls
    {
        public Other()
        {
            InitializeComponent();
            MetroBase.SetTheme(this);
            DictionaryLocalization();
        }

        private void DictionaryLocalization()
        {
            lblSpids.Text = GuiStrings.Spids;
            lblDescriptions.Text = GuiStrings.Descriptions;
            spidLink.Text = GuiStrings.NotSet;
            descriptionsLink.Text = GuiStrings.NotSet;
        }

        public override void ControlInitialize(FilterViewModel model)
        {
            base.ControlInitialize(model);
            SelsaRen.Common.Util.Helper.AddBinding(spidLink, p => p.Text, Model, p => p.SpidFormatted);
            // The chained assignment gives the link and its label the same visibility.
            spidLink.Visible = lblSpids.Visible = model.Project.GridFilter.IsOtherFilterAvailableSpid;
            SelsaRen.Common.Util.Helper.AddBinding(descriptionsLink, p => p.Text, Model, p => p.DescriptionsFormatted);
            descriptionsLink.Visible = lblDescriptions.Visible = model.Project.GridFilter.IsOtherFilterAvailableDescription;
        }

        private void descriptionsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog edits a HashSet copy, so duplicates are dropped and the filter keeps its
            // old list if the dialog is cancelled.
            HashSet<string> dest = new HashSet<string>(Model.Project.GridFilter.OtherFilter.Descriptions);
            using (EditItemsForm selectTransactions = new EditItemsForm())
            {
                if (selectTransactions.ShowDialog(dest, GuiStrings.Description, GuiStrings.SelectOrEnterTransactionDescriptionHere, GuiStrings.DescriptionFilterCaption, false, Model.Project.KnownTransactionDescriptions))
                {
                    Model.Project.GridFilter.OtherFilter.Descriptions = new List<string>(dest);
                }
            }
        }

        private void spidLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // SPIDs are turned into strings because the dialog edits text items.
            List<string> spids = new List<string>();
            foreach (short spid in Model.Project.GridFilter.OtherFilter.Spid)
            {
                spids.Add(spid.ToString());
            }
            using (EditItemsForm editItemsForm = new EditItemsForm())
            {
                // When the dialog returns false, Spid is left unchanged.
                if (!editItemsForm.ShowDialog(spids, GuiStrings.ServerProcessID, GuiStrings.EnterServerProcessIDHere, GuiStrings.ServerProcessIDFilter, true, null))
                {
                    return;
                }

                // Entries that do not parse as short are dropped silently, for example "abc" or
                // "40000". Duplicates collapse, so "52" and "052" both become a single 52.
                HashSet<short> spid = new HashSet<short>();
                foreach (string str in spids)
                {
                    short sh = 0;
                    if (short.TryParse(str, out sh))
                    {
                        spid.Add(sh);
                    }
                }
                Model.Project.GridFilter.OtherFilter.Spid = new List<short>(spid);
            }
        }
    }
}
