/*
 * Lets only one copy of the application start: a named mutex is created at startup, and when it
 * already exists the new process shuts down instead of running the normal WPF startup.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace UpdateWMDToHID
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        Mutex mutex;

        protected override void OnStartup(StartupEventArgs e)
        {
            bool noUse;
            // The out value is true only when this call created the mutex, which is named after
            // the assembly's full name.
            mutex = new Mutex(true, Assembly.GetExecutingAssembly().FullName, out noUse);//创建一个互斥(防止软件多开)
            if (!noUse)
            {
                Application.Current.Shutdown();                                             //如果软件已打开一个，则退出软件
            }
            else
            {
                try
                {
                    base.OnStartup(e);
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
        }
    }
}
