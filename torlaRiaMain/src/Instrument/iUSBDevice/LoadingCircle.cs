/*
 * A Windows Forms control that draws a ring of spokes turning while Active is on. Its timer ticks
 * every RotationSpeed milliseconds, steps progress one spoke around modulo the spoke count and
 * asks for a repaint. OnPaint then draws each spoke from the inner to the outer radius around the
 * control's centre, with the brightest spoke moving by one place per tick. Most setters repaint at
 * once, and NumberSpoke and RotationSpeed never fall below 1.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace torlaRia.Main.Instrument.iUSBDevice
{
    /// <summary>
    /// 读取数据时显示的旋转等待图标：NumberSpoke 根辐条，从 InnerCircleRadius 画到 OuterCircleRadius，
    /// Active 时每 RotationSpeed 毫秒转一格，颜色由 Color 逐条变淡。
    /// </summary>
    public class LoadingCircle : Control
    {
        private readonly Timer timer = new Timer();
        private int progress;
        private bool active;
        private Color color = Color.DarkGray;
        private int innerCircleRadius = 8;
        private int outerCircleRadius = 10;
        private int numberSpoke = 10;
        private int spokeThickness = 4;

        public LoadingCircle()
        {
            // UserPaint leaves all drawing to OnPaint, and ResizeRedraw repaints on resize so the
            // centre and scale follow the new size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            timer.Interval = 100;
            timer.Tick += Timer_Tick;
        }

        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                // The timer runs only while active, and Invalidate clears the spokes at once when
                // turned off, because OnPaint then draws nothing.
                timer.Enabled = value;
                Invalidate();
            }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; Invalidate(); }
        }

        public int InnerCircleRadius
        {
            get { return innerCircleRadius; }
            set { innerCircleRadius = value; Invalidate(); }
        }

        public int OuterCircleRadius
        {
            get { return outerCircleRadius; }
            set { outerCircleRadius = value; Invalidate(); }
        }

        public int NumberSpoke
        {
            get { return numberSpoke; }
            // Keeping at least 1 spoke guards the modulo in Timer_Tick and the divisions in
            // OnPaint against zero.
            set { numberSpoke = value > 0 ? value : 1; Invalidate(); }
        }

        public int SpokeThickness
        {
            get { return spokeThickness; }
            set { spokeThickness = value; Invalidate(); }
        }

        /// <summary>毫秒/格</summary>
        public int RotationSpeed
        {
            get { return timer.Interval; }
            set { timer.Interval = value > 0 ? value : 1; }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            progress = (progress + 1) % numberSpoke;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!active)
            {
                return;
            }
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // 半径大于控件时按控件大小缩放
            float scale = Math.Min(1f, Math.Min(Width, Height) / 2f / Math.Max(1, outerCircleRadius));
            PointF center = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < numberSpoke; i++)
            {
                // Spoke i is shifted by progress; with 10 spokes, progress 3 and i 9 give slot
                // (3+9)%10 = 2, that is 72 degrees.
                double angle = 2 * Math.PI * ((progress + i) % numberSpoke) / numberSpoke;
                // Integer math: with 10 spokes, i 0 gets alpha 25 and i 9 gets 255, so the
                // last-drawn spoke is fully opaque.
                int alpha = 255 * (i + 1) / numberSpoke;
                // Thickness uses the same scale but stays at least 1 pixel; e.g. 4 at scale 0.75
                // gives 3.
                using (Pen pen = new Pen(Color.FromArgb(alpha, color), Math.Max(1f, spokeThickness * scale)))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    e.Graphics.DrawLine(pen,
                        center.X + (float)(Math.Cos(angle) * innerCircleRadius * scale), center.Y + (float)(Math.Sin(angle) * innerCircleRadius * scale),
                        center.X + (float)(Math.Cos(angle) * outerCircleRadius * scale), center.Y + (float)(Math.Sin(angle) * outerCircleRadius * scale));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
