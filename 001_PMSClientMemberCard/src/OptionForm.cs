/*
 * Lets the user choose a card model and turn the member card on or off. Each subdirectory of
 * MemberCard under the current directory is one model: its directory name goes into
 * memberCardTypePaths, and the Name from its config goes into the combo box at the same index. The
 * constructor selects the saved model. OK writes the choice and the disabled flag into the loaded
 * Setting and stores the whole Setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PMS.Client.MemberCard.Manager;
using PMS.Client.MemberCard.Model;

namespace PMS.Client.MemberCard
{
    /// <summary>
    /// 会员卡设置,下次启动时生效
    /// </summary>
    public partial class OptionForm : Form
    {
        private ClientSettingManager settingManager;

        private Setting setting;

        /// <summary>
        /// 与memberCardTypeCmb中的型号名称一一对应的型号路径
        /// </summary>
        private List<String> memberCardTypePaths;

        public OptionForm()
        {
            this.InitializeComponent();

            this.settingManager = ClientSettingManager.GetInstance();
            this.setting = this.settingManager.LoadSetting();
            this.memberCardTypePaths = new List<String>();

            MemberCardSetting memberCardSetting = this.setting.MemberCardSetting;
            String memberCardPath = Environment.CurrentDirectory + "\\MemberCard";
            if (Directory.Exists(memberCardPath))
            {
                foreach (String directory in Directory.GetDirectories(memberCardPath))
                {
                    // Path.GetFileName keeps only the last segment, so "...\MemberCard\ModelA" is
                    // stored as "ModelA".
                    String path = Path.GetFileName(directory);
                    this.memberCardTypePaths.Add(path);
                    this.memberCardTypeCmb.Items.Add(ConfigManager.GetMemberCardConfig(path).Name);
                }
            }
            // IndexOf gives -1 when the saved path is not in the list, and SelectedIndex -1 shows
            // no selection.
            this.memberCardTypeCmb.SelectedIndex = this.memberCardTypePaths.IndexOf(memberCardSetting.MemberCardTypePath);
            this.disabledChk.Checked = memberCardSetting.IsDisabled;
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            MemberCardSetting memberCardSetting = this.setting.MemberCardSetting;
            int index = this.memberCardTypeCmb.SelectedIndex;
            // With no selection, the saved type name and path stay as they were, and only the
            // disabled flag changes.
            if (index >= 0)
            {
                memberCardSetting.MemberCardTypeName = (String)this.memberCardTypeCmb.Items[index];
                // The same index is valid in both lists because the constructor added to them
                // together.
                memberCardSetting.MemberCardTypePath = this.memberCardTypePaths[index];
            }
            memberCardSetting.IsDisabled = this.disabledChk.Checked;

            this.settingManager.StoreSetting(this.setting);
            this.DialogResult = DialogResult.OK;
        }
    }
}
