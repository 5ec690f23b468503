// Stand-in for the licence library's windows (SelsaRen.Activation's ActivationUI, the About box, the trial
// notice and the activation dialog). They only show what the refusing ActivationManager reports: the
// unactivated trial. The activation dialog hands a key to the manager, which refuses it, and says so.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Activation
{
    /// <summary>The product name shown in the licence windows: the running program's product name.</summary>
    internal static class ProductSettings
    {
        public static string ProductDisplayName => Application.ProductName;
    }

    public static class ActivationUI
    {
        /// <summary>About box: product, version and the licence state of the given manager (none without a server).</summary>
        public static void ShowAbout(IWin32Window owner, ActivationManager activationManager)
        {
            var version = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version;
            var text = ProductSettings.ProductDisplayName + (version != null ? " " + version : "") + Environment.NewLine + Environment.NewLine
                + (activationManager == null ? "No SQL Server instance selected." : LicenceText(activationManager));
            using (var form = new LicenceForm("About " + ProductSettings.ProductDisplayName, text, "OK", null))
                form.ShowDialog(owner);
        }

        /// <summary>
        /// Trial notice shown before a server is worked on. True when the user goes on with the evaluation;
        /// false when declined or when the trial can no longer run.
        /// </summary>
        public static bool ShowTrialNotice(IWin32Window owner, ActivationManager activationManager, string message)
        {
            bool runnable = activationManager == null || activationManager.IsRunnable;
            var text = (message ?? ProductSettings.ProductDisplayName + " is not activated.") + Environment.NewLine + Environment.NewLine
                + (activationManager == null ? "" : LicenceText(activationManager)) + Environment.NewLine
                + (runnable ? "Evaluation mode shows the details of every 10th row only." : "The evaluation period has ended.");
            using (var form = new LicenceForm(ProductSettings.ProductDisplayName + " evaluation", text, runnable ? "Continue evaluation" : null, "Cancel"))
                return form.ShowDialog(owner) == DialogResult.OK && runnable;
        }

        internal static string LicenceText(ActivationManager manager)
        {
            return "SQL Server: " + (manager.ServerName ?? "(local)") + Environment.NewLine
                + "Activation status: " + manager.State + (manager.State == ActivationState.Activated ? "" : ", " + manager.TrialDaysLeft + " trial days left") + Environment.NewLine
                + "Licensed to: " + manager.RegistrationInformation + Environment.NewLine
                + "Hardware ID: " + manager.HardwareId;
        }
    }

    /// <summary>A plain dialog with a text and up to two buttons (OK / Cancel).</summary>
    internal class LicenceForm : Form
    {
        public LicenceForm(string caption, string text, string okText, string cancelText)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(440, 220);
            Label = new Label { Text = text, Location = new Point(12, 12), Size = new Size(416, 150), Name = "lblText" };
            Controls.Add(Label);
            int x = 428;
            foreach (var b in new[] { Tuple.Create(cancelText, DialogResult.Cancel), Tuple.Create(okText, DialogResult.OK) })
            {
                if (b.Item1 == null) continue;
                var button = new Button { Text = b.Item1, DialogResult = b.Item2, AutoSize = true, Name = "btn" + b.Item2 };
                button.Location = new Point(x - Math.Max(button.PreferredSize.Width, 90), 180);
                x = button.Left - 8;
                Controls.Add(button);
                if (b.Item2 == DialogResult.OK) AcceptButton = button; else CancelButton = button;
            }
        }

        public Label Label { get; }
    }
}

namespace SelsaRen.Activation.UI
{
    using ProductSettings = SelsaRen.Activation.ProductSettings;

    /// <summary>Activation dialog: shows the instance's licence state and hands a typed key to the manager, which refuses it.</summary>
    public static class ActivationForm
    {
        public static DialogResult Show(IWin32Window owner, ActivationManager activationManager, string activationKey, string serverName)
        {
            using (var form = new LicenceForm("Activate " + ProductSettings.ProductDisplayName + " on " + serverName,
                ActivationUI.LicenceText(activationManager), "Activate", "Close"))
            {
                form.Label.Height = 100;
                var key = new TextBox { Location = new Point(12, 140), Width = 416, Text = activationKey ?? "", Name = "txtKey" };
                form.Controls.Add(key);
                var result = form.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    activationManager.WriteActivationInformation(key.Text);
                    activationManager.Refresh();
                    if (activationManager.State != ActivationState.Activated)
                        MessageBox.Show(owner, "The activation key was not accepted. " + ProductSettings.ProductDisplayName
                            + " stays in evaluation mode.", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return result;
            }
        }
    }
}
