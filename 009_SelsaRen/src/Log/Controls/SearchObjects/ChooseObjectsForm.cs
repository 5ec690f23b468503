using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Log.Classes.Data;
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
        private readonly CheckedListBox lstObjects = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Name = "lstObjects" };

        public ChooseObjectsForm()
            : this(new DdlObjects(), new List<int>())
        {
        }

        public ChooseObjectsForm(DdlObjects objects, ICollection<int> excludedObjects)
        {
            m_objects = objects;
            m_excluded = excludedObjects;
            Text = GuiStrings.ObjectFilter;
            ClientSize = new Size(420, 480);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            foreach (var ddlObject in objects.OrderBy(o => o.Schema).ThenBy(o => o.Name))
                lstObjects.Items.Add(new Item(ddlObject), !excludedObjects.Contains(ddlObject.Id));

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            var btnCancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel, Name = "btnCancel" };
            var btnOk = new Button { Text = GuiStrings.OK, DialogResult = DialogResult.OK, Name = "btnOk" };
            var btnAll = new Button { Text = GuiStrings.All, Name = "btnAll" };
            var btnNone = new Button { Text = GuiStrings.None, Name = "btnNone" };
            btnAll.Click += (s, e) => CheckAll(true);
            btnNone.Click += (s, e) => CheckAll(false);
            btnOk.Click += (s, e) => Save();
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk, btnNone, btnAll });
            Controls.Add(lstObjects);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void CheckAll(bool value)
        {
            for (int i = 0; i < lstObjects.Items.Count; i++)
                lstObjects.SetItemChecked(i, value);
        }

        private void Save()
        {
            m_excluded.Clear();
            for (int i = 0; i < lstObjects.Items.Count; i++)
                if (!lstObjects.GetItemChecked(i))
                    m_excluded.Add(((Item)lstObjects.Items[i]).Object.Id);
        }

        private class Item
        {
            public Item(DdlObject ddlObject)
            {
                Object = ddlObject;
            }

            public DdlObject Object { get; }

            public override string ToString()
            {
                return string.IsNullOrEmpty(Object.Schema)
                    ? string.Format("{0} ({1})", Object.Name, Object.ObjectType)
                    : string.Format("{0}.{1} ({2})", Object.Schema, Object.Name, Object.ObjectType);
            }
        }
    }
}
