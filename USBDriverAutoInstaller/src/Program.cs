/*
 * Installs a USB driver for a device given by vendor and product ID, and returns 0 on success or a
 * nonzero code otherwise. Main first tries pnputil with a fixed INF and checks the device status.
 * Only if that does not leave the device started does it fall back to USBDriverAutoInstall,
 * choosing the overload by argument count. All work runs on one task that Main waits on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace USBDriverAutoInstaller
{
    internal class Program
    {
        /// <summary>
        ///     返回非0 失败
        ///     参数一 ：厂商VID
        ///     参数二 ：产品PID
        ///     参数三 ：驱动文件包路径
        ///     参数四 ：四个参数时为是否必须使用命令行，六个参数时为用户名
        ///     参数五 ：密码
        ///     参数六 ：是否必须使用命令行
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        static int Main(string[] args)
        {
            // Stays -1 for a wrong argument count or for any exception, such as an ID above 65535
            // failing ushort.Parse.
            int intReturnValue = -1;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //INF安装方式
                    if (!UseBatInstall(ushort.Parse(args[0]), ushort.Parse(args[1])))
                    {
                        if (args.Length == 4)
                        {
                            // bool.Parse accepts only "true" or "false" in any case; other text
                            // throws and yields -1.
                            intReturnValue = (int)USBDriverAuto.USBDriverAutoInstaller.USBDriverAutoInstall(int.Parse(args[0]), int.Parse(args[1]), args[2], bool.Parse(args[3]));
                        }
                        else if (args.Length == 6)
                        {
                            // With six arguments, args[3] and args[4] are the user name and
                            // password.
                            intReturnValue = (int)USBDriverAuto.USBDriverAutoInstaller.USBDriverAutoInstall(int.Parse(args[0]), int.Parse(args[1]), args[2], args[3], args[4], bool.Parse(args[5]));
                        }
                        else
                        {
                            intReturnValue = -1;
                        }
                    }
                    else
                        intReturnValue = 0;
                }
                catch (Exception ex)
                {
                    intReturnValue = -1;
                }
            }).Wait();
            return intReturnValue;
        }

        /// <summary>
        /// 使用pnputil安装INF驱动
        /// </summary>
        static bool UseBatInstall(ushort vid, ushort pid)
        {
            try
            {
                // Every "AutoTool" in the executable's directory becomes "Common", so
                // …\AutoTool\bin looks in …\Common\bin.
                var path = System.IO.Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName).Replace("AutoTool", "Common"), "TelveriaUSBDeviceV3.inf");
                if (!File.Exists(path))
                {
                    return false;
                }
                // Sysnative lets a 32-bit process on a 64-bit system reach the native System32
                // instead of the redirected folder.
                var pnputilpath = System.Environment.Is64BitOperatingSystem ? "C:\\Windows\\Sysnative\\pnputil.exe" : "C:\\Windows\\System32\\pnputil.exe";
                //必须以管理员模式执行
                Process processExec = new Process();
                processExec.StartInfo.FileName = pnputilpath;
                processExec.StartInfo.Arguments = "-i -a \"" + path + "\"";
                processExec.StartInfo.Verb = "runas";
                processExec.StartInfo.UseShellExecute = false;
                processExec.StartInfo.CreateNoWindow = true;
                processExec.Start();
                // The exit code is not read, so success is judged only by the device status.
                processExec.WaitForExit();
                var status = Selbera.Drivers.DriverInstaller.USBDriverInstaller.GetDeviceStatus(vid, pid);
                return status == Selbera.Drivers.DriverInstaller.USBDeviceStatus.Started;
            }
            catch (Exception ex)
            {
                // Any failure returns false, sending Main to the fallback installer.
                return false;
            }
        }
    }
}
