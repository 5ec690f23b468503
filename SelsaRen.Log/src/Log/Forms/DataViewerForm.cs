/*
 * Takes one value in the constructor and, on Load, tries to decode it as an image before falling
 * back to text, then selects the matching navigation page. A string starting with "0x" is read as
 * hex digit pairs into bytes for Image.FromStream, and any other value is cast to a byte array.
 * Every exception from either attempt is swallowed and leads to the text page. Escape closes the
 * form through ProcessCmdKey.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors.Repository;

namespace SelsaRen.Log.Forms
{
    /// <summary>
    /// Shows one column value, as a picture when it decodes as an image and as read-only text
    /// otherwise.
    /// </summary>
    public class DataViewerForm : XtraForm
    {
        private IContainer components;
        private NavigationFrame dataNavigationFrame;
        private NavigationPage pageText;
        private MemoEdit txtText;
        private NavigationPage pageImage;
        private PictureEdit pbImage;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        /// <summary>
        /// Set only by the constructor and read once, when Load fires.
        /// </summary>
        private object m_value;

        public DataViewerForm(object value)
        {
            InitializeComponent();
            m_value = value;
        }

        private void DataViewerForm_Load(object sender, EventArgs e)
        {
            bool bImageLoaded = false;

            if (m_value is string)
            {
                string sValue = (string)m_value;
                if (sValue.StartsWith("0x", StringComparison.Ordinal))
                {
                    // For "0x4142", sHex is "4142", so NumberChars is 4 and the array holds 2
                    // bytes.
                    string sHex = sValue.Substring(2);
                    int NumberChars = sHex.Length;
                    // An odd digit count makes the last Substring(i, 2) throw, so "0xABC" falls
                    // back to text.
                    byte[] bytes = new byte[NumberChars / 2];

                    // The stream stays open because an image from Image.FromStream needs its
                    // stream for its lifetime.
                    MemoryStream ms = new MemoryStream();
                    try
                    {
                        // Each pass turns two hex digits into bytes[i / 2], so "FF08" gives 255
                        // then 8; a non-hex digit throws FormatException, which is caught below.
                        for (int i = 0; i < NumberChars; i += 2)
                            bytes[i / 2] = Convert.ToByte(sHex.Substring(i, 2), 16);

                        ms.Write(bytes, 0, bytes.Length);
                        // Rewinds to the first written byte, because Write leaves the position at
                        // the end and FromStream would see no data.
                        ms.Position = 0;
                        pbImage.Image = Image.FromStream(ms);
                        bImageLoaded = true;
                    }
                    catch
                    {
                    }
                }

                // A string without the prefix, or one that failed to decode, is shown as written,
                // prefix included.
                if (!bImageLoaded)
                    txtText.Text = sValue;
            }
            else
            {
                try
                {
                    // A value that is neither string nor byte[] fails the cast and is shown
                    // through ToString.
                    pbImage.Image = Image.FromStream(new MemoryStream((byte[])m_value));
                    bImageLoaded = true;
                }
                catch
                {
                }
                
                if (!bImageLoaded)
                    txtText.Text = m_value.ToString();
            }
            if (pbImage.Image != null)
                pbImage.Size = pbImage.Image.Size;

            // The designer preselects pageImage, so this line decides which page is shown.
            dataNavigationFrame.SelectedPage = (bImageLoaded ? pageImage : pageText);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Handled here so Escape closes the form even when the memo has focus.
            if (keyData == (Keys.Escape))
            {
                this.Close();
                // Returning true marks the key as handled so it goes no further.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Nests the navigation frame in the layout control, with the read-only memo on the text
        /// page and the read-only picture editor on the image page. Transitions are off, so the
        /// page switch made on Load is immediate.
        /// </summary>
        private void InitializeComponent()
        {
            dataNavigationFrame = new NavigationFrame();
            pageText = new NavigationPage();
            txtText = new MemoEdit();
            pageImage = new NavigationPage();
            pbImage = new PictureEdit();
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((ISupportInitialize)(dataNavigationFrame)).BeginInit();
            dataNavigationFrame.SuspendLayout();
            pageText.SuspendLayout();
            ((ISupportInitialize)(txtText.Properties)).BeginInit();
            pageImage.SuspendLayout();
            ((ISupportInitialize)(pbImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            SuspendLayout();
            // 
            // dataNavigationFrame
            // 
            dataNavigationFrame.Controls.Add(pageText);
            dataNavigationFrame.Controls.Add(pageImage);
            dataNavigationFrame.Location = new Point(12, 12);
            dataNavigationFrame.Name = "dataNavigationFrame";
            dataNavigationFrame.Pages.AddRange(new NavigationPageBase[] { pageText, pageImage });
            dataNavigationFrame.SelectedPage = pageImage;
            dataNavigationFrame.Size = new Size(473, 463);
            dataNavigationFrame.TabIndex = 0;
            dataNavigationFrame.Text = "navigationFrame1";
            dataNavigationFrame.TransitionAnimationProperties.FrameCount = 0;
            dataNavigationFrame.TransitionAnimationProperties.FrameInterval = 0;
            dataNavigationFrame.TransitionType = DevExpress.Utils.Animation.Transitions.None;
            // 
            // pageText
            // 
            pageText.Caption = "pageText";
            pageText.Controls.Add(txtText);
            pageText.Name = "pageText";
            pageText.Size = new Size(473, 463);
            // 
            // txtText
            // 
            txtText.Dock = DockStyle.Fill;
            txtText.Location = new Point(0, 0);
            txtText.Name = "txtText";
            txtText.Properties.ReadOnly = true;
            txtText.Properties.UseReadOnlyAppearance = false;
            txtText.Size = new Size(473, 463);
            txtText.TabIndex = 0;
            // 
            // pageImage
            // 
            pageImage.Controls.Add(pbImage);
            pageImage.Name = "pageImage";
            pageImage.Size = new Size(473, 463);
            // 
            // pbImage
            // 
            pbImage.Dock = DockStyle.Fill;
            pbImage.Location = new Point(0, 0);
            pbImage.Name = "pbImage";
            pbImage.Properties.AllowFocused = false;
            pbImage.Properties.ReadOnly = true;
            pbImage.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            pbImage.Size = new Size(473, 463);
            pbImage.TabIndex = 0;
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(dataNavigationFrame);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl.Root = layoutControlGroup1;
            layoutControl.Size = new Size(497, 487);
            layoutControl.TabIndex = 1;
            layoutControl.Text = "layoutControl1";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new Size(497, 487);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = dataNavigationFrame;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(477, 467);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // DataViewerForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(497, 487);
            Controls.Add(layoutControl);
            MinimumSize = new Size(250, 200);
            Name = "DataViewerForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Column data viewer";
            Load += DataViewerForm_Load;
            ((ISupportInitialize)(dataNavigationFrame)).EndInit();
            dataNavigationFrame.ResumeLayout(false);
            pageText.ResumeLayout(false);
            ((ISupportInitialize)(txtText.Properties)).EndInit();
            pageImage.ResumeLayout(false);
            ((ISupportInitialize)(pbImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ResumeLayout(false);
        }
    }
}
