// Stand-in for the maker's acquisition configuration (NovelSPECTAcqDefine.NovelSPECTAcqConfig): reads
// the organs, operators, patient positions and orientations, energy sessions with their windows,
// collimators and gated detector modes from Config\NovelSPECTAcqConfig.xml beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace NovelSPECTAcqDefine
{
    public class NovelSPECTAcqConfigItem
    {
        public string Name { get; set; }
        public string ID { get; set; }
    }

    public class EnergySet
    {
        public string strEnergySetName { get; set; }
    }

    public class EnergySession
    {
        public string strEnergySessionName;
        public List<EnergySet> vecEnergySets = new List<EnergySet>();
    }

    public class NM_CollimatorParam
    {
        public string strCollName;
        public short shCollID;
    }

    public class NovelSPECTAcqConfig
    {
        public static string ConfigFilePath = Path.Combine(AppContext.BaseDirectory, "Config", "NovelSPECTAcqConfig.xml");

        private static NovelSPECTAcqConfig s_instance;
        public static NovelSPECTAcqConfig Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new NovelSPECTAcqConfig();
                }
                return s_instance;
            }
        }

        private XElement m_config;

        private NovelSPECTAcqConfig()
        {
            m_config = XElement.Load(ConfigFilePath);
        }

        public NovelSPECTAcqConfigItem[] GetAllOrgans()
        {
            return ReadItems(m_config.Element("Organs"));
        }

        public NovelSPECTAcqConfigItem[] GetAllOperaters()
        {
            return ReadItems(m_config.Element("Operators"));
        }

        public NovelSPECTAcqConfigItem[] GetGATED_DetectorModes()
        {
            return ReadItems(m_config.Element("GatedDetectorModes"));
        }

        public NovelSPECTAcqConfigItem[] GetEnergySessions()
        {
            return m_config.Elements("EnergySession")
                .Select(e => new NovelSPECTAcqConfigItem() { Name = (string)e.Attribute("Name"), ID = (string)e.Attribute("ID") })
                .ToArray();
        }

        /// <summary>
        /// Null when no session has this name.
        /// </summary>
        public EnergySession GetEnergySession(string strSessionName)
        {
            XElement session = m_config.Elements("EnergySession").FirstOrDefault(e => (string)e.Attribute("Name") == strSessionName);
            if (session == null)
            {
                return null;
            }
            EnergySession energySession = new EnergySession() { strEnergySessionName = strSessionName };
            foreach (XElement window in session.Elements("EnergySet"))
            {
                energySession.vecEnergySets.Add(new EnergySet() { strEnergySetName = (string)window.Attribute("Name") });
            }
            return energySession;
        }

        public NovelSPECTAcqConfigItem[] GetPatientPositions(NovelScanType scanType, NovelScanLocationParam.GantryDetectorMode detectorMode)
        {
            return ReadItems(FindGroup("PatientPositions", "ScanType", scanType.ToString(), detectorMode));
        }

        public NovelSPECTAcqConfigItem[] GetPatientOrientations(NovelScanLocationParam.NovelPatientPositionType positionType, NovelScanLocationParam.GantryDetectorMode detectorMode)
        {
            return ReadItems(FindGroup("PatientOrientations", "PatientPosition", positionType.ToString(), detectorMode));
        }

        /// <summary>
        /// With bReload the file is read again first, so the collimators the device has now are
        /// listed.
        /// </summary>
        public NM_CollimatorParam[] GetAllCollimators(bool bReload = true)
        {
            if (bReload)
            {
                m_config = XElement.Load(ConfigFilePath);
            }
            return m_config.Elements("Collimator")
                .Select(e => new NM_CollimatorParam() { strCollName = (string)e.Attribute("Name"), shCollID = (short)e.Attribute("ID") })
                .ToArray();
        }

        private XElement FindGroup(string strGroupName, string strKeyName, string strKey, NovelScanLocationParam.GantryDetectorMode detectorMode)
        {
            return m_config.Elements(strGroupName).FirstOrDefault(e =>
                (string)e.Attribute(strKeyName) == strKey && (string)e.Attribute("DetectorMode") == detectorMode.ToString());
        }

        private static NovelSPECTAcqConfigItem[] ReadItems(XElement group)
        {
            if (group == null)
            {
                return new NovelSPECTAcqConfigItem[0];
            }
            return group.Elements("Item")
                .Select(e => new NovelSPECTAcqConfigItem() { Name = (string)e.Attribute("Name"), ID = (string)e.Attribute("ID") })
                .ToArray();
        }
    }
}
