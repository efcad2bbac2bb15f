/*
 * Shows logged pressure readings as a line chart, with time on the x-axis and pressure on the
 * y-axis of an inset rectangle. The constructor keeps the points, titles the window from the
 * instrument and hooks the panel's paint handler. All drawing happens in that handler, which
 * rescales from the stored list on every repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// The pressure-time curve of a gauge's downloaded data-logger rows (DPG2/DPG3 data logging, "Chart").
    /// </summary>
    public class DPG2Curve : Form
    {
        private readonly List<PressureData> points;
        private readonly Panel plot = new Panel();

        public DPG2Curve(List<PressureData> points, iInstrument instrument)
        {
            // A null list becomes empty, so painting simply draws nothing.
            this.points = points ?? new List<PressureData>();
            Text = string.Format("{0} {1} {2}", iResource.GetString("Pressure"), instrument.Model, instrument.SerialNumber);
            ClientSize = new Size(809, 609);
            StartPosition = FormStartPosition.CenterParent;
            plot.Dock = DockStyle.Fill;
            plot.BackColor = Color.White;
            plot.Paint += Plot_Paint;
            // A Panel repaints only newly exposed areas on resize, so the whole curve is
            // invalidated to rescale it.
            plot.Resize += (s, e) => plot.Invalidate();
            Controls.Add(plot);
        }

        /// <summary>
        /// Pressure over time, scaled to the panel, with the extremes and the first and last times as labels.
        /// </summary>
        private void Plot_Paint(object sender, PaintEventArgs e)
        {
            if (points.Count == 0)
                return;
            // Margins leave 60 pixels at left for pressure labels and 40 at bottom for time
            // labels.
            Rectangle area = new Rectangle(60, 20, plot.Width - 80, plot.Height - 60);
            double min = points.Min(p => (double)p.Pressure), max = points.Max(p => (double)p.Pressure);
            // The first and last points set the time range. The span is at least one tick, so a
            // single point or equal times lands at area.Left instead of dividing by zero.
            long start = points[0].DateTime.Ticks, span = Math.Max(1, points[points.Count - 1].DateTime.Ticks - start);
            // A flat series uses height 1, which puts every point on the bottom edge.
            double height = max > min ? max - min : 1;
            // For example, with min 100 and max 200, a pressure of 150 plots halfway up.
            PointF[] line = points.Select(p => new PointF(
                area.Left + (float)((p.DateTime.Ticks - start) * (double)area.Width / span),
                area.Bottom - (float)((p.Pressure - min) * area.Height / height))).ToArray();
            e.Graphics.DrawRectangle(Pens.Gray, area);
            // DrawLines needs two or more points, so a single reading is drawn as a dot.
            if (line.Length > 1)
                e.Graphics.DrawLines(Pens.Blue, line);
            else
                e.Graphics.FillEllipse(Brushes.Blue, line[0].X - 2, line[0].Y - 2, 4, 4);
            e.Graphics.DrawString(max.ToString(), Font, Brushes.Black, 2, area.Top);
            e.Graphics.DrawString(min.ToString(), Font, Brushes.Black, 2, area.Bottom - Font.Height);
            e.Graphics.DrawString(points[0].DateTime.ToString(), Font, Brushes.Black, area.Left, area.Bottom + 4);
            string last = points[points.Count - 1].DateTime.ToString();
            e.Graphics.DrawString(last, Font, Brushes.Black, area.Right - e.Graphics.MeasureString(last, Font).Width, area.Bottom + 4);
        }
    }
}
