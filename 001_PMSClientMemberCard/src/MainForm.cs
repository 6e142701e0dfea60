/*
 * Main window of the member card interface. The constructor loads the stored settings, creating
 * and storing defaults when none exist. Unless member card support is disabled, it then opens the
 * card reader and starts the TCP listener. A one-second timer copies messages queued by the
 * listener into the read-only text box, and a five-minute timer empties that box. The options,
 * password change and closing actions all pass through a password dialog. A successful close stops
 * the listener, closes the reader if one was created, and exits the application.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using PMS.Client.MemberCard.Manager;
using PMS.Client.MemberCard.Model;

namespace PMS.Client.MemberCard
{
    public partial class MainForm : Form
    {
        private ClientSettingManager settingManager;

        private Setting setting;

        /// <summary>
        /// Read only from the setting loaded in the constructor, so both startup and the shutdown
        /// branch in MainForm_FormClosing follow the IsDisabled value this form saw at creation.
        /// </summary>
        private MemberCardSetting memberCardSetting;

        private MessageManager messageManager;

        public MainForm()
        {
            this.InitializeComponent();

            this.messageManager = MessageManager.GetInstance();
            this.settingManager = ClientSettingManager.GetInstance();

            this.setting = this.settingManager.LoadSetting();
            // The default is stored immediately because MemberCardManager and SocketServer each
            // call LoadSetting() and use its MemberCardSetting without a null check.
            if (this.setting == null)
            {
                this.setting = new Setting();
                this.settingManager.StoreSetting(this.setting);
            }

            this.memberCardSetting = this.setting.MemberCardSetting;

            // A new Setting defaults to IsDisabled = true, so on first run neither the reader nor
            // the listener starts.
            if (!this.memberCardSetting.IsDisabled)
            {
                // Creating the manager here loads the reader plugin assembly. The reader is opened
                // before the listener starts, so requests find it ready.
                MemberCardManager.GetInstance().Open();
                SocketServer.GetInstance().Start();
            }
        }

        private bool ValidateUser()
        {
            PasswordForm passwordForm = new PasswordForm();
            DialogResult passWordResult = passwordForm.ShowDialog();
            // PasswordForm reports Yes for a correct password and No for a wrong one. Any other
            // result, such as a dismissed dialog, returns false without a message.
            if (passWordResult == DialogResult.Yes)
            {
                return true;
            }
            else if (passWordResult == DialogResult.No)
            {
                MessageBox.Show("密码错误"
                      , "消息"
                      , MessageBoxButtons.OKCancel
                      , MessageBoxIcon.Exclamation);

                return false;
            }
            return false;
        }

        private void optionMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this.ValidateUser())
            {
                OptionForm optionForm = new OptionForm();
                optionForm.ShowDialog();
            }
        }

        private void changePasswordMenuItem_Click(object sender, EventArgs e)
        {
            if (this.ValidateUser())
            {
                ChangePasswordForm changePasswordForm = new ChangePasswordForm();
                changePasswordForm.ShowDialog();
            }
        }

        private void aboutMenuItem_Click(object sender, System.EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close, including through the Exit menu, asks for the password, and a failed
            // check keeps the window open.
            bool validate = this.ValidateUser();
            if (!validate)
            {
                e.Cancel = true;
                return;
            }

            if (!memberCardSetting.IsDisabled)
            {
                // The listener stops before the reader closes, so no new request reaches a closed
                // reader. IsNull avoids creating the manager, and so loading the plugin, only to
                // close it.
                SocketServer.GetInstance().Stop();
                if (!MemberCardManager.IsNull())
                {
                    MemberCardManager.GetInstance().Close();
                }
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void showInfoTimer_Tick(object sender, EventArgs e)
        {
            // Drains everything SocketServer queued since the last tick, one AppendText per
            // message.
            while (this.messageManager.HasMoreMessage())
            {
                this.infoTxt.AppendText(this.messageManager.GetMessage());
            }
        }

        private void clearInfoTimer_Tick(object sender, EventArgs e)
        {
            // Runs every 300000 ms (five minutes) whatever the content, so shown messages last at
            // most that long.
            this.infoTxt.Clear();
        }
    }
}
