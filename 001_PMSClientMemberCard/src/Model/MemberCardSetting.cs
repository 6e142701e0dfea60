/*
 * Chooses which card reader type to load and whether card support is off. MemberCardTypePath names
 * the subfolder under MemberCard that holds the type's config.xml and DLL.
 */
using System;

namespace PMS.Client.MemberCard.Model
{
    /// <summary>
    /// 会员卡设置
    /// </summary>
    public class MemberCardSetting
    {
        /// <summary>
        /// 会员卡型号名称
        /// </summary>
        public string MemberCardTypeName
        {
            get
            {
                return memberCardTypeName;
            }
            set
            {
                this.memberCardTypeName = value;
            }
        }

        /// <summary>
        /// 会员卡型号路径
        /// </summary>
        public string MemberCardTypePath
        {
            get
            {
                return memberCardTypePath;
            }
            set
            {
                // Used verbatim as a folder name by ConfigManager and MemberCardManager.
                this.memberCardTypePath = value;
            }
        }

        /// <summary>
        /// 禁用会员卡
        /// </summary>
        public bool IsDisabled
        {
            get
            {
                return isDisabled;
            }
            set
            {
                this.isDisabled = value;
            }
        }

        private String memberCardTypeName = "北京华昌";
        private String memberCardTypePath = "HCE";
        /// <summary>
        /// Defaults to true, so a fresh Setting keeps the reader and listener off until this is
        /// changed.
        /// </summary>
        private bool isDisabled = true;
    }
}
