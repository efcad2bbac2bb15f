/*
 * Shows a time-value curve for one parameter as a WPF chart hosted inside a Windows Forms form,
 * and can return that chart as a bitmap. The data constructor makes sure a WPF Application exists
 * and places a ChartPreview in an ElementHost on panel1. It then at once copies the source points
 * into the chart and sets the chart's titles and vertical range. The designer gives the form zero
 * opacity, and GetBitmap fixes the plotter at 800 by 600 before taking the screenshot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Selbera.Domain.Collector;
using Microsoft.Research.DynamicDataDisplay;
using torlaRia.Main.Instrument;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Forms
{
    /// <summary>
    /// Display the Time-Value curve of the specified parameters.
    /// </summary>
    public partial class LoadCurve : Form
    {
        ObservableDataSource<System.Windows.Point> _source;
        ObservableDataSource<System.Windows.Point> _chartSource;

        string _name = string.Empty;
        string _unitName = string.Empty;

        System.Windows.Forms.Panel panel1;
        System.Windows.Forms.Integration.ElementHost elementHost = new System.Windows.Forms.Integration.ElementHost();

        public LoadCurve()
        {
            InitializeComponent();
        }

        public LoadCurve(ObservableDataSource<System.Windows.Point> source, string chartName, string unitName)
            : this()
        {
            // When no WPF Application exists yet, one is created; OnExplicitShutdown keeps it from
            // shutting down when WPF windows close.
            if (System.Windows.Application.Current == null)
            {
                new System.Windows.Application().ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;
            }

            _source = source;
            _name = chartName ?? string.Empty;
            _unitName = unitName ?? string.Empty;

            elementHost.Width = 800;
            elementHost.Height = 600;
            elementHost.Child = new ChartPreview();
            panel1.Controls.Add(elementHost);

            // Runs directly in the constructor, not from the form's Shown event, so the chart is
            // filled before the form is ever displayed.
            LoadCurve_Shown();
        }

        private void LoadCurve_Shown()
        {
            try
            {
                var chart = elementHost.Child as ChartPreview;
                ((ContentControl)chart.vaTitle).Content = _unitName;
                ((ContentControl)chart.plotterHeader).Content = string.Format(iResource.GetString("ChartView_ChartMultiHeader"), _name);
                ((ContentControl)chart.haTitle).Content = iResource.GetString("Time");
                // The points go into a separate source wired to the line graph; the caller's
                // source is only read.
                _chartSource = new ObservableDataSource<System.Windows.Point>();

                _chartSource.SetXYMapping(P => P);
                chart.plotter.AddLineGraph(_chartSource, 2, _name);
                _chartSource.AppendMany(_source.Collection);
                chart.plotter.FitToView();
                // Removes the last cursor-coordinate overlay from the plotter; if there is none,
                // Last throws and the catch below skips the remaining steps.
                chart.plotter.Children.Remove(chart.plotter.Children.ToList().Last(t => t is Microsoft.Research.DynamicDataDisplay.Charts.Navigation.CursorCoordinateGraph));

                var visible = chart.plotter.Visible;
                var list = _source.Collection.Select(t => t.Y);
                // An empty source makes Max throw, which the catch logs, leaving the view as
                // FitToView set it.
                var max = list.Max(); var min = list.Min();
                var delta = max - min;

                var viewport = chart.plotter.Viewport.Visible;


                // Pads the Y range by 10% on each side: min 10 and max 20 give delta 10, so Y
                // becomes 9 and height 12. A flat series (delta 0) keeps FitToView's range.
                if (delta > 0)
                {
                    visible.Y = min - 0.1*delta;
                    visible.Height = 1.2*delta;
                    chart.plotter.Visible = visible;
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

        }

        public Bitmap GetBitmap()
        {
            var chart = (elementHost.Child as ChartPreview);

            if (chart != null)
            {
                // Fixing the plotter size makes the captured image 800 by 600, matching the host,
                // whatever size the form has.
                chart.plotter.Width = 800;
                chart.plotter.Height = 600;
            }

            return (elementHost.Child as ChartPreview).GetScreenShot();
        }

    }
}
