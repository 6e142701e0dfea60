/*
 * Asks for the admin password and compares it with the one stored in Setting.xml. Each click
 * reloads the file, so a password just changed in ChangePasswordForm takes effect at once.
 */
using System;
using System.Windows.Forms;
using PMS.Client.MemberCard.Manager;
using PMS.Client.MemberCard.Model;

namespace PMS.Client.MemberCard
{
    /// <summary>
    /// 管理员密码验证: 密码正确为Yes, 错误为No, 取消为Cancel
    /// </summary>
    public partial class PasswordForm : Form
    {
        public PasswordForm()
        {
            this.InitializeComponent();
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            Setting setting = ClientSettingManager.GetInstance().LoadSetting();
            // The comparison is exact, case-sensitive string equality.
            if (this.passwordTxt.Text == setting.AdminPassword)
            {
                this.DialogResult = DialogResult.Yes;
            }
            else
            {
                // Setting DialogResult closes the dialog, so a wrong password ends it with No and
                // gives no retry.
                this.DialogResult = DialogResult.No;
            }
        }
    }
}
