// Stand-in for the workstation's SPECT activity base class (NovelGeneralAcqActivityNS), the part of the
// host program that loads the plug-in: it owns the scan widget and turns the widget's commands into
// the calls the workstation makes: lock the params, acquire through the stand-in device (real-time
// images on the bus, then the state changes), save and load the protocol through a serialise stream,
// and turn on the data flow of a registration.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Google.Protobuf;
using NovelBusInterface;
using NovelImageInterface;
using NovelMedicalInterface.Serialize;
using NovelProtocolInterface;
using NovelSPECTAcqDefine;
using NovelSPECTScanGeneralControl;

namespace NovelGeneralAcqActivityNS
{
    public abstract class NovelSPECTScanGeneralActivity<T> : INovelSPECTScanWidgetCommandOwner where T : class, new()
    {
        protected T SPECTScanParam = new T();
        protected NovelSPECTScanWidget _SPECTScanWidget;
        protected UIElement _ActivityPanel;
        protected NmScanEntireProtoParam _CurrentScanParam;
        protected NovelSPECTDICOMInfo m_novelSPECTDICOMInfo = new NovelSPECTDICOMInfo();
        protected List<string> mphCalibrationImagePathList = new List<string>();
        protected List<float> m_HeartbeatInfoList = new List<float>();
        protected int m_iAvgBPM;
        protected double _RealTimeImagePositionX;
        protected double _RealTimeImagePositionY;
        protected double _RealTimeImagePositionZ;

        private NovelMemorySerializeStream m_protocolStream;
        private ulong m_nNextCmdUID = 1;

        public abstract string ActivityName { get; }
        public abstract NovelScanType ScanActivityType { get; }
        public string ActivityDisplayName { get; set; }
        public string ActivityUID { get; set; }
        /// <summary>
        /// The collimator mounted on the device, a setting of the stand-in; empty when unknown.
        /// </summary>
        public string CurrentCollName { get; set; } = "";
        public List<INovelActivityDataInputer> Inputers { get; } = new List<INovelActivityDataInputer>();
        public eNovelAcqState AcqState { get; private set; }

        /// <summary>
        /// What the workstation shows: the activity's own panel, else its scan widget.
        /// </summary>
        public UIElement ActivityPanel
        {
            get { return _ActivityPanel ?? _SPECTScanWidget; }
        }

        public virtual int Init()
        {
            ActivityDisplayName = ActivityDisplayName ?? ActivityName;
            ActivityUID = ActivityUID ?? ActivityName;
            _SPECTScanWidget = new NovelSPECTScanWidget(this);
            return 0;
        }

        protected void AddScanParamControl(INovelSPECTScanParamControl paramControl)
        {
            _SPECTScanWidget.AddScanParamControl(paramControl);
        }

        protected void SetTitle(string strTitle)
        {
            _SPECTScanWidget.Title = strTitle;
        }

        protected abstract bool GenerateAcqParam(ref NmScanEntireProtoParam acqParam);

        public virtual int OnCustomPanelCommand(string strCommandID, object value)
        {
            return 0;
        }

        public virtual void OnSPECTScanCommand(string strCommand, object data)
        {
            switch (strCommand)
            {
                case "LockParam":
                    NmScanEntireProtoParam acqParam = new NmScanEntireProtoParam() { NCmdUID = m_nNextCmdUID++ };
                    if (GenerateAcqParam(ref acqParam))
                    {
                        _CurrentScanParam = acqParam;
                        _SPECTScanWidget.SetParamLocked(true);
                    }
                    break;
                case "UnlockParam":
                    _SPECTScanWidget.SetParamLocked(false);
                    break;
                case "StartAcq":
                    if (_SPECTScanWidget.IsParamLocked && AcqState != eNovelAcqState.Acquiring)
                    {
                        OnAcqStateChanged(AcqState, eNovelAcqState.Acquiring);
                        Task.Run(() => Acquire());
                    }
                    break;
                case "SaveProtocol":
                    m_protocolStream = new NovelMemorySerializeStream();
                    Serialize(m_protocolStream);
                    break;
                case "LoadProtocol":
                    if (m_protocolStream != null)
                    {
                        m_protocolStream.BeginLoading();
                        Serialize(m_protocolStream);
                    }
                    break;
                case "DataFlowTurnOn":
                    OnDataFlowTurnOn(new NovelActivityDataInputer(eDataSourceType.DataSourceType_Scan_Register, data));
                    break;
            }
        }

        /// <summary>
        /// Ten beats from the stand-in device, each sent on the bus as the detector sends it.
        /// </summary>
        private void Acquire()
        {
            NovelSPECTDevice device = new NovelSPECTDevice();
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(500);
                CommonRealTimeImage image = device.NextRealTimeImage();
                m_iAvgBPM = (int)System.Math.Round(image.FHeartbeatRate);
                OnReceiveBusMessage("Detector_RealTimeImage_Event", new BusMessage() { pData = image.ToByteArray() });
            }
            m_HeartbeatInfoList = new List<float>(device.MsPerBeat);
            _SPECTScanWidget.Dispatcher.Invoke(() => OnAcqStateChanged(eNovelAcqState.Acquiring, eNovelAcqState.Finished));
        }

        public virtual void OnReceiveBusMessage(string messageID, BusMessage message)
        {
        }

        public virtual void OnDataFlowTurnOn(INovelActivityDataInputer inputer)
        {
            Inputers.Clear();
            Inputers.Add(inputer);
        }

        public virtual void Serialize(ISerializeStream stream)
        {
            if (stream.IsSaving())
            {
                stream.WriteString(ActivityDisplayName);
            }
            else
            {
                ActivityDisplayName = stream.ReadString();
            }
        }

        public virtual bool ReadActivityParam(string strParamFolderPath)
        {
            return true;
        }

        public virtual bool SaveActivityParam(string strParamFolderPath)
        {
            return true;
        }

        protected virtual void OnAcqStateChanged(eNovelAcqState oldState, eNovelAcqState newState)
        {
            AcqState = newState;
        }

        /// <summary>
        /// Once an acquisition has finished, its images are saved.
        /// </summary>
        protected void AftAcqStateChanged(eNovelAcqState newState)
        {
            if (newState == eNovelAcqState.Finished)
            {
                SaveDICOMFile();
            }
        }

        public virtual void SaveDICOMFile()
        {
        }
    }
}
