/*
 * Static helpers that save an object to an XML file and load one back through
 * xml_serializer_manager, creating a new serializer on each call; ReadXml returns an object that
 * the caller casts to the given type.
 */
namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils
{
    using NovelSPECTAcqDefine;
    using System;

    public class NovelTools
    {
        /// <summary>
        /// 创建xml文件
        /// </summary>
        /// <param name="path">文件路径</param>
        public static void CreateXml(string path, object obj)
        {
            xml_serializer_manager xml = new xml_serializer_manager();
            xml.serialize_to_xml(path, obj);
        }
        /// <summary>
        /// 读取xml文件
        /// </summary>
        /// <param name="path">文件路径</param>
        public static Object ReadXml(string path, Type type)
        {
            xml_serializer_manager xml = new xml_serializer_manager();
            return xml.deserialize_from_xml(path, type);
        }

    }
}
