// Stand-in for the acquisition protocol's scan parameters (NovelProtocolInterface), as the device is
// commanded with them.
using System.Collections.Generic;

namespace NovelProtocolInterface
{
    public class NmScanEntireProtoParam
    {
        public ulong NCmdUID;
        public int NScanType;
        public string StrSeriesName;
        public List<int> VecDetectorIndex = new List<int>();
        public int NMatrixX;
        public int NMatrixY;
        public double DPixelSizeX;
        public double DPixelSizeY;
        public int NCollimatorID;
        public string StrEnergySession;
        public int NTotalTimeMs;
        public int NTotalKCounts;
        public int NTotalAcceptedBeats;
        public int NFramesPerCycle;
        public int NBeatAcceptWindow;
    }
}
