// Stand-in for the maker's platform configuration (NovelMedicalPlatformConfigNS): values read by
// path, such as SystemConfig\ScanConfig\FieldOfViewDimensions, from
// Config\NovelMedicalPlatformConfig.xml beside the program.
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace NovelMedicalPlatformConfigNS
{
    public class NovelMedicalPlatformConfig
    {
        public static string ConfigFilePath = Path.Combine(AppContext.BaseDirectory, "Config", "NovelMedicalPlatformConfig.xml");

        private static NovelMedicalPlatformConfig s_instance;
        private readonly XmlDocument m_document = new XmlDocument();

        private NovelMedicalPlatformConfig()
        {
            m_document.Load(ConfigFilePath);
        }

        public static NovelMedicalPlatformConfig Instance()
        {
            if (s_instance == null)
            {
                s_instance = new NovelMedicalPlatformConfig();
            }
            return s_instance;
        }

        /// <summary>
        /// Null when the path or the attribute is missing.
        /// </summary>
        public string GetAttributeValue(string strPath, string strAttributeName)
        {
            XmlElement element = FindNode(strPath) as XmlElement;
            if (element == null || !element.HasAttribute(strAttributeName))
            {
                return null;
            }
            return element.GetAttribute(strAttributeName);
        }

        /// <summary>
        /// 0 when the path is missing.
        /// </summary>
        public double GetConfigValueDouble(string strPath)
        {
            XmlNode node = FindNode(strPath);
            return node == null ? 0 : double.Parse(node.InnerText, CultureInfo.InvariantCulture);
        }

        private XmlNode FindNode(string strPath)
        {
            return m_document.SelectSingleNode(strPath.Replace('\\', '/'));
        }
    }
}
