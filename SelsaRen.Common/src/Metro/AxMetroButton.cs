using System.Drawing;
using DevExpress.XtraEditors;

namespace SelsaRen.Common.Metro
{
    /// <summary>A flat command button that can show an image before its text.</summary>
    public class AxMetroButton : SimpleButton
    {
        private bool m_showImage;
        private Image m_titleImage;
        private bool m_dark;

        public bool ShowImage
        {
            get { return m_showImage; }
            set { m_showImage = value; ImageOptions.Image = value ? m_titleImage : null; }
        }

        public Image TitleImage
        {
            get { return m_titleImage; }
            set { m_titleImage = value; ImageOptions.Image = m_showImage ? value : null; }
        }

        /// <summary>Light text on a dark button, for dark panels; otherwise the usual button colours.</summary>
        public bool UseDarkColorScheme
        {
            get { return m_dark; }
            set
            {
                m_dark = value;
                BackColor = value ? Color.FromArgb(43, 87, 154) : SystemColors.Control;
                ForeColor = value ? Color.White : SystemColors.ControlText;
            }
        }
    }
}
