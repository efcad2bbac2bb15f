using System;
using System.Windows.Forms;
using torlaRia.Main.Resource;
namespace torlaRia.Main
{
    /// <summary>
    /// 关于对话框：产品名称、版本号和版权信息均取自 GlobalParameters（程序集特性）。
    /// </summary>
    public partial class AboutProduct : Form
    {
        public AboutProduct()
        {
            InitializeComponent();
            this.Text = GlobalParameters.AssemblyTitle;
            this.lblProductName.Text = GlobalParameters.AssemblyTitle;
            // Same text as the version label of the main window.
            this.lblVersion.Text = iResource.GetString("Version") + ":" + GlobalParameters.SoftVersion;
            this.lblCopyright.Text = GlobalParameters.AssemblyCopyright;
        }
    }
}
