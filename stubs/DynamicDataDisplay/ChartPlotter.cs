// Stand-in for DynamicDataDisplay (Microsoft.Research.DynamicDataDisplay: ChartPlotter and its axes, titles, cursor,
// line graphs and ObservableDataSource), not served by a package registry here. Only the members 014 and 006 use: the
// plotter keeps its line graphs and a visible data rectangle and draws each graph as a polyline in that rectangle.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.DataSources;

[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay")]
[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay.Charts")]
[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay.Charts.Navigation")]
[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay.DataSources")]

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>A chart: child elements (titles, cursor) laid over each other, and line graphs drawn in the Visible rectangle.</summary>
    [ContentProperty("Children")]
    public class ChartPlotter : ContentControl
    {
        private readonly List<LineGraph> graphs = new List<LineGraph>();
        private readonly GraphArea area;
        private readonly Grid grid = new Grid();
        private Rect visible = new Rect(0, 0, 1, 1);

        public ChartPlotter()
        {
            Legend = new Legend();
            Viewport = new Viewport2D(this);
            area = new GraphArea(this);
            grid.Children.Add(area);
            Content = grid;
            Children = new ObservableCollection<UIElement>();
            Children.CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.OldItems != null) foreach (UIElement item in e.OldItems) grid.Children.Remove(item);
                if (e.NewItems != null) foreach (UIElement item in e.NewItems) grid.Children.Add(item);
            };
        }

        /// <summary>The elements inside the plotter (titles, cursor), as XAML lists them.</summary>
        public ObservableCollection<UIElement> Children { get; private set; }

        public Viewport2D Viewport { get; private set; }

        public AxisBase VerticalAxis { get; set; }

        public AxisBase HorizontalAxis { get; set; }

        public Legend Legend { get; private set; }

        /// <summary>The data rectangle shown.</summary>
        public Rect Visible
        {
            get { return visible; }
            set { visible = value; area.InvalidateVisual(); }
        }

        internal void AddGraph(LineGraph graph)
        {
            graphs.Add(graph);
            graph.Changed += delegate { area.InvalidateVisual(); };
            area.InvalidateVisual();
        }

        /// <summary>Sets Visible to the bounds of all points of the line graphs.</summary>
        public void FitToView()
        {
            List<Point> all = graphs.SelectMany(g => g.GetPoints()).ToList();
            if (all.Count == 0) return;
            double minX = all.Min(p => p.X), maxX = all.Max(p => p.X);
            double minY = all.Min(p => p.Y), maxY = all.Max(p => p.Y);
            Visible = new Rect(minX, minY, Math.Max(maxX - minX, 1e-9), Math.Max(maxY - minY, 1e-9));
        }

        /// <summary>A picture of the plotter as it is laid out.</summary>
        public BitmapSource CreateScreenshot()
        {
            int w = Math.Max(1, (int)Math.Ceiling(ActualWidth));
            int h = Math.Max(1, (int)Math.Ceiling(ActualHeight));
            RenderTargetBitmap bitmap = new RenderTargetBitmap(w, h, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            return bitmap;
        }

        private class GraphArea : FrameworkElement
        {
            private readonly ChartPlotter plotter;

            public GraphArea(ChartPlotter plotter)
            {
                this.plotter = plotter;
            }

            protected override void OnRender(DrawingContext dc)
            {
                Rect v = plotter.visible;
                if (ActualWidth <= 0 || ActualHeight <= 0 || v.Width <= 0 || v.Height <= 0) return;
                foreach (LineGraph g in plotter.graphs)
                {
                    Pen pen = new Pen(g.Stroke, g.Thickness);
                    Point? last = null;
                    foreach (Point p in g.GetPoints())
                    {
                        Point s = new Point((p.X - v.X) / v.Width * ActualWidth, ActualHeight - (p.Y - v.Y) / v.Height * ActualHeight);
                        if (last.HasValue) dc.DrawLine(pen, last.Value, s);
                        last = s;
                    }
                }
            }
        }
    }

    /// <summary>The plotter's viewport: the data rectangle shown.</summary>
    public class Viewport2D
    {
        private readonly ChartPlotter plotter;

        internal Viewport2D(ChartPlotter plotter)
        {
            this.plotter = plotter;
        }

        public Rect Visible
        {
            get { return plotter.Visible; }
        }
    }

    public static class DoubleExtensions
    {
        public static bool IsNaN(this double d)
        {
            return double.IsNaN(d);
        }

        public static bool IsInfinite(this double d)
        {
            return double.IsInfinity(d);
        }
    }

    /// <summary>The legend of a plotter (its left offset).</summary>
    public class Legend
    {
        public double LegendLeft { get; set; }
    }

    /// <summary>A line graph: a data source drawn with a pen.</summary>
    public class LineGraph
    {
        private readonly IPointDataSource source;

        internal LineGraph(IPointDataSource source, double thickness)
        {
            this.source = source;
            Thickness = thickness;
            Stroke = Brushes.Blue;
            source.DataChanged += delegate { if (Changed != null) Changed(this, EventArgs.Empty); };
        }

        internal event EventHandler Changed;

        public double Thickness { get; private set; }

        public Brush Stroke { get; set; }

        internal IEnumerable<Point> GetPoints()
        {
            return source.GetPoints();
        }
    }

    public static class Plotter2DExtensions
    {
        /// <summary>
        /// The description argument is ignored in this stub and no legend entry is made, whereas
        /// DynamicDataDisplay's AddLineGraph shows the description in the plotter's legend.
        /// </summary>
        public static LineGraph AddLineGraph(this ChartPlotter plotter, IPointDataSource pointSource, double lineThickness, string description)
        {
            LineGraph graph = new LineGraph(pointSource, lineThickness);
            plotter.AddGraph(graph);
            return graph;
        }
    }

    public static class CollectionExtensions
    {
        public static void AddMany<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }

    /// <summary>The title above the chart.</summary>
    public class Header : ContentControl
    {
        public Header()
        {
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Top;
        }
    }

    /// <summary>The title beside the vertical axis.</summary>
    public class VerticalAxisTitle : ContentControl
    {
        public VerticalAxisTitle()
        {
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Center;
            LayoutTransform = new RotateTransform(-90);
        }
    }

    /// <summary>The title below the horizontal axis.</summary>
    public class HorizontalAxisTitle : ContentControl
    {
        public HorizontalAxisTitle()
        {
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Bottom;
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    public abstract class AxisBase : DependencyObject
    {
    }

    /// <summary>A numeric vertical axis: a value is its own chart coordinate.</summary>
    public class VerticalAxis : AxisBase
    {
        public double ConvertToDouble(double value)
        {
            return value;
        }
    }

    /// <summary>A date-time horizontal axis: a date's chart coordinate is its ticks / 10^10.</summary>
    public class HorizontalDateTimeAxis : AxisBase
    {
        public double ConvertToDouble(DateTime value)
        {
            return value.Ticks / 10000000000.0;
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts.Navigation
{
    /// <summary>The cursor label; XTextMapping turns an x coordinate into its text.</summary>
    public class CursorCoordinateGraph : FrameworkElement
    {
        /// <summary>
        /// This stub draws nothing and never calls XTextMapping, whereas DynamicDataDisplay's
        /// CursorCoordinateGraph follows the mouse with cursor lines and coordinate labels.
        /// </summary>
        public Func<double, string> XTextMapping { get; set; }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public interface IPointDataSource
    {
        event EventHandler DataChanged;

        IEnumerable<Point> GetPoints();
    }

    /// <summary>Points kept in an observable collection and mapped to chart points.</summary>
    public class ObservableDataSource<T> : IPointDataSource
    {
        private readonly ObservableCollection<T> collection = new ObservableCollection<T>();
        private Func<T, Point> mapping;

        public ObservableDataSource()
        {
            collection.CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (DataChanged != null) DataChanged(this, EventArgs.Empty);
            };
        }

        public event EventHandler DataChanged;

        public ObservableCollection<T> Collection
        {
            get { return collection; }
        }

        public void SetXYMapping(Func<T, Point> mapping)
        {
            this.mapping = mapping;
        }

        public void AppendMany(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }

        public IEnumerable<Point> GetPoints()
        {
            if (mapping == null) return Enumerable.Empty<Point>();
            return collection.Select(mapping);
        }
    }
}
