/*
 * Lets the user drag the attached element with the left mouse button inside a Grid or Canvas
 * parent. Button down records the pointer position in the parent and the element's starting Canvas
 * Left/Top or Grid Margin, then captures the mouse. Each move while captured adds the pointer
 * delta to that start, and button up releases capture to end the drag. Other parents still get
 * capture, but moves change nothing.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ZigBeeDemo.Behaviors
{
    public class FrameworkElementMoveBehavior : Behavior<FrameworkElement>
    {
        private Point _beginPointForMouse;
        private Point _beginPointForCanvas;
        private Thickness _beginThicknessForGrid;

        public FrameworkElementMoveBehavior()
        {

        }

        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.MouseLeftButtonDown += new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonDown);
            this.AssociatedObject.MouseLeftButtonUp += new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonUp);
            this.AssociatedObject.MouseMove += new MouseEventHandler(AssociatedObject_MouseMove);
        }

        void AssociatedObject_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.AssociatedObject.IsMouseCaptured) return;

            // Positions are read relative to the parent, so the delta measures pointer travel
            // since the press no matter how far the element has moved.
            Point pt = e.GetPosition(this.AssociatedObject.Parent as UIElement);
            double dx = pt.X - _beginPointForMouse.X;
            double dy = pt.Y - _beginPointForMouse.Y;
            if (this.AssociatedObject.Parent is Grid)
            {
                Grid parent = this.AssociatedObject.Parent as Grid;

                // Picks the larger of ActualWidth and Width, skipping NaN; with Width unset (NaN)
                // the comparison is false and ActualWidth is used.
                double parentActualWidth = parent.ActualWidth > parent.Width ? double.IsNaN(parent.ActualWidth) ? parent.Width : parent.ActualWidth : double.IsNaN(parent.Width) ? parent.ActualWidth : parent.Width;
                double parentActualHeight = parent.ActualHeight > parent.Height ? double.IsNaN(parent.ActualHeight) ? parent.Height : parent.ActualHeight : double.IsNaN(parent.Height) ? parent.ActualHeight : parent.Height;

                // Out-of-bounds moves are dropped, not clamped, so the element keeps its last
                // position. For example, parent width 200, start Left 50 and dx 140 give 190 + 16
                // = 206 > 200, so the move is ignored.
                if (dx + _beginThicknessForGrid.Left < 0d || dy + _beginThicknessForGrid.Top < 0d ||
                    dx + _beginThicknessForGrid.Left + 16d > parentActualWidth || dy + _beginThicknessForGrid.Top + 16d > parentActualHeight)
                    return;
                // Left/Top move by the delta and Right/Bottom by its negation; for example, margin
                // 10,10,10,10 with dx 5, dy 0 becomes 15,10,5,10.
                this.AssociatedObject.Margin = new Thickness(dx + _beginThicknessForGrid.Left,
                    dy + _beginThicknessForGrid.Top,
                    _beginThicknessForGrid.Right - dx,
                    _beginThicknessForGrid.Bottom - dy);
            }
            else if (this.AssociatedObject.Parent is Canvas)
            {
                Canvas parent = this.AssociatedObject.Parent as Canvas;

                double parentActualWidth = parent.ActualWidth > parent.Width ? double.IsNaN(parent.ActualWidth) ? parent.Width : parent.ActualWidth : double.IsNaN(parent.Width) ? parent.ActualWidth : parent.Width;
                double parentActualHeight = parent.ActualHeight > parent.Height ? double.IsNaN(parent.ActualHeight) ? parent.Height : parent.ActualHeight : double.IsNaN(parent.Height) ? parent.ActualHeight : parent.Height;

                if (dx + _beginPointForCanvas.X < 0d || dy + _beginPointForCanvas.Y < 0d ||
                    dx + _beginPointForCanvas.X + 16d > parentActualWidth || dy + _beginPointForCanvas.Y + 16d > parentActualHeight)
                    return;

                Canvas.SetLeft(this.AssociatedObject, dx + _beginPointForCanvas.X);
                Canvas.SetTop(this.AssociatedObject, dy + _beginPointForCanvas.Y);
            }
        }

        void AssociatedObject_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // MouseMove checks IsMouseCaptured, so releasing capture here ends the drag.
            this.AssociatedObject.ReleaseMouseCapture();
        }

        void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.AssociatedObject.Parent is Canvas)
            {
                _beginPointForMouse = e.GetPosition(this.AssociatedObject.Parent as UIElement);
                _beginPointForCanvas = new Point(Canvas.GetLeft(this.AssociatedObject), Canvas.GetTop(this.AssociatedObject));
            }
            else if (this.AssociatedObject.Parent is Grid)
            {
                _beginPointForMouse = e.GetPosition(this.AssociatedObject.Parent as UIElement);
                _beginThicknessForGrid = this.AssociatedObject.Margin;
            }
            // Capture keeps MouseMove and MouseLeftButtonUp arriving even when a fast drag leaves
            // the element.
            this.AssociatedObject.CaptureMouse();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            // New delegates for the same target and method compare equal, so these lines remove
            // the handlers added in OnAttached.
            this.AssociatedObject.MouseLeftButtonDown -= new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonDown);
            this.AssociatedObject.MouseLeftButtonUp -= new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonUp);
            this.AssociatedObject.MouseMove -= new MouseEventHandler(AssociatedObject_MouseMove);
        }
    }
}
