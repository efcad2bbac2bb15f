/*
 * The password prompt puts the typed text into Tag and closes with OK. Cancel closes through the
 * designer's CancelButton and leaves Tag unset.
 */
using System;
using System.Windows.Forms;
namespace torlaRia.Main
{
    /// <summary>
    /// 输入仪器密码的对话框。OK 关闭时 Tag 为输入的密码（字符串），由调用者交给仪器校验；
    /// displayPassword 为 true 时输入的字符可见，否则以密码字符显示。
    /// </summary>
    public partial class Password : Form
    {
        public Password(bool displayPassword)
        {
            InitializeComponent();
            this.txtPassword.UseSystemPasswordChar = !displayPassword;
            // With the IME disabled, keystrokes go straight into the box.
            this.txtPassword.ImeMode = ImeMode.Disable;
        }

        #region 事件

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Tag = this.txtPassword.Text;
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
