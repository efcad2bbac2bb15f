using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace LiveUpdater.Tests
{
    /// <summary>
    /// Opens UpdaterMain as the updater does and drives the handlers that its Designer and code wire
    /// to its buttons.
    /// </summary>
    public static class Updater
    {
        /// <summary>
        /// The argument 006 and 014 pass: Base64 of "key=value&amp;..." in the default encoding.
        /// </summary>
        public static string Argument(int pid, string fileName, string name, string version, string zipUrl, string iniUrl, string coverPath, string company)
        {
            List<string> pairs = new List<string>();
            pairs.Add("SoftWarePID=" + pid);
            pairs.Add("SoftWareFileName=" + fileName);
            pairs.Add("SoftWareName=" + name);
            pairs.Add("SoftWareVersion=" + version);
            pairs.Add("SoftWareUpdatePackURL=" + zipUrl);
            pairs.Add("SoftWareUpdateINIURL=" + iniUrl);
            pairs.Add("SoftWareCulture=" + Thread.CurrentThread.CurrentUICulture);
            pairs.Add("SoftWareCoverPath=" + coverPath);
            pairs.Add("SoftWareCompany=" + company);
            return Convert.ToBase64String(Encoding.Default.GetBytes(string.Join("&", pairs.ToArray())));
        }

        /// <summary>
        /// Takes the argument as LiveUpdater's Main does (decode, split into pairs,
        /// Constant.SetConstant) and opens the form; withoutCheck as Main gives it for UPDATEWITHOUTCHECK.
        /// </summary>
        public static UpdaterMain Open(string argument, bool withoutCheck = false)
        {
            string text = Encoding.Default.GetString(Convert.FromBase64String(argument));
            string[] sArray = text.Split(new char[2] { '&', '=' });
            Dictionary<string, string> argdic = new Dictionary<string, string>();
            for (int i = 0; i < sArray.Length; i = i + 2)
                argdic.Add(sArray[i], sArray[i + 1]);
            Constant.SetConstant(argdic);

            UpdaterMain form = new UpdaterMain(withoutCheck);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static void Click(UpdaterMain form, string handler)
        {
            MethodInfo method = typeof(UpdaterMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Clicks the handler that opens a file dialog, and in the dialog types the file name and
        /// presses Open, as a person does.
        /// </summary>
        public static void ClickAndChoose(UpdaterMain form, string handler, string fileName)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                List<Control> controls = new List<Control>();
                AddAll(dialog, controls);
                controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
            timer.Start();
            // Mono's dialog opens in its last folder or the Desktop and stops on a message box where that folder is missing.
            Get<OpenFileDialog>(form, "openFileDialog1").InitialDirectory = Path.GetDirectoryName(fileName);
            Click(form, handler);
            timer.Dispose();
        }

        static void AddAll(Control parent, List<Control> controls)
        {
            foreach (Control child in parent.Controls)
            {
                controls.Add(child);
                AddAll(child, controls);
            }
        }

        public static T Get<T>(UpdaterMain form, string field)
        {
            return (T)typeof(UpdaterMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        public static string Message(string id)
        {
            return MessageManager.GetMessage(id);
        }

        /// <summary>
        /// Pumps the form's messages until the condition holds or 20 s have passed.
        /// </summary>
        public static bool Pump(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>
        /// Writes a zip of the given files (name, content); names may hold '/' for subfolders.
        /// </summary>
        public static void Zip(string zipFile, params string[] nameAndContent)
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipFile)))
            {
                for (int i = 0; i < nameAndContent.Length; i += 2)
                {
                    zip.PutNextEntry(new ZipEntry(nameAndContent[i]));
                    byte[] data = Encoding.UTF8.GetBytes(nameAndContent[i + 1]);
                    zip.Write(data, 0, data.Length);
                }
            }
        }

        public static string ProductInfo(string name, string version)
        {
            return string.Format("[ProductInfo]\r\nName={0}\r\nVersion={1}\r\n", name, version);
        }
    }
}
