// Stand-in for the Blend SDK's Microsoft.Expression.Drawing (the ed: shapes Arc and Callout), not served by a package
// registry here: Arc draws a ring segment (angles in degrees, 0 at the top, clockwise); Callout is a bordered box.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Controls")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Media")]

namespace Microsoft.Expression.Shapes
{
    public class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register("StartAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty EndAngleProperty = DependencyProperty.Register("EndAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(90d, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ArcThicknessProperty = DependencyProperty.Register("ArcThickness", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double)GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        public double ArcThickness
        {
            get { return (double)GetValue(ArcThicknessProperty); }
            set { SetValue(ArcThicknessProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                double w = double.IsNaN(Width) ? ActualWidth : Width;
                double h = double.IsNaN(Height) ? ActualHeight : Height;
                Point c = new Point(w / 2, h / 2);
                double rx = w / 2, ry = h / 2;
                double t = Math.Min(ArcThickness, Math.Min(rx, ry));
                bool large = Math.Abs(EndAngle - StartAngle) > 180;
                StreamGeometry g = new StreamGeometry();
                using (StreamGeometryContext ctx = g.Open())
                {
                    ctx.BeginFigure(At(c, rx, ry, StartAngle), true, true);
                    // When EndAngle is exactly 360 degrees past StartAngle, both ends of the arc
                    // fall on the same point, and WPF draws no arc between equal points, so this
                    // stub shows nothing where the Blend SDK Arc draws a full ring.
                    ctx.ArcTo(At(c, rx, ry, EndAngle), new Size(rx, ry), 0, large, SweepDirection.Clockwise, true, false);
                    ctx.LineTo(At(c, rx - t, ry - t, EndAngle), true, false);
                    ctx.ArcTo(At(c, rx - t, ry - t, StartAngle), new Size(Math.Max(rx - t, 0), Math.Max(ry - t, 0)), 0, large, SweepDirection.Counterclockwise, true, false);
                }
                g.Freeze();
                return g;
            }
        }

        private static Point At(Point c, double rx, double ry, double angle)
        {
            double a = angle * Math.PI / 180;
            return new Point(c.X + rx * Math.Sin(a), c.Y - ry * Math.Cos(a));
        }
    }
}

namespace Microsoft.Expression.Media
{
    public enum CalloutStyle
    {
        Rectangle,
        RoundedRectangle,
        Oval,
        Cloud
    }
}

namespace Microsoft.Expression.Controls
{
    using Microsoft.Expression.Media;

    /// <summary>
    /// This stub only stores AnchorPoint and CalloutStyle and draws a plain bordered content box,
    /// while the Blend SDK Callout draws its outline in the chosen style with a tail pointing at
    /// AnchorPoint.
    /// </summary>
    public class Callout : ContentControl
    {
        public static readonly DependencyProperty AnchorPointProperty = DependencyProperty.Register("AnchorPoint", typeof(Point), typeof(Callout), new PropertyMetadata(new Point()));
        public static readonly DependencyProperty CalloutStyleProperty = DependencyProperty.Register("CalloutStyle", typeof(CalloutStyle), typeof(Callout), new PropertyMetadata(CalloutStyle.RoundedRectangle));

        public Callout()
        {
            BorderBrush = Brushes.Gray;
            BorderThickness = new Thickness(1);
        }

        public Point AnchorPoint
        {
            get { return (Point)GetValue(AnchorPointProperty); }
            set { SetValue(AnchorPointProperty, value); }
        }

        public CalloutStyle CalloutStyle
        {
            get { return (CalloutStyle)GetValue(CalloutStyleProperty); }
            set { SetValue(CalloutStyleProperty, value); }
        }
    }
}
