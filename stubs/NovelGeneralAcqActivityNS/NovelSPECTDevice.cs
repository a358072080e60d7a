// Stand-in for the gamma camera with its ECG trigger (the device): each call gives one more heartbeat
// around a resting rate, reported as the detector's real-time image message reports it.
using System;
using System.Collections.Generic;
using System.Linq;
using NovelImageInterface;

namespace NovelGeneralAcqActivityNS
{
    public class NovelSPECTDevice
    {
        private readonly Random m_random = new Random();
        private readonly List<float> m_msPerBeat = new List<float>();
        private int m_nValidBeats;

        public IList<float> MsPerBeat
        {
            get { return m_msPerBeat; }
        }

        public CommonRealTimeImage NextRealTimeImage()
        {
            m_msPerBeat.Add(850 + m_random.Next(-150, 151));
            float fMean = m_msPerBeat.Average();
            // A beat within a tenth of the mean R-R interval is accepted.
            if (Math.Abs(m_msPerBeat[m_msPerBeat.Count - 1] - fMean) <= fMean / 10)
            {
                m_nValidBeats++;
            }
            CommonRealTimeImage image = new CommonRealTimeImage()
            {
                FHeartbeatRate = 60000 / fMean,
                NValidHeartbeat = m_nValidBeats,
                NTotalHeartbeat = m_msPerBeat.Count
            };
            image.VecCursOfmsPerHeartBeat.Add(m_msPerBeat);
            image.VecCursOfHearBeatsPerMin.Add(m_msPerBeat.Select(ms => 60000 / ms));
            return image;
        }
    }
}
