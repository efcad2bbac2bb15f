using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace LanguageSelect
{
    /// <summary>
    /// The program's language: the supported languages come from the initialize file
    /// ([Langs] SUPPORT_LANGUAGES_NAME / SUPPORT_LANGUAGES_TEXT, comma-separated), the chosen one is kept in the
    /// language file ([Langs] Culture) and set as the UI culture of the starting thread.
    /// </summary>
    public static class SoftwareLangService
    {
        private static string langsInitializeFile;
        private static string languageFile;
        private static Color titleColor;
        private static List<string> names = new List<string>();
        private static List<string> texts = new List<string>();

        /// <summary>
        /// The culture name set by SetLanguage or chosen in the dialog.
        /// </summary>
        public static string CurrentLanguageName { get; private set; }

        /// <summary>
        /// True when more than one language is supported.
        /// </summary>
        public static bool IsMultiLangsSupport
        {
            get { return names.Count > 1; }
        }

        public static void Initialize(string langsInitializeFilePath, string languageFilePath, Color formTitleColor)
        {
            langsInitializeFile = langsInitializeFilePath;
            languageFile = languageFilePath;
            titleColor = formTitleColor;
            names = Split(IniFile.GetValue("Langs", "SUPPORT_LANGUAGES_NAME", langsInitializeFile));
            texts = Split(IniFile.GetValue("Langs", "SUPPORT_LANGUAGES_TEXT", langsInitializeFile));
            CurrentLanguageName = string.Empty;
        }

        /// <summary>
        /// Sets the language kept in the language file; when it is empty or not supported, the system's UI
        /// language when supported, else the first supported one, and keeps it in the language file.
        /// </summary>
        public static void SetLanguage()
        {
            string culture = IniFile.GetValue("Langs", "Culture", languageFile);
            if (!names.Contains(culture))
            {
                string system = CultureInfo.InstalledUICulture.Name;
                culture = names.Contains(system) ? system : names.FirstOrDefault() ?? string.Empty;
                IniFile.SetValue("Langs", "Culture", culture, languageFile);
            }
            CurrentLanguageName = culture;
            if (culture.Length > 0)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            }
        }

        /// <summary>
        /// Lets the user choose a supported language. Returns true when another language was chosen; it is
        /// kept in the language file and takes effect on the next start.
        /// </summary>
        public static bool ShowLanguageDialog()
        {
            using (Form form = new Form())
            using (ComboBox combo = new ComboBox())
            using (Button ok = new Button())
            using (Button cancel = new Button())
            {
                form.Text = "Language";
                form.ForeColor = titleColor;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ClientSize = new Size(260, 80);
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.SetBounds(10, 10, 240, 24);
                for (int i = 0; i < names.Count; i++)
                {
                    combo.Items.Add(i < texts.Count ? texts[i] : names[i]);
                }
                combo.SelectedIndex = names.IndexOf(CurrentLanguageName);
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(94, 45, 75, 25);
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(175, 45, 75, 25);
                form.Controls.AddRange(new Control[] { combo, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || combo.SelectedIndex < 0)
                {
                    return false;
                }
                return ChangeLanguage(names[combo.SelectedIndex]);
            }
        }

        /// <summary>
        /// Keeps the chosen language in the language file; true when it differs from the current one.
        /// </summary>
        internal static bool ChangeLanguage(string culture)
        {
            if (!names.Contains(culture) || culture == CurrentLanguageName)
            {
                return false;
            }
            IniFile.SetValue("Langs", "Culture", culture, languageFile);
            CurrentLanguageName = culture;
            return true;
        }

        private static List<string> Split(string list)
        {
            return list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
        }
    }
}
