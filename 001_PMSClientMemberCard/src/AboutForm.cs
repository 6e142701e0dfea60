/*
 * Shows a fixed-size about dialog that fills its name label with the product name and its version
 * label with the assembly version.
 */
using System.Windows.Forms;

namespace PMS.Client.MemberCard
{
    /// <summary>
    /// 关于
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            this.InitializeComponent();

            this.nameLbl.Text = this.ProductName;
            this.versionLbl.Text = "版本 " + typeof(AboutForm).Assembly.GetName().Version;
        }
    }
}
