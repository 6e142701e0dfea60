/*
 * Reads a card type's config.xml from MemberCard\<path> under the current directory and maps its
 * first four child elements, by position, onto a Config.
 */
using System;
using System.Xml;
using System.IO;
using PMS.Client.MemberCard.Model;
using log4net;

namespace PMS.Client.MemberCard.Manager
{
    public class ConfigManager
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(ConfigManager));

        public static Config GetMemberCardConfig(String path)
        {
            // For example, path "HCE" gives <current directory>\MemberCard\HCE\config.xml.
            String configName = Environment.CurrentDirectory + "\\MemberCard\\" + path + "\\config.xml";
            return GetConfig(configName);
        }

        private static Config GetConfig(string filePath)
        {
            Stream stream = null;
            StreamReader reader = null;

            // If the file can't be read, the error is logged and this empty root is parsed
            // instead. It has no child nodes, so the indexed reads below get null and throw
            // NullReferenceException.
            String text = "<Root></Root>";

            try
            {
                stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                reader = new StreamReader(stream);
                text = reader.ReadToEnd();

                stream.Close();
                reader.Close();
            }
            catch (Exception exc)
            {
                logger.Error("GetConfig", exc);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }
            }

            XmlDocument doc = new XmlDocument();
            // No resolver, so external references in the document are not fetched while loading.
            doc.XmlResolver = null;
            doc.LoadXml(text);
            XmlElement root = doc.DocumentElement;

            Config config = new Config();

            // Element names are ignored; only the order matters: name, DLL name, setting form
            // class, implementing class. Insignificant whitespace is dropped by LoadXml, so
            // indentation does not shift the indexes.
            config.Name = root.ChildNodes[0].InnerText;
            config.DllName = root.ChildNodes[1].InnerText;
            config.SettingFormClassName = root.ChildNodes[2].InnerText;
            config.ClassName = root.ChildNodes[3].InnerText;

            return config;
        }
    }
}
