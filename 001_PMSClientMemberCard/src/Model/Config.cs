/*
 * Plain holder for one card model's settings: its display name, the interface DLL file name, the
 * class name of its settings form, and the name of the class implementing IMemberCard. OptionForm
 * shows Name for each model directory through ConfigManager.GetMemberCardConfig.
 */
using System;

namespace PMS.Client.MemberCard.Model
{
    /// <summary>
    /// 会员卡接口配置(config.xml)
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 会员卡型号名称
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// 接口DLL文件名
        /// </summary>
        public string DllName
        {
            get
            {
                return dllName;
            }
            set
            {
                this.dllName = value;
            }
        }

        /// <summary>
        /// 设置窗体类名
        /// </summary>
        public string SettingFormClassName
        {
            get
            {
                return settingFormClassName;
            }
            set
            {
                this.settingFormClassName = value;
            }
        }

        /// <summary>
        /// 实现IMemberCard的类名
        /// </summary>
        public string ClassName
        {
            get
            {
                return className;
            }
            set
            {
                this.className = value;
            }
        }

        /// <summary>
        /// All four fields start null, and the getters return null until a value is set.
        /// </summary>
        private String name;
        private String dllName;
        private String settingFormClassName;
        private String className;
    }
}
