/*
 * The dialog opens with the current name in a box the designer limits to 64 characters; callers
 * read the public name field after it closes.
 */
using System;
using System.Windows.Forms;
using torlaRia.Main.Resource;
namespace torlaRia.Main
{
    /// <summary>
    /// 修改仪表自定义名称的对话框。OK 关闭时 name 为输入的名称，Cancel 时 name 保持传入的名称。
    /// </summary>
    public partial class Rename : Form
    {
        public string name;

        public Rename(string name)
        {
            InitializeComponent();
            this.name = name;
            this.txtName.Text = name;
            this.Text = iResource.GetString("CustomName");
        }

        #region 事件

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The text is taken exactly as typed, so an empty name is accepted.
            this.name = this.txtName.Text;
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
