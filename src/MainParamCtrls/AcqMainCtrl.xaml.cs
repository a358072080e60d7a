/*
 * Builds the main acquisition parameter page: a grid of titled panels wrapping position, detector,
 * image, energy and correction, gating and stop-condition sub-controls, all bound to one
 * AcqMainCtrlViewModel. The scan type passed in is given to the view model and later decides which
 * patient positions are loaded. Changes reported from elsewhere arrive in RespondParamChanged,
 * which writes them into the view model's position model and, for table-layout values, has the
 * view model recompute table positions. The view model calls back through OnPositionAction so the
 * position panel's table preview redraws from that same model.
 */
using System;
using NovelSPECTAcqDefine;
using NovelSPECTScanGeneralControl;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using NovelLogManagement;
    using NovelSPECTAcqParamControl.MainParamCtrls;
    using NovelSPECTAcqParamControl.MainParamCtrls.Models;
    using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
    using NovelUILib;

    /// <summary>
    /// AcqMain control for ScanSetting
    /// </summary>
    public partial class AcqMainCtrl : UserControl, INovelSPECTScanParamControl
    {

        #region Members
        /// <summary>
        /// The view model is created in the constructor and used as DataContext.
        /// RespondParamChanged relies on it being non-null.
        /// </summary>
        public AcqMainCtrlViewModel AcqMain { get; set; }
        /// <summary>
        /// Kept so that DetectorMode changes look up patient positions for the same scan type the
        /// view model was given.
        /// </summary>
        private NovelScanType _ScanType = default(NovelScanType);
        private AcqPosition acqPosition = new AcqPosition();
        private AcqDetectorSet acqDetectorSet = new AcqDetectorSet();
        private AcqImageSet acqImage = new AcqImageSet();
        private AcqEnergyAndCorrectionInfo acqEnergyAndCorrectionInfo = new AcqEnergyAndCorrectionInfo();
        private AcqStopConditionGeneral acqStopConditionGeneral = new AcqStopConditionGeneral();
        private AcqGatingInfo acqGatingInfo = new AcqGatingInfo();

        #endregion

        #region Constructors

        public AcqMainCtrl(NovelScanType scanType)
        {
            InitializeComponent();

            // Row 0 holds the position panel across both columns. Rows 1 and 2 each pair two
            // panels side by side, and row 3 holds the stop conditions across both columns.
            NovelSetScanPanel setPositionPanel = new NovelSetScanPanel("位置信息", acqPosition);
            this.ScanSetting.Children.Add(setPositionPanel);
            Grid.SetRow(setPositionPanel, 0);
            Grid.SetColumn(setPositionPanel, 0);
            Grid.SetColumnSpan(setPositionPanel, 2);

            NovelSetScanPanel acqDetectorSetPanel = new NovelSetScanPanel("探头设置", acqDetectorSet);
            this.ScanSetting.Children.Add(acqDetectorSetPanel);
            Grid.SetRow(acqDetectorSetPanel, 1);
            Grid.SetColumn(acqDetectorSetPanel, 0);

            NovelSetScanPanel acqImageSetPanel = new NovelSetScanPanel("图像设置", acqImage);
            this.ScanSetting.Children.Add(acqImageSetPanel);
            Grid.SetRow(acqImageSetPanel, 1);
            Grid.SetColumn(acqImageSetPanel, 1);

            NovelSetScanPanel acqEnergyAndCorrectionInfoSetPanel = new NovelSetScanPanel("能量和校正信息", acqEnergyAndCorrectionInfo);
            this.ScanSetting.Children.Add(acqEnergyAndCorrectionInfoSetPanel);
            Grid.SetRow(acqEnergyAndCorrectionInfoSetPanel, 2);
            Grid.SetColumn(acqEnergyAndCorrectionInfoSetPanel, 0);

            NovelSetScanPanel acqGatingInfoSetPanel = new NovelSetScanPanel("门控信息", acqGatingInfo);
            this.ScanSetting.Children.Add(acqGatingInfoSetPanel);
            Grid.SetRow(acqGatingInfoSetPanel, 2);
            Grid.SetColumn(acqGatingInfoSetPanel, 1);

            NovelSetScanPanel acqStopConditionPanel = new NovelSetScanPanel("停止条件", acqStopConditionGeneral);
            this.ScanSetting.Children.Add(acqStopConditionPanel);
            Grid.SetRow(acqStopConditionPanel, 3);
            Grid.SetColumn(acqStopConditionPanel, 0);
            Grid.SetColumnSpan(acqStopConditionPanel, 2);

            _ScanType = scanType;
            if (this.AcqMain == null)
            {
                this.AcqMain = new AcqMainCtrlViewModel();
            }
            // SetScanType receives the view model's own current detector mode, so only the scan
            // type is applied here.
            this.AcqMain.SetScanType(scanType, this.AcqMain.CurrentDetectorMode);

            // Registers the callback through which the view model has the table preview redrawn.
            this.AcqMain.OnPositionAction(OnPositionAction);
            this.DataContext = this.AcqMain;
        }

        void OnPositionAction()
        {
            // Hands the whole position model to the position panel, which redraws its table
            // preview from it.
            this.acqPosition.PushTableImageValue(this.AcqMain.AcqPositionModel);
        }
        #endregion

        #region Public Method
        public string ParamControlName
        {
            get { return "主要参数"; }
        }

        public string ParamControlID
        {
            get { return "AcquireMainParam"; }
        }

        private NovelSPECTScanWidget _SPECTScanWidget;

        /// <summary>
        /// Stores the widget and passes it on only to the position panel; the other sub-panels are
        /// not given it.
        /// </summary>
        public void SetNovelSPECTScanWidget(NovelSPECTScanWidget novelSPECTScanWidget)
        {
            _SPECTScanWidget = novelSPECTScanWidget;

            if (acqPosition != null)
            {
                acqPosition.SetNovelSPECTScanWidget(_SPECTScanWidget);
            }
        }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
            try
            {
                // Each case converts paramData to the position model's type. A null paramData
                // throws on ToString(), and a failed conversion or cast also throws; both are
                // logged by the catch below rather than reaching the caller.
                switch (paramName)
                {
                    case "TableHeight":
                        // An empty string leaves the height unchanged; otherwise text such as
                        // "85.5" is stored as 85.5.
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            this.AcqMain.AcqPositionModel.TableHeight = Convert.ToDouble(paramData);
                        }
                        break;
                    case "ScanPart":
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            this.AcqMain.AcqPositionModel.ScanPart = paramData.ToString();
                        }
                        break;
                    case "DetectorMode":
                        // This case has no empty check: paramData must already be a
                        // GantryDetectorMode, or the cast throws.
                        NovelScanLocationParam.GantryDetectorMode mode = (NovelScanLocationParam.GantryDetectorMode)paramData;
                        this.AcqMain.AcqPositionModel.DetectorMode = mode;
                        // Patient positions depend on both scan type and detector mode, so the
                        // list is rebuilt and replaced as a new collection rather than edited in
                        // place.
                        ObservableCollection<NovelSPECTAcqConfigItem> ItemCollection = new ObservableCollection<NovelSPECTAcqConfigItem>();
                        NovelSPECTAcqConfigItem[] items = NovelSPECTAcqConfig.Instance.GetPatientPositions(_ScanType, mode);
                        foreach (NovelSPECTAcqConfigItem item in items)
                        {
                            ItemCollection.Add(item);
                        }
                        this.AcqMain.AcqPositionModel.PatientPositionsDataSource = ItemCollection;
                        break;
                    case "ScanDirection":
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            // ScanDirection, BedNumber, OverlappingRange and bScanOnExtender all
                            // change the table layout. Each is stored and then followed by a
                            // recalculation of table positions; for example, BedNumber "3" stores
                            // 3 and then recalculates.
                            int value = Convert.ToInt32(paramData);
                            this.AcqMain.AcqPositionModel.ScanDirection = value;
                            AcqMain.OnCalcTablePositionCommand();
                        }
                        break;
                    case "BedNumber":
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            int value = Convert.ToInt32(paramData);
                            this.AcqMain.AcqPositionModel.BedNumber = value;
                            AcqMain.OnCalcTablePositionCommand();
                        }
                        break;
                    case "OverlappingRange":
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            int value = Convert.ToInt32(paramData);
                            AcqMain.AcqPositionModel.OverlappingRange = value;
                            AcqMain.OnCalcTablePositionCommand();
                        }
                        break;
                    case "bScanOnExtender":
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            bool value = Convert.ToBoolean(paramData);
                            AcqMain.AcqPositionModel.IsScanOnExtenderEnable = value;
                            AcqMain.OnCalcTablePositionCommand();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Only the message is logged; the model keeps any value assigned before the
                // exception.
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "RespondParamChanged", "RespondParamChanged catch ex, error: {0}", ex.Message);
            }
        }

        public object GetParamValue(string paramName)
        {
            return null;
        }

        //此事件为全局设定，分发给其他功能小面板
        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle
        {
            get
            {
                return _ParamControlEventHandle;
            }

            set
            {
                // Setting the handle also passes it to the position panel, so that panel's edits
                // reach the same receiver; no other sub-panel is given it here.
                _ParamControlEventHandle = value;
                acqPosition.ParamControlEventHandle = _ParamControlEventHandle;
            }
        }

        private INovelSPECTScanParamControlEventHandle _ParamControlEventHandle;

        #endregion
    }
}
