/*
 * Reads and writes the client Setting as XML in Setting.xml. A single shared instance holds one
 * XmlSerializer for Setting. LoadSetting returns null when the file is absent, and StoreSetting
 * overwrites the whole file.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using PMS.Client.MemberCard.Model;

namespace PMS.Client.MemberCard.Manager
{
    public class ClientSettingManager
    {
        private static ClientSettingManager manager;

        private XmlSerializer serializer;

        private ClientSettingManager()
        {
            this.serializer = new XmlSerializer(typeof(Setting));
        }

        /// <summary>
        /// Creates the instance on the first call; every later call returns that same object.
        /// </summary>
        public static ClientSettingManager GetInstance()
        {
            if (manager == null)
            {
                manager = new ClientSettingManager();
            }
            return manager;
        }

        /// <summary>
        /// 读取当前目录下的设置文件,没有时返回null
        /// </summary>
        public Setting LoadSetting()
        {
            String fileName = this.GetFileName();
            if (!File.Exists(fileName))
            {
                return null;
            }
            // FileShare.Read lets other readers open the file while it is being deserialized.
            using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return (Setting)this.serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// 保存设置文件
        /// </summary>
        public void StoreSetting(Setting setting)
        {
            // FileMode.Create truncates an existing file, so a shorter document leaves no old
            // bytes behind.
            using (Stream stream = new FileStream(this.GetFileName(), FileMode.Create, FileAccess.Write))
            {
                this.serializer.Serialize(stream, setting);
            }
        }

        private String GetFileName()
        {
            // The path follows Environment.CurrentDirectory, not the executable's folder, so
            // starting from another directory uses another file.
            return Environment.CurrentDirectory + "\\Setting.xml";
        }
    }
}
