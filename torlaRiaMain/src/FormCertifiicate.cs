/*
 * Lets the user view and change the default output directory and the spreadsheet lock and text
 * options. The constructor fills the controls from the profile file and from GlobalParameters. The
 * directory buttons can pick a folder, reset it, open it in the shell, or delete its .xls files.
 * Apply checks the password, creates the directory if it is missing, and writes four keys to the
 * "Globalization" section of the profile. OK runs the same check, then reuses Apply and closes the
 * dialog with an OK result.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main.Resource;
using System.IO;
namespace torlaRia.Main
{
    public partial class FormCertifiicate : Form
    {
        public FormCertifiicate()
        {
            InitializeComponent();

            // A missing or empty saved directory falls back to the my-documents path, which is
            // written back at once so that later reads find a value.
            string tmpPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (string.IsNullOrEmpty(tmpPath))
            {
                this.txtDefaultDir.Text = GlobalParameters.SoftwareMyDocumentsDirectoryPath;
                iProfile.SetValue("Globalization", "DefaultDirectory", this.txtDefaultDir.Text, GlobalParameters.ProfileFilePath);
            }
            else
            {
                this.txtDefaultDir.Text = tmpPath;
            }
            // Setting Checked fires cbLock_CheckedChanged only when the value changes, so the
            // password controls follow the lock flag when it differs from the designer state.
            this.cbLock.Checked = GlobalParameters.IsLockExcel;
            // The designer checks radioButton1, so radioButton1 stays selected unless IsTextExcel
            // is true.
            this.radioButton2.Checked = GlobalParameters.IsTextExcel;
            // Disabling the IME stops input-method composition in the password box.
            this.tbpassword.ImeMode = ImeMode.Disable;
            this.tbpassword.Text = GlobalParameters.LockExcelPassWord;
            this.cbDisplayPassword.Text = iResource.GetString("DisplayPassword");
        }


        #region 事件

        /// <summary>
        /// 修改目录按钮单击事件.
        /// </summary>
        private void btnModifyDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = iResource.GetString("MESSAGE_I_DIRECTORY_SELECT");
            fbd.ShowNewFolderButton = true;
            // Only an existing folder is preselected; otherwise the dialog opens at its own
            // default location.
            if (Directory.Exists(this.txtDefaultDir.Text))
            {
                fbd.SelectedPath = this.txtDefaultDir.Text;
            }
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.txtDefaultDir.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// 设置为默认目录按钮单击事件.
        /// </summary>
        private void btnResetDir_Click(object sender, EventArgs e)
        {
            this.txtDefaultDir.Text = GlobalParameters.SoftwareMyDocumentsDirectoryPath;
        }

        /// <summary>
        /// 管理默认目录按钮单击事件.
        /// </summary>
        private void btnManageDir_Click(object sender, EventArgs e)
        {
            try
            {
                // The folder is created if missing before the shell opens it. A failure in either
                // step is logged and reported as an invalid directory.
                if (!Directory.Exists(this.txtDefaultDir.Text))
                {
                    Directory.CreateDirectory(this.txtDefaultDir.Text);
                }
                System.Diagnostics.Process.Start(this.txtDefaultDir.Text);
            }
            catch (Exception q)
            {
                LogWrapper.Exception(q);
                MessageBox.Show(iResource.GetString("MESSAGE_I_DIRECTORY_INVALID"),
                    iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// After a Yes confirmation, deletes files in the top level of the directory whose names
        /// end with ".xls". GetFiles does not recurse, and the suffix test is case-sensitive, so
        /// "a.xls" is deleted while "b.XLS" and "c.xlsx" are kept.
        /// </summary>
        private void btnClearDir_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MESSAGE_I_DIRECTORY_CLEAR"),
            iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                if (Directory.Exists(this.txtDefaultDir.Text))
                {
                    try
                    {
                        string[] paths = Directory.GetFiles(this.txtDefaultDir.Text);
                        foreach (string path in paths)
                        {
                            if (path.EndsWith(".xls"))
                            {
                                File.Delete(path);
                            }
                        }

                        // If any delete throws, the loop stops and the failure message is shown,
                        // but files already deleted stay deleted.
                        MessageBox.Show(iResource.GetString("MESSAGE_I_DIRECTORY_CLEAR_SUCCEEDED"),
                            iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch
                    {
                        MessageBox.Show(iResource.GetString("MESSAGE_I_DIRECTORY_CLEAR_FAILED"),
                            iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MESSAGE_I_DIRECTORY_INVALID"),
                         iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only password is rejected only while locking is enabled; with
            // locking off, any password text is stored.
            if (string.IsNullOrEmpty(tbpassword.Text.Trim()) && cbLock.Checked)
            {
                MessageBox.Show(iResource.GetString("Password_Not_Correct"),
                  iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                if (!Directory.Exists(this.txtDefaultDir.Text))
                {
                    Directory.CreateDirectory(this.txtDefaultDir.Text);
                }
                // Booleans are stored as "1" or "0" and the password is stored trimmed. If
                // creating the directory throws, none of these keys are written.
                iProfile.SetValue("Globalization", "DefaultDirectory", this.txtDefaultDir.Text, GlobalParameters.ProfileFilePath);
                iProfile.SetValue("Globalization", "ProtectExcel", cbLock.Checked ? "1" : "0", GlobalParameters.ProfileFilePath);
                iProfile.SetValue("Globalization", "IsTextExcel", this.radioButton2.Checked ? "1" : "0", GlobalParameters.ProfileFilePath);
                iProfile.SetValue("Globalization", "ProtectExcelPassword", tbpassword.Text.Trim(), GlobalParameters.ProfileFilePath);
            }
            catch
            {
                MessageBox.Show(iResource.GetString("MESSAGE_I_DIRECTORY_INVALID"),
                    iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The check is repeated here because Apply's own early return would not stop the next
            // line from closing the dialog.
            if (string.IsNullOrEmpty(tbpassword.Text.Trim()) && cbLock.Checked)
            {
                MessageBox.Show(iResource.GetString("Password_Not_Correct"),
                  iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.btnApply_Click(sender, e);
            // Setting DialogResult closes the form when it was shown with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }


        #endregion

        private void cbDisplayPassword_CheckedChanged(object sender, EventArgs e)
        {
            // '\0' turns masking off and shows the text plainly; otherwise each character is shown
            // as '*'.
            tbpassword.PasswordChar = (sender as CheckBox).Checked ? '\0' : '*';
        }

        private void cbLock_CheckedChanged(object sender, EventArgs e)
        {
            // The password label, box and reveal checkbox are visible only while locking is
            // checked.
            label1.Visible = (sender as CheckBox).Checked;
            tbpassword.Visible = (sender as CheckBox).Checked;
            cbDisplayPassword.Visible = (sender as CheckBox).Checked;
        }



    }



}
