// Stand-in for Hardcodet.Wpf.TaskbarNotification.TaskbarIcon (the Hardcodet WPF NotifyIcon library, not served
// here): a notification-area icon declared in XAML. There is no notification area here, so the icon is an
// invisible element and a balloon tip is written to standard output. Only the members the callers use.
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.hardcodet.net/taskbar", "Hardcodet.Wpf.TaskbarNotification")]
[assembly: XmlnsPrefix("http://www.hardcodet.net/taskbar", "tb")]

namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        public static readonly DependencyProperty ToolTipTextProperty =
            DependencyProperty.Register("ToolTipText", typeof(string), typeof(TaskbarIcon), new PropertyMetadata(string.Empty));

        public TaskbarIcon()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>The text shown when the pointer rests on the icon.</summary>
        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        /// <summary>The icon shown in the notification area.</summary>
        public Icon Icon { get; set; }

        private bool disposed;

        /// <summary>Shows a balloon tip: here it is written to standard output as "[balloon] title: message".</summary>
        public void ShowBalloonTip(string title, string message, Icon customIcon)
        {
            if (disposed) return;
            Console.WriteLine("[balloon] {0}: {1}", title, message);
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
