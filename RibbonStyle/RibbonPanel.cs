using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RibbonStyle
{
    /// <summary>
    /// Ribbon panel: a panel filled with BaseColor (BaseColorOn while the mouse is over it) at the given
    /// Opacity, with its Caption written along the bottom edge. Speed is the fade speed of the designers.
    /// </summary>
    public class RibbonPanel : Panel
    {
        private Color _baseColor = Color.FromArgb(215, 227, 242);
        private Color _baseColorOn = Color.FromArgb(215, 227, 242);
        private string _caption = "";
        private byte _opacity = 255;
        private bool _over;

        public RibbonPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Speed = 8;
        }

        public Color BaseColor
        {
            get { return _baseColor; }
            set { _baseColor = value; Invalidate(); }
        }

        public Color BaseColorOn
        {
            get { return _baseColorOn; }
            set { _baseColorOn = value; Invalidate(); }
        }

        [Localizable(true)]
        public string Caption
        {
            get { return _caption; }
            set { _caption = value ?? ""; Invalidate(); }
        }

        public byte Opacity
        {
            get { return _opacity; }
            set { _opacity = value; Invalidate(); }
        }

        public byte Speed { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            _over = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _over = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color color = _over ? _baseColorOn : _baseColor;
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(_opacity, color)))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (_caption.Length > 0)
            {
                TextRenderer.DrawText(e.Graphics, _caption, Font, new Rectangle(0, Height - Font.Height - 2, Width, Font.Height + 2), ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            base.OnPaint(e);
        }
    }

    /// <summary>A group of ribbon buttons on a tab page.</summary>
    public class TabPanel : RibbonPanel
    {
    }

    /// <summary>A page shown by a TabPageSwitcher when the tab that names it is selected.</summary>
    public class TabStripPage : RibbonPanel
    {
    }
}
