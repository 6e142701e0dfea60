/*
 * Root object that ClientSettingManager saves to Setting.xml, holding the member card setting and
 * the admin password.
 */
using System;

namespace PMS.Client.MemberCard.Model
{
    /// <summary>
    /// 客户端设置
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// 会员卡设置
        /// </summary>
        public MemberCardSetting MemberCardSetting
        {
            get
            {
                return memberCardSetting;
            }
            set
            {
                this.memberCardSetting = value;
            }
        }

        /// <summary>
        /// 管理员密码
        /// </summary>
        public string AdminPassword
        {
            get
            {
                return adminPassword;
            }
            set
            {
                this.adminPassword = value;
            }
        }

        /// <summary>
        /// XmlSerializer builds objects through the default constructor, so these initializers also
        /// fill the fields when the XML lacks those elements.
        /// </summary>
        private MemberCardSetting memberCardSetting = new MemberCardSetting();
        private String adminPassword = "admin";
    }
}
