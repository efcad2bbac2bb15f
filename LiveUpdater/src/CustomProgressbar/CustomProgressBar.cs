using System.Drawing;
using System.Windows.Forms;

namespace CustomProgressbar
{
    /// <summary>
    /// A progress bar painted in its own BackColor and ForeColor.
    /// </summary>
    public class CustomProgressBar : ProgressBar
    {
        public CustomProgressBar()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            using (SolidBrush back = new SolidBrush(this.BackColor))
                e.Graphics.FillRectangle(back, rect);
            rect.Width = (int)(rect.Width * ((double)(this.Value - this.Minimum) / (this.Maximum - this.Minimum)));
            using (SolidBrush fore = new SolidBrush(this.ForeColor))
                e.Graphics.FillRectangle(fore, rect);
        }
    }
}
