/*
 * Draws logged pressure readings as a line inside a plot box inset 60 pixels left, 20 top, 20
 * right and 40 bottom. The y axis spans the lowest to the highest pressure. The x axis spaces
 * points evenly by index, not by their timestamps. The labels take the unit and start time from
 * the first point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 记录曲线: the pressure of a DPG's logged records over time, drawn as a line.
    /// </summary>
    public class Curve : Form
    {
        private readonly List<PressureData> points;

        public Curve(List<PressureData> points, iInstrument instrument)
        {
            this.points = points;
            Text = string.Format("{0} ({1})", instrument.Model, instrument.SerialNumber);
            ClientSize = new Size(800, 480);
            BackColor = Color.White;
            StartPosition = FormStartPosition.CenterParent;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle area = new Rectangle(60, 20, ClientSize.Width - 80, ClientSize.Height - 60);
            e.Graphics.DrawRectangle(Pens.Gray, area);
            // With no readings, only the empty frame is drawn.
            if (points.Count == 0)
                return;
            float low = points.Min(p => p.Pressure), high = points.Max(p => p.Pressure);
            // Flat data is widened by 1 each way so high minus low is never zero; if every reading
            // is 5.0, the range becomes 4 to 6 and the line sits mid-height.
            if (high == low)
            {
                high += 1;
                low -= 1;
            }
            e.Graphics.DrawString(string.Format("{0} {1}", high, points[0].Unit), Font, Brushes.Black, 2, area.Top);
            e.Graphics.DrawString(string.Format("{0} {1}", low, points[0].Unit), Font, Brushes.Black, 2, area.Bottom - Font.Height);
            e.Graphics.DrawString(points[0].DateTime.ToString(), Font, Brushes.Black, area.Left, area.Bottom + 4);
            PointF[] line = new PointF[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                // With 3 points and a width of 700, the x offsets are 0, 350 and 700; a single
                // point sits at the left edge, which avoids dividing by zero.
                float x = area.Left + (points.Count == 1 ? 0 : area.Width * i / (float)(points.Count - 1));
                float y = area.Bottom - area.Height * (points[i].Pressure - low) / (high - low);
                line[i] = new PointF(x, y);
            }
            // DrawLines needs at least two points, so a lone reading is drawn as a 4-pixel dot.
            if (line.Length > 1)
                e.Graphics.DrawLines(Pens.Blue, line);
            else
                e.Graphics.FillEllipse(Brushes.Blue, line[0].X - 2, line[0].Y - 2, 4, 4);
        }
    }
}
