/*
 * Draws a heading by hand in OnPaint: the image, then the title, then a line across the remaining
 * width. All three are centred vertically in the space left after the optional top and bottom
 * margins. Every property setter goes through Changed, which resizes the control when its height
 * follows its content and then repaints.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>A section heading: an optional image, the title and a line to the right edge.</summary>
    public class GroupTitle : XtraUserControl
    {
        const int Spacing = 8;
        string m_title = string.Empty;
        Image m_image;
        bool m_topSpacing, m_bottomSpacing;

        public GroupTitle()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
            TabStop = false;
            // Set before any image or spacing exists, so the first height is the font height plus
            // 6.
            Height = PreferredHeight;
        }

        public string Title { get => m_title; set { m_title = value ?? string.Empty; Changed(); } }
        public Image Image { get => m_image; set { m_image = value; Changed(); } }
        /// <summary>Leaves room above the title, to part it from what comes before.</summary>
        public bool TopSpacing { get => m_topSpacing; set { m_topSpacing = value; Changed(); } }
        public bool BottomSpacing { get => m_bottomSpacing; set { m_bottomSpacing = value; Changed(); } }

        Font TitleFont => Appearance.Options.UseFont && Appearance.Font != null ? Appearance.Font : Font;

        /// <summary>
        /// Example: a 13-pixel font, a 16-pixel image and TopSpacing give max(13, 16) + 6 + 8 = 30
        /// pixels.
        /// </summary>
        int PreferredHeight => System.Math.Max(TitleFont.Height, m_image?.Height ?? 0) + 6 + (m_topSpacing ? Spacing : 0) + (m_bottomSpacing ? Spacing : 0);

        public override Size GetPreferredSize(Size proposedSize) => new Size(proposedSize.Width > 0 ? proposedSize.Width : Width, PreferredHeight);

        void Changed()
        {
            // Only an auto-sized control, or one docked at the top or bottom, takes the new
            // height; otherwise the height set by the layout is kept.
            if (AutoSize || Dock == DockStyle.Top || Dock == DockStyle.Bottom)
                Height = PreferredHeight;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int top = m_topSpacing ? Spacing : 0;
            int height = Height - top - (m_bottomSpacing ? Spacing : 0);
            int x = Padding.Left;
            if (m_image != null)
            {
                e.Graphics.DrawImage(m_image, x, top + (height - m_image.Height) / 2, m_image.Width, m_image.Height);
                x += m_image.Width + 4;
            }
            Size text = TextRenderer.MeasureText(e.Graphics, m_title, TitleFont);
            TextRenderer.DrawText(e.Graphics, m_title, TitleFont, new Point(x, top + (height - text.Height) / 2), ForeColor);
            x += text.Width + 4;
            int y = top + height / 2;
            // The line starts 4 pixels after the text and is drawn only when that point lies left
            // of the right padding.
            if (x < Width - Padding.Right)
                using (var pen = new Pen(SystemColors.ControlDark))
                    e.Graphics.DrawLine(pen, x, y, Width - Padding.Right - 1, y);
        }
    }
}
