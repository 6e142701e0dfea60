/*
 * Lazily created singleton that wraps a card reader implementation loaded at runtime. The
 * constructor reads the current settings, finds the type's folder config, loads its DLL with
 * Assembly.LoadFrom and instantiates ClassName as IMemberCard. Each operation forwards to that
 * object and turns any exception into false, so callers only ever see the boolean result.
 */
using System;
using PMS.Client.MemberCard.Model;
using System.Reflection;

namespace PMS.Client.MemberCard.Manager
{
    public class MemberCardManager
    {
        private IMemberCard memberCard;

        /// <summary>
        /// IsNull inspects this field without creating the instance.
        /// </summary>
        private static MemberCardManager memberCardManager;

        public static MemberCardManager GetInstance()
        {
            if (memberCardManager == null)
            {
                memberCardManager = new MemberCardManager();
            }
            return memberCardManager;
        }

        private MemberCardManager()
        {
            // Settings are read fresh from storage, not taken from MainForm's copy.
            MemberCardSetting setting = ClientSettingManager.GetInstance().LoadSetting().MemberCardSetting;
            Config config = ConfigManager.GetMemberCardConfig(setting.MemberCardTypePath);

            // With path "HCE" this becomes <current directory>\MemberCard\HCE\<DllName>.
            String configName = Environment.CurrentDirectory + "\\MemberCard\\" + setting.MemberCardTypePath + "\\" + config.DllName;

            Assembly dll = Assembly.LoadFrom(configName);
            // CreateInstance returns null when the type is not found. The cast still succeeds, and
            // every later call then throws, which the wrappers report as false.
            object obj = dll.CreateInstance(config.ClassName);

            memberCard = (IMemberCard)obj;
        }

        /// <summary>
        /// 判断MemberCardManager是否被初始化
        /// </summary>
        public static bool IsNull()
        {
            // Lets shutdown close the reader only when it was actually created, without triggering
            // the plugin load.
            if (memberCardManager == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 打开会员卡阅读器
        /// </summary>
        public bool Open()
        {
            // The initial true is always replaced, either by the plugin's answer or by the catch.
            bool result = true;
            try
            {
                result = memberCard.Open();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 关闭会员卡阅读器
        /// </summary>
        public bool Close()
        {
            bool result = true;
            try
            {
                result = memberCard.Close();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public bool Reset()
        {
            bool result = true;
            try
            {
                result = memberCard.Reset();
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public bool Write(string cardNo, string expireDate, string guestName, double score)
        {
            bool result = true;
            try
            {
                result = memberCard.Write(cardNo, expireDate, guestName, score);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public bool Read(out string cardNo, out string expireDate, out string guestName, out double score)
        {
            bool result = true;
            try
            {
                result = memberCard.Read(out cardNo, out expireDate, out guestName, out score);
            }
            catch
            {
                // Out parameters must be assigned before returning, and the plugin may not have
                // set them when it threw. Note that expireDate gets "" while the other strings get
                // null.
                cardNo = null;
                expireDate = "";
                guestName = null;
                score = 0;
                result = false;
            }
            return result;
        }
    }
}
