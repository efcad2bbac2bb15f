using System;
using System.Drawing;
using System.Windows.Forms;

namespace RibbonStyle
{
    /// <summary>
    /// Ribbon button: a flat button whose background image follows the mouse (img normal, img_on hovered,
    /// img_click pressed); Image stays the button's icon. The Info* members carry the tool-tip text of the
    /// designers.
    /// </summary>
    public class RibbonButton : Button
    {
        private Image _img;
        private Image _img_on;
        private Image _img_click;
        private Image _img_back;
        private bool _over;
        private bool _down;

        public RibbonButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackgroundImageLayout = ImageLayout.Stretch;
            TextImageRelation = TextImageRelation.ImageAboveText;
            InfoColor = Color.FromArgb(201, 217, 239);
        }

        /// <summary>Background in the normal state.</summary>
        public Image img
        {
            get { return _img; }
            set { _img = value; UpdateBackground(); }
        }

        /// <summary>Background while the mouse is over the button.</summary>
        public Image img_on
        {
            get { return _img_on; }
            set { _img_on = value; UpdateBackground(); }
        }

        /// <summary>Background while the button is pressed.</summary>
        public Image img_click
        {
            get { return _img_click; }
            set { _img_click = value; UpdateBackground(); }
        }

        /// <summary>Background drawn behind img (kept for the designers).</summary>
        public Image img_back
        {
            get { return _img_back; }
            set { _img_back = value; UpdateBackground(); }
        }

        public string filename { get; set; }

        public string folder { get; set; }

        public Color InfoColor { get; set; }

        public string InfoTitle { get; set; }

        public string InfoComment { get; set; }

        public string InfoImage { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            _over = true;
            UpdateBackground();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _over = false;
            _down = false;
            UpdateBackground();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            if (mevent.Button == MouseButtons.Left)
            {
                _down = true;
                UpdateBackground();
            }
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            _down = false;
            UpdateBackground();
            base.OnMouseUp(mevent);
        }

        private void UpdateBackground()
        {
            Image image = _img ?? _img_back;
            if (_down && _img_click != null)
            {
                image = _img_click;
            }
            else if (_over && _img_on != null)
            {
                image = _img_on;
            }
            BackgroundImage = image;
        }
    }
}
