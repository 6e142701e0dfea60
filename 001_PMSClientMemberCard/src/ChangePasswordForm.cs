/*
 * Dialog for setting a new admin password: it checks that both boxes match, then saves the new
 * password into the stored Setting.
 */
using System;
using System.Windows.Forms;
using PMS.Client.MemberCard.Manager;
using PMS.Client.MemberCard.Model;

namespace PMS.Client.MemberCard
{
    /// <summary>
    /// 更改管理员密码
    /// </summary>
    public partial class ChangePasswordForm : Form
    {
        public ChangePasswordForm()
        {
            this.InitializeComponent();
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // On a mismatch DialogResult stays unset, so the dialog stays open for another try.
            if (this.newPasswordTxt.Text != this.confirmPasswordTxt.Text)
            {
                MessageBox.Show("两次输入的密码不一致"
                      , "消息"
                      , MessageBoxButtons.OK
                      , MessageBoxIcon.Exclamation);
                return;
            }

            // The whole Setting is reloaded and stored back, so the member card settings on disk
            // are kept.
            ClientSettingManager settingManager = ClientSettingManager.GetInstance();
            Setting setting = settingManager.LoadSetting();
            setting.AdminPassword = this.newPasswordTxt.Text;
            settingManager.StoreSetting(setting);
            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
