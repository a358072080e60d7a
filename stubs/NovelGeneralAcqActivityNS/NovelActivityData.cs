// Stand-in for the workstation's activity data (NovelGeneralAcqActivityNS): the data inputers that
// hand an activity its registration, the DICOM information of an acquisition, the helper that saves
// it, and the server path setting.
using System;
using System.Collections.Generic;
using System.IO;
using NovelDBDefine.DTO.Scan;
using NovelMedicalPlatformConfigNS;

namespace NovelGeneralAcqActivityNS
{
    public enum eDataSourceType
    {
        DataSourceType_Unknown,
        DataSourceType_Scan_Register
    }

    public class NovelActivityDataType
    {
        public eDataSourceType DataSourceType { get; set; }
    }

    public class NovelActivityDataSource
    {
        public NovelActivityDataType DataType { get; set; }
        public object DataBody { get; set; }
    }

    public interface INovelActivityDataInputer
    {
        NovelActivityDataSource DataSource { get; }
    }

    public class NovelActivityDataInputer : INovelActivityDataInputer
    {
        public NovelActivityDataInputer(eDataSourceType dataSourceType, object dataBody)
        {
            DataSource = new NovelActivityDataSource() { DataType = new NovelActivityDataType() { DataSourceType = dataSourceType }, DataBody = dataBody };
        }

        public NovelActivityDataSource DataSource { get; private set; }
    }

    public class NovelSPECTDICOMInfo
    {
        public RegisterDTO CurrentRegist;
        public string strAcqImagePath;
        public List<string> FrameInfoList;
        public List<string> ROIInfoList;
        public List<string> ImagePositionPatientList;
        public List<string> ImageOrientationPatient;
        public List<float> HeartbeatInfoList;
        public int iAvgBpm;
    }
}

namespace NovelGeneralAcqActivityNS.Util
{
    /// <summary>
    /// Keeps the last DICOM information it was handed, and creates its image folder; it writes no
    /// DICOM file.
    /// </summary>
    public class NovelSPECTSaveDICOMParamHelper
    {
        public static NovelSPECTSaveDICOMParamHelper Instance { get; } = new NovelSPECTSaveDICOMParamHelper();

        public object LastScanParam { get; private set; }
        public NovelSPECTDICOMInfo LastDICOMInfo { get; private set; }

        public bool SetSaveDICOMParam(object scanParam, NovelSPECTDICOMInfo dicomInfo)
        {
            if (scanParam == null || dicomInfo == null || string.IsNullOrEmpty(dicomInfo.strAcqImagePath))
            {
                return false;
            }
            Directory.CreateDirectory(dicomInfo.strAcqImagePath);
            LastScanParam = scanParam;
            LastDICOMInfo = dicomInfo;
            return true;
        }
    }
}

namespace NovelGeneralAcqActivityNS.NovelNetConnector
{
    public static class NetworkConnection
    {
        /// <summary>
        /// The image server's folder, the platform setting SystemConfig\NetConfig\ImageServer Path,
        /// taken beside the program when it is relative.
        /// </summary>
        public static string GetServerPath()
        {
            string strPath = NovelMedicalPlatformConfig.Instance().GetAttributeValue("SystemConfig\\NetConfig\\ImageServer", "Path");
            return Path.Combine(AppContext.BaseDirectory, strPath ?? "");
        }
    }
}
