/*
 * Lays out two check boxes and two date-time pickers, then ties them to the grid filter's date and
 * time settings. The constructor only places and labels the controls; ControlInitialize must run
 * afterwards to connect them to a model. Each picker is linked to one bound's value, and its check
 * box to whether that bound is used.
 */
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Util;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Controls.Filter
{
    /// <summary>
    /// The grid filter's date and time page: the operations shown start at or after the first date and time, and at
    /// or before the last one, where each is switched on.
    /// </summary>
    public class DateAndTime : BaseFilterControls
    {
        private readonly CheckBox chkFrom = new CheckBox { AutoSize = true, Location = new Point(8, 12), Name = "chkFrom" };
        /// <summary>
        /// The custom format includes seconds, so the picker shows and edits the bound down to the
        /// second.
        /// </summary>
        private readonly DateTimePicker dtFrom = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Location = new Point(70, 10), Width = 170, Name = "dtFrom" };
        private readonly CheckBox chkTo = new CheckBox { AutoSize = true, Location = new Point(8, 42), Name = "chkTo" };
        private readonly DateTimePicker dtTo = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Location = new Point(70, 40), Width = 170, Name = "dtTo" };

        public DateAndTime()
        {
            chkFrom.Text = GuiStrings.From;
            chkTo.Text = GuiStrings.To;
            Controls.AddRange(new Control[] { chkFrom, dtFrom, chkTo, dtTo });
        }

        public override void ControlInitialize(FilterViewModel model)
        {
            base.ControlInitialize(model);
            // The AddBinding calls below pair each check box and picker with this filter's
            // UseFrom, FromDateTime, UseTo and ToDateTime.
            var dateTime = model.GridFilter.DateTimeFilter;
            chkFrom.AddBinding(p => p.Checked, dateTime, p => p.UseFrom);
            dtFrom.AddBinding(p => p.Value, dateTime, p => p.FromDateTime);
            // Enabled follows the check box, not the model, so the picker greys out as soon as its
            // bound is unchecked while keeping its value.
            dtFrom.AddBinding(p => p.Enabled, chkFrom, p => p.Checked);
            chkTo.AddBinding(p => p.Checked, dateTime, p => p.UseTo);
            dtTo.AddBinding(p => p.Value, dateTime, p => p.ToDateTime);
            dtTo.AddBinding(p => p.Enabled, chkTo, p => p.Checked);
        }
    }
}
