/*
 * Lists every object sorted by schema, then name, as checked rows that each carry their wrapper in
 * Tag. The caller's exclusion collection is shared: it decides the initial checks, and OK's click
 * handler rewrites it in place before the dialog closes. All and None only change checks, and
 * Cancel leaves the collection untouched.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Log.Classes.Data;
using SelsaRen.Log.Gui.Controls.Filter;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Controls.SearchObjects
{
    /// <summary>
    /// Chooses the schema objects whose DDL operations the grid shows: every object found in the audit is listed,
    /// checked unless excluded. OK writes the unchecked objects' ids into the excluded list it was given.
    /// </summary>
    public class ChooseObjectsForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly DdlObjects m_objects;
        private readonly ICollection<int> m_excluded;
        /// <summary>
        /// Each row gets its own image in this list, so a row's image index equals its position in
        /// the list.
        /// </summary>
        private readonly ListView lstObjects = new ListView { Dock = DockStyle.Fill, CheckBoxes = true, View = View.Details, FullRowSelect = true, SmallImageList = new ImageList(), Name = "lstObjects" };

        public ChooseObjectsForm()
            : this(new DdlObjects(), new List<int>())
        {
        }

        /// <summary>
        /// The excluded collection is kept, not copied, so Save writes straight into the caller's
        /// instance.
        /// </summary>
        public ChooseObjectsForm(DdlObjects objects, ICollection<int> excludedObjects)
        {
            m_objects = objects;
            m_excluded = excludedObjects;
            Text = GuiStrings.ObjectFilter;
            ClientSize = new Size(420, 480);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            lstObjects.Columns.Add("Name", 180);
            lstObjects.Columns.Add("Schema", 100);
            lstObjects.Columns.Add("Type", 110);
            // Wrapped before sorting: sorting DdlObjects itself copies it through its CopyTo, which throws.
            foreach (var wrapper in objects.Select(o => new DdlObjectWrapper(o)).OrderBy(w => w.Schema).ThenBy(w => w.Name))
            {
                // The image is added first so that Count - 1 is its index; for the third object
                // that index is 2.
                lstObjects.SmallImageList.Images.Add(wrapper.Image);
                // An object is unchecked when its id is in the excluded collection. Tag keeps the
                // wrapper so Save can read the id back.
                lstObjects.Items.Add(new ListViewItem(new[] { wrapper.Name, wrapper.Schema, wrapper.Type }, lstObjects.SmallImageList.Images.Count - 1)
                    { Tag = wrapper, Checked = !excludedObjects.Contains(wrapper.DdlObject.Id) });
            }

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            var btnCancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel, Name = "btnCancel" };
            var btnOk = new Button { Text = GuiStrings.OK, DialogResult = DialogResult.OK, Name = "btnOk" };
            var btnAll = new Button { Text = GuiStrings.All, Name = "btnAll" };
            var btnNone = new Button { Text = GuiStrings.None, Name = "btnNone" };
            btnAll.Click += (s, e) => CheckAll(true);
            btnNone.Click += (s, e) => CheckAll(false);
            btnOk.Click += (s, e) => Save();
            // With right-to-left flow, the first control added sits rightmost, so the buttons read
            // All, None, OK, Cancel from left to right.
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk, btnNone, btnAll });
            // The list is added before the button panel, so the bottom panel is docked first and
            // the list fills the remaining space.
            Controls.Add(lstObjects);
            Controls.Add(buttons);
            // Enter clicks OK and runs Save; Esc closes with Cancel without saving.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void CheckAll(bool value)
        {
            foreach (ListViewItem item in lstObjects.Items)
                item.Checked = value;
        }

        private void Save()
        {
            // Ids that match no listed object are dropped by this Clear, and the collection ends
            // up holding only the unchecked rows' ids.
            m_excluded.Clear();
            foreach (ListViewItem item in lstObjects.Items)
                if (!item.Checked)
                    m_excluded.Add(((DdlObjectWrapper)item.Tag).DdlObject.Id);
        }
    }
}
