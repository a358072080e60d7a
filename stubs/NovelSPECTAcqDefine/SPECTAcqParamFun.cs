// Stand-in for the maker's NovelSPECTAcqDefine helpers: the table height limits, the pixel size
// computed from the platform's field of view, and the XML files of the parameter records.
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using NovelMedicalPlatformConfigNS;

namespace NovelSPECTAcqDefine
{
    public static class SPECTAcqParamFun
    {
        public const double dTableHeightDefault = 100.0;
        public const double dTableHeightMin = 50.0;
        public const double dTableHeightMax = 150.0;

        /// <summary>
        /// Pixel size in mm: the field of view over the matrix, divided by the zoom. False when the
        /// matrix, the zoom or the field of view is not positive.
        /// </summary>
        public static bool CalcPixelSize(ref NovelDetectorImaging detectorImaging)
        {
            NovelMedicalPlatformConfig config = NovelMedicalPlatformConfig.Instance();
            const string strFieldOfView = "SystemConfig\\ScanConfig\\FieldOfViewDimensions";
            double dWidth = Convert.ToDouble(config.GetAttributeValue(strFieldOfView, "Width"), CultureInfo.InvariantCulture);
            double dHeight = Convert.ToDouble(config.GetAttributeValue(strFieldOfView, "Height"), CultureInfo.InvariantCulture);
            if (detectorImaging == null || detectorImaging.nMatrixX <= 0 || detectorImaging.nMatrixY <= 0
                || detectorImaging.dZoom <= 0 || dWidth <= 0 || dHeight <= 0)
            {
                return false;
            }
            detectorImaging.dPixelSizeX = dWidth / detectorImaging.nMatrixX / detectorImaging.dZoom;
            detectorImaging.dPixelSizeY = dHeight / detectorImaging.nMatrixY / detectorImaging.dZoom;
            return true;
        }
    }

    public class xml_serializer_manager
    {
        public void serialize_to_xml(string strPath, object obj)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (StreamWriter writer = new StreamWriter(strPath))
            {
                serializer.Serialize(writer, obj);
            }
        }

        public object deserialize_from_xml(string strPath, Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            using (StreamReader reader = new StreamReader(strPath))
            {
                return serializer.Deserialize(reader);
            }
        }
    }
}
