// Stand-in for the maker's NovelSPECTAcqDefine library: the acquisition parameter records that the
// parameter panels read and write. Plain classes, serialisable by XmlSerializer, holding only the
// members that the plug-in uses.
using System.Collections.Generic;

namespace NovelSPECTAcqDefine
{
    public enum NovelScanType
    {
        GeneralDynamic,
        scanGatedAcq,
        ENovelScanType_Static,
        ENovelScanType_CardiacWholeBody,
        ENovelScanType_Emission
    }

    public enum eNovelAcqState
    {
        Idle,
        Acquiring,
        Finished
    }

    public class NovelValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class NovelGeneralScanParam
    {
        public NovelScanType eScanType;
        public string strActivityName;
        public string strSeriesName;
        public bool bAutoProceed;
        public bool bAutoOpenDetectors;
        public bool bAutoUpload;
        public bool bListModeAcqSyn;
        public string strOperatorName;
        public string strBodyPart;
        public string strOtherInformation;
    }

    public class NovelDetectorImaging
    {
        public enum NovelDetectorIndex
        {
            NOVEL_DETECTOR_INDEX_UP,
            NOVEL_DETECTOR_INDEX_DOWN
        }

        public class NovelSingleDetectorInfo
        {
            public NovelDetectorIndex eDetectorIndex;
            public bool bDetectorUsed;
            public string strDetViewID;
        }

        public List<NovelSingleDetectorInfo> vecSingleDetectorInfo = new List<NovelSingleDetectorInfo>();
        public int nDetectorNumber;
        public int nMatrixX;
        public int nMatrixY;
        public float dZoom = 1;
        public int dPanX;
        public int dPanY;
        public double dPixelSizeX;
        public double dPixelSizeY;
        public string strEnergySession;
        public string strCollName;
        public int nCollID;
        public bool bUseFloodCorr;
    }

    public class NovelScanLocationParam
    {
        public enum GantryDetectorMode
        {
            H = 0,
            L = 1,
            V = 2
        }

        public enum NovelPatientPositionType
        {
            HeadFirst,
            FeetFirst,
            HeadFirstProne,
            HeadFirstSupine,
            FeetFirstProne,
            FeetFirstSupine,
            Landmark
        }

        public enum NovelPatientOrientationType
        {
            Supine,
            Prone,
            LeftLying,
            RightLying,
            FlatHead,
            FlatFoot,
            LeftKneeChest
        }

        public GantryDetectorMode eDetectorMode;
        public NovelPatientPositionType ePatientPosType;
        public NovelPatientOrientationType ePatientOrienType;
        public double dStartingAngle;
        public double nTableTraverse;
        public bool bScanOnExtender;
        public bool bBodyContour;
        public bool bDefaultAcqTableHeight = true;
        public double nDefaultTableHeight = SPECTAcqParamFun.dTableHeightDefault;
        public double nDefinitionTableHeight = SPECTAcqParamFun.dTableHeightDefault;
        public double nTableHeight = SPECTAcqParamFun.dTableHeightDefault;
    }

    public class NovelStaticScanStopCriteria
    {
        public enum CountsReachOnDetectorType
        {
            Detector1 = 0,
            Detector2 = 1,
            BothDetectors = 2,
            AnyDetector = 3
        }

        public bool bStopOnTime;
        // milliseconds
        public int nTotalTime;
        public int ndateUnit;
        public bool bStopByCounts;
        public int nTotalKCounts;
        public CountsReachOnDetectorType eReachOnDetector;
        public string strReachOnEnergySet;
    }

    public class NovelGatedScanStopCriteria
    {
        public NovelStaticScanStopCriteria generalStopCriteria = new NovelStaticScanStopCriteria();
        public bool bStopByAcceptedBeats;
        public int nTotalAcceptedBeats;
    }

    /// <summary>
    /// Share of each frame taken before and after the R wave.
    /// </summary>
    public enum NovelGatedFrameTiming
    {
        GTFT_1_3_2_3,
        GTFT_1_0,
        GTFT_0_1,
        GTFT_1_2_1_2,
        GTFT_2_3_1_3
    }

    public class NovelGatedParam
    {
        public int nFramesPerCycle;
        public NovelGatedFrameTiming eFrameTiming;
        // per cent of the mean R-R interval
        public int nBeatAcceptWindow;
    }

    public class NovelGatedScanParam
    {
        public NovelGeneralScanParam genenralScanParam = new NovelGeneralScanParam();
        public NovelDetectorImaging detectorImageParam = new NovelDetectorImaging();
        public NovelGatedParam gatedParam = new NovelGatedParam();
        public NovelScanLocationParam locationScanParam = new NovelScanLocationParam();
        public NovelGatedScanStopCriteria gatedStopCriteria = new NovelGatedScanStopCriteria();
    }
}
