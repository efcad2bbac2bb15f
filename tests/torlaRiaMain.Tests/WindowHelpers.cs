using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Xunit;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// What the console tests do to a window as a person would, and read back from it: its messages run until a
    /// result shows, its dialogs answered, its controls and list rows read, a handler or field reached by name, an
    /// exported workbook opened.
    /// </summary>
    internal static class WindowHelpers
    {
        /// <summary>
        /// Until done: runs the window's messages (the consoles' workers show their results through Invoke), or only
        /// waits where messages is false (a worker that sets the controls itself, which Mono's windowing does not take
        /// from two threads at once). A message box a worker shows meanwhile (its read failed) is closed by Answer, and
        /// fails the test with its text.
        /// </summary>
        public static void Pump(Func<bool> done, int milliseconds = 20000, bool messages = true)
        {
            Stopwatch watch = Stopwatch.StartNew();
            Answer(() =>
            {
                while (!done() && watch.ElapsedMilliseconds < milliseconds)
                {
                    if (messages)
                        Application.DoEvents();
                    Thread.Sleep(10);
                }
            });
            Assert.True(done());
        }

        /// <summary>
        /// Answers the dialogs the next action opens, in order: each is filled in by its set (if any), then the
        /// button with that text is pressed, as a person does.
        /// </summary>
        public static void Answer(Action action, params object[] buttonsAndSets)
        {
            Queue<object> answers = new Queue<object>(buttonsAndSets);
            HashSet<Form> answered = new HashSet<Form>();
            List<string> unanswered = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
                    if (dialog == null)
                        return;
                    answered.Add(dialog);
                    string button = answers.Count > 0 ? (string)answers.Dequeue() : null;
                    if (answers.Count > 0 && answers.Peek() is Action<Form>)
                        ((Action<Form>)answers.Dequeue())(dialog);
                    Button press = All(dialog).OfType<Button>().FirstOrDefault(b => b.Text == button);
                    if (press != null)
                        press.PerformClick();
                    else
                    {
                        // A dialog with no answer for it would wait for ever: it is closed, and the test fails with its text.
                        unanswered.Add(string.Join(" | ", new[] { dialog.Text }.Concat(All(dialog).Select(c => c.Text)).Where(t => t != "")));
                        dialog.Close();
                    }
                };
                timer.Start();
                action();
            }
            Assert.Empty(unanswered);
            Assert.Empty(answers);
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in All(child))
                    yield return grandchild;
            }
        }

        /// <summary>
        /// The control of window by its name: the window's field of that name, else a search of its controls (which
        /// misses a control while a console's worker moves it between its panels).
        /// </summary>
        public static T Find<T>(Control window, string name) where T : Control
        {
            FieldInfo field = window.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return field != null && field.GetValue(window) is T control ? control : (T)window.Controls.Find(name, true).Single();
        }

        /// <summary>A file dialog's file name box (Mono's dialogs type the name into an editable combo box).</summary>
        public static ComboBox FileName(Form dialog)
        {
            return All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
        }

        /// <summary>
        /// The answer's set that picks folder in a folder dialog's tree, as a person clicks it. Mono's dialog browses from
        /// the Desktop, so folder lies there; the folder a console's code preset outside it is dropped once the tree takes
        /// the focus and selects its root.
        /// </summary>
        public static Action<Form> PickFolder(string folder)
        {
            return dialog =>
            {
                TreeView folders = All(dialog).OfType<TreeView>().Single();
                folders.GetType().GetProperty("SelectedPath").SetValue(folders, folder);
            };
        }

        public static string[] Texts(ListViewItem item)
        {
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        /// <summary>The method of target's class by its name and number of parameters, public or not, called.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static IWorkbook Workbook(string path)
        {
            using (FileStream stream = File.OpenRead(path))
                return WorkbookFactory.Create(stream);
        }
    }
}
