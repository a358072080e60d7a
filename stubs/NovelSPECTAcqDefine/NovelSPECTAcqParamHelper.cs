// Stand-in for the maker's parameter conversion helpers (NovelSPECTAcqDefine.Params): the gated
// parameters turned into the protocol's scan parameters, and a parameter record written to and read
// from the workstation's serialise stream as XML.
using System.IO;
using System.Xml.Serialization;
using NovelMedicalInterface.Serialize;
using NovelProtocolInterface;

namespace NovelSPECTAcqDefine.Params
{
    public class NovelSPECTAcqParamHelper
    {
        public static NovelSPECTAcqParamHelper Instance { get; } = new NovelSPECTAcqParamHelper();

        public bool SetStaticGatingAcqParam(NovelGatedScanParam scanParam, ref NmScanEntireProtoParam acqParam)
        {
            if (scanParam == null || acqParam == null || scanParam.detectorImageParam == null)
            {
                return false;
            }
            NovelDetectorImaging imaging = scanParam.detectorImageParam;
            NovelStaticScanStopCriteria stopCriteria = scanParam.gatedStopCriteria.generalStopCriteria;
            acqParam.NScanType = (int)scanParam.genenralScanParam.eScanType;
            acqParam.StrSeriesName = scanParam.genenralScanParam.strSeriesName;
            acqParam.VecDetectorIndex.Clear();
            foreach (NovelDetectorImaging.NovelSingleDetectorInfo detector in imaging.vecSingleDetectorInfo)
            {
                if (detector.bDetectorUsed)
                {
                    acqParam.VecDetectorIndex.Add((int)detector.eDetectorIndex);
                }
            }
            acqParam.NMatrixX = imaging.nMatrixX;
            acqParam.NMatrixY = imaging.nMatrixY;
            acqParam.DPixelSizeX = imaging.dPixelSizeX;
            acqParam.DPixelSizeY = imaging.dPixelSizeY;
            acqParam.NCollimatorID = imaging.nCollID;
            acqParam.StrEnergySession = imaging.strEnergySession;
            acqParam.NTotalTimeMs = stopCriteria.bStopOnTime ? stopCriteria.nTotalTime : 0;
            acqParam.NTotalKCounts = stopCriteria.bStopByCounts ? stopCriteria.nTotalKCounts : 0;
            acqParam.NTotalAcceptedBeats = scanParam.gatedStopCriteria.bStopByAcceptedBeats ? scanParam.gatedStopCriteria.nTotalAcceptedBeats : 0;
            acqParam.NFramesPerCycle = scanParam.gatedParam.nFramesPerCycle;
            acqParam.NBeatAcceptWindow = scanParam.gatedParam.nBeatAcceptWindow;
            return true;
        }
    }

    public static class NovelSPECTAcqParamSerializeHelper
    {
        public static void Serialize<T>(ISerializeStream stream, ref T param)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            if (stream.IsSaving())
            {
                StringWriter writer = new StringWriter();
                serializer.Serialize(writer, param);
                stream.WriteString(writer.ToString());
            }
            else
            {
                param = (T)serializer.Deserialize(new StringReader(stream.ReadString()));
            }
        }
    }
}
