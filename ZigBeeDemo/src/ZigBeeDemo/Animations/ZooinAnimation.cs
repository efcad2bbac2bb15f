/*
 * Plays a zoom-in on an element. It first makes sure the element's RenderTransform is a
 * TransformGroup whose first child is a ScaleTransform. It then runs a storyboard that animates
 * that transform's ScaleX and ScaleY to 1 over TotalTime with an elastic ease, starting after
 * BeginTime. Both properties must be set before Begin, which reads them when it builds the
 * storyboard.
 */
using System;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows;

namespace ZigBeeDemo.Animations
{
    /// <summary>
    /// Zooms an element in from a scale of -1 to its full size (1) with an elastic easing.
    /// </summary>
    public class ZooinAnimation
    {
        /// <summary>
        /// Left at zero, the duration is zero and the scale jumps straight to 1 with no visible
        /// motion.
        /// </summary>
        private TimeSpan _totalTime = TimeSpan.Zero;

        public TimeSpan TotalTime
        {
            get { return _totalTime; }
            set { _totalTime = value; }
        }

        private TimeSpan? _BeginTime = null;

        public TimeSpan? BeginTime
        {
            get { return _BeginTime; }
            set { _BeginTime = value; }
        }

        public void Begin(FrameworkElement element)
        {
            // An existing TransformGroup is kept as it is, so its first child must be a
            // ScaleTransform for the property paths below to resolve.
            if (!(element.RenderTransform is TransformGroup))
            {
                TransformGroup transformGroup = new TransformGroup();

                // Starting at -1 on both axes shows the element flipped, and the scale passes
                // through 0 on its way to 1.
                transformGroup.Children.Add(new ScaleTransform() { CenterX = 0.5d, CenterY = 0.5, ScaleX = -1d, ScaleY = -1d });

                transformGroup.Children.Add(new SkewTransform());
                transformGroup.Children.Add(new RotateTransform());
                transformGroup.Children.Add(new TranslateTransform());

                element.RenderTransform = transformGroup;
            }

            Duration duration = new Duration(TotalTime);

            DoubleAnimation doubleAnimationX = new DoubleAnimation();
            doubleAnimationX.EasingFunction = new ElasticEase() { EasingMode = EasingMode.EaseInOut, Oscillations = 2, Springiness = 0.1 };
            doubleAnimationX.Duration = duration;
            // No From is set, so each run starts from the current scale; a second Begin on an
            // element already at 1 animates from 1 to 1.
            doubleAnimationX.To = 1d;

            Storyboard storyboard = new Storyboard();
            storyboard.Duration = duration;
            storyboard.BeginTime = BeginTime;
            storyboard.Children.Add(doubleAnimationX);
            Storyboard.SetTarget(doubleAnimationX, element);
            Storyboard.SetTargetProperty(doubleAnimationX, new PropertyPath("(UIElement.RenderTransform).Children[0].(ScaleTransform.ScaleX)"));
            // A second animation drives ScaleY so that both axes are animated.
            DoubleAnimation doubleAnimationY = doubleAnimationX.Clone();
            storyboard.Children.Add(doubleAnimationY);
            Storyboard.SetTarget(doubleAnimationY, element);
            Storyboard.SetTargetProperty(doubleAnimationY, new PropertyPath("(UIElement.RenderTransform).Children[0].(ScaleTransform.ScaleY)"));
            storyboard.Begin();
        }
    }
}
