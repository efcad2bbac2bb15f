using System.Drawing;
using System.Windows.Forms;

namespace torlaRia.Main.Base
{
    /// <summary>
    /// A half-transparent layer that the DPG consoles bring to the front over their logger panel while it loads,
    /// and send to the back when done.
    /// </summary>
    public class MyOpaqueLayer : Control
    {
        /// <summary>Opacity of the layer, 0 (clear) to 255 (opaque).</summary>
        public int Alpha { get; set; } = 125;

        /// <summary>Whether the layer shows its loading mark (a blank placeholder here: no image is shipped).</summary>
        public bool IsShowLoadingImage { get; set; }

        /// <summary>Whether the layer lets its parent show through.</summary>
        public bool TransparentBG { get; set; } = true;

        public MyOpaqueLayer()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.Transparent;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color color = TransparentBG ? Color.FromArgb(Alpha, Color.White) : Color.White;
            using (SolidBrush brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            base.OnPaint(e);
        }
    }
}
