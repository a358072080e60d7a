/*
 * View model behind the main acquisition panels. It owns the sub-models for position, detectors,
 * image, gating, energy/correction and the general stop condition, and creates the commands the
 * panels execute. SetScanType fills fresh lists from the NovelSPECTAcqConfig singleton: patient
 * positions, energy presets, collimators and detector modes. It also sets fixed matrix,
 * starting-angle and gating choices. GetParams copies the sub-models into the caller's ref
 * structures, and SetParams does the reverse, first rebuilding the lists for the incoming detector
 * mode. Callers register Action callbacks for CT and position changes, and each registration
 * replaces the previous one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using static NovelSPECTAcqDefine.NovelSPECTAcqConfig;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.GatingParamCtrls.ViewModel;
using NovelSPECTAcqParamControl.MainParamCtrls.Command;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using static NovelSPECTAcqDefine.NovelScanLocationParam;

namespace NovelSPECTAcqParamControl.MainParamCtrls.ViewModels
{
    public class AcqMainCtrlViewModel : BaseViewModel
    {
        #region 私有变量
        private NovelScanType scanType;
        private ObservableCollection<NovelSPECTAcqConfigItem> positionDataSource;
        private ObservableCollection<NovelSPECTAcqConfigItem> orientationDataSource;
        private ObservableCollection<NovelSPECTAcqConfigItem> energies;
        private ObservableCollection<NovelValue> collimatorDataSource;
        private ObservableCollection<NovelValue> probeModeDataSource;
        private AcqPositionModel selectedItem;
        private Action CTControlChanged;
        private Action ProtocolSourceChangedAction;
        private Action PositionAction;
        private NovelStaticScanStopCriteria StaticScanStopCriteria = new NovelStaticScanStopCriteria();
        private bool bChangedValue = false;
        #endregion
        /// <summary>
        /// StopConditionGeneralModel is made here for every scan type, since energy and detector
        /// changes, stop-time input and the public GetParams and SetParams all use it.
        /// SetVisibility with a Static or gated scan type replaces it and shows its panel.
        /// </summary>
        public AcqMainCtrlViewModel()
        {
            EnergySelectionChanged = new RelayCommandExc(EnergySelectedChanged);
            DetectorSelectionChanged = new RelayCommandExc(DetectorSelectedChanged);
            CTParamControlChanged = new RelayCommandExc(OnCTParamControlChanged);
            CalcTablePositionCommand = new RelayCommandExc(OnCalcTablePositionCommand);
            InputStopTimeCommand = new RelayCommandExc(OnInputStopTimeCommand);
            MainCtrlModel = new AcqMainCtrlModel();
            AcqPositionModel = new AcqPositionModel();
            AcqDetectorSet = new AcqDetectorSetModel();
            AcqImageSet = new AcqImageSetModel();
            GatingViewModule = new NovelGatingViewModule();
            AcqEnergyCorrectionModel = new AcqEnergyAndCorrectionModel();
            StopConditionGeneralModel = new AcqStopConditionGeneralModel();
            positionDataSource = new ObservableCollection<NovelSPECTAcqConfigItem>();
            orientationDataSource = new ObservableCollection<NovelSPECTAcqConfigItem>();
            energies = new ObservableCollection<NovelSPECTAcqConfigItem>();
            // InitCtrls needs MainCtrlModel, which is created above; it collapses every panel so
            // that SetVisibility can later reveal only the ones a scan type uses.
            InitCtrls();
        }

        /// <summary>
        /// Scan types other than Static and gated leave every panel collapsed.
        /// </summary>
        public AcqMainCtrlViewModel(NovelScanType AcqType) : this()
        {
            // The stored scanType is reused later: by SetParams, which calls SetScanType with it,
            // and by GetParams for its Emission check.
            scanType = AcqType;
            SetVisibility(scanType);
        }


        #region 属性


        public AcqMainCtrlModel MainCtrlModel { get; set; }
        public AcqPositionModel AcqPositionModel { get; set; }
        public AcqDetectorSetModel AcqDetectorSet { get; set; }
        public AcqImageSetModel AcqImageSet { get; set; }
        public NovelGatingViewModule GatingViewModule { get; set; }
        public AcqEnergyAndCorrectionModel AcqEnergyCorrectionModel { get; set; }
        private AcqStopConditionGeneralModel stopConditionGeneralModel;
        /// <summary>
        /// Raises its change, so the stop-condition view follows the model that SetScanType makes.
        /// </summary>
        public AcqStopConditionGeneralModel StopConditionGeneralModel
        {
            get { return stopConditionGeneralModel; }
            set
            {
                stopConditionGeneralModel = value;
                OnPropertyChanged("StopConditionGeneralModel");
            }
        }

        public GantryDetectorMode CurrentDetectorMode { get; set; }

        public AcqPositionModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }
        #endregion

        #region 初始化

        public void SetScanType(NovelScanType AcqType, GantryDetectorMode detectorMode)
        {
            scanType = AcqType;
            CurrentDetectorMode = detectorMode;
            // For Static and gated, this replaces StopConditionGeneralModel with a new one. Any
            // earlier stop-condition values are dropped.
            SetVisibility(scanType);
            NovelSPECTAcqConfigItem[] patientPositions = NovelSPECTAcqConfig.Instance.GetPatientPositions(AcqType, detectorMode);
            // Unlike collimators and detectorModes below, patientPositions and energyPreset are
            // iterated without a null check, so they are expected to be arrays.
            NovelSPECTAcqConfigItem[] energyPreset = NovelSPECTAcqConfig.Instance.GetEnergySessions();
            NM_CollimatorParam[] collimators = NovelSPECTAcqConfig.Instance.GetAllCollimators(false);
            NovelSPECTAcqConfigItem[] detectorModes = NovelSPECTAcqConfig.Instance.GetGATED_DetectorModes();

            // Each call builds new collections instead of clearing the old ones, so views see the
            // new lists only through the model assignments further down.
            positionDataSource = new ObservableCollection<NovelSPECTAcqConfigItem>();
            foreach (var item in patientPositions)
            {
                positionDataSource.Add(item);
            }

            energies = new ObservableCollection<NovelSPECTAcqConfigItem>();
            foreach (var item in energyPreset)
            {
                energies.Add(item);
            }

            collimatorDataSource = new ObservableCollection<NovelValue>();
            // A null or empty collimator array gives an empty collimator source, not a null one.
            if (collimators != null && collimators.Length != 0)
            {
                foreach (var item in collimators)
                {
                    NovelValue novelValue = new NovelValue();
                    novelValue.Name = item.strCollName;
                    // The collimator name is shown and its numeric ID is kept as a string in
                    // Value.
                    novelValue.Value = item.shCollID.ToString();
                    collimatorDataSource.Add(novelValue);
                }
            }

            AcqPositionModel.PatientPositionsDataSource = positionDataSource;
            AcqDetectorSet.EnergySessionsSource = energies;
            // The same energies instance is given to both AcqDetectorSet and
            // AcqEnergyCorrectionModel, so both lists always hold the same presets.
            AcqEnergyCorrectionModel.EnergySessionsSource = energies;

            AcqEnergyCorrectionModel.CollimatorSource = collimatorDataSource;

            // If no detector modes come back, probeModeDataSource keeps whatever it held before,
            // which is null on the first call. That is the value assigned to ProbeModeDataSource
            // below.
            if (detectorModes != null && detectorModes.Length != 0)
            {
                probeModeDataSource = new ObservableCollection<NovelValue>();
                for (int i = 0; i < detectorModes.Length; i++)
                {
                    NovelValue novelValue = new NovelValue()
                    {
                        Name = detectorModes[i].Name,
                        Value = detectorModes[i].ID.ToString(),
                    };
                    probeModeDataSource.Add(novelValue);
                }

            }
            AcqPositionModel.ProbeModeDataSource = probeModeDataSource;

            // Only Name is filled in for these choices; Value keeps its default.
            AcqImageSet.MatrixSource = new List<NovelValue>()
            {
                new NovelValue(){Name="64x64" },
                new NovelValue(){Name="128x128"},
                new NovelValue(){Name="256x256"},
                new NovelValue(){Name="512x512"}
            };

            // Starting angles are offered as name strings, including negative values for the
            // opposite rotation sense.
            AcqPositionModel.StartingAngleSource = new List<NovelValue>()
            {
                new NovelValue(){Name="0" },
                new NovelValue(){Name="45"},
                new NovelValue(){Name="90"},
                new NovelValue(){Name="135"},
                 new NovelValue(){Name="170" },
                new NovelValue(){Name="180"},
                new NovelValue(){Name="225"},
                new NovelValue(){Name="270"},
                new NovelValue(){Name="-45" },
                new NovelValue(){Name="-90"},
                new NovelValue(){Name="-135"},
                new NovelValue(){Name="-180"},
                 new NovelValue(){Name="-225" },
                new NovelValue(){Name="-270"}
            };


            // Id and Code both carry the frame count. For example, the 16-frame entry has Id 16
            // and Code "16".
            GatingViewModule.ScanNumbers = new List<ScanNumber>()
            {
                new ScanNumber()
                {
                    Id=8,
                    Code="8",
                    Desc="8帧"
                },
                new ScanNumber()
                {
                    Id=16,
                    Code="16",
                    Desc="16帧"
                },

                new ScanNumber()
                {
                    Id=24,
                    Code="24",
                    Desc="24帧"
                },
                new ScanNumber()
                {
                    Id=32,
                    Code="32",
                    Desc="32帧"
                }
            };

            // Entries are numbered 0 to 4 in Id, and each carries a code string that matches its
            // description.
            GatingViewModule.EdatescanNumbers = new List<ScanNumber>
            {
                new ScanNumber()
                {
                    Id=0,
                    Code= "GTFT_1_3_2_3",
                    Desc="前1/3后2/3"
                },
                new ScanNumber()
                {
                    Id=1,
                    Code= "GTFT_1_0",
                    Desc="前1后0"
                },

                new ScanNumber()
                {
                    Id=2,
                    Code="GTFT_0_1",
                    Desc= "前0后1"
                },
                new ScanNumber()
                {
                    Id=3,
                    Code="GTFT_1_2_1_2",
                    Desc="前1/2后1/2"
                },

                new ScanNumber()
                {
                    Id=4,
                    Code="GTFT_2_3_1_3",
                    Desc="前2/3后1/3"
                }

            };

        }

        /// <summary>
        /// 初始化时，将所有控件的Visibility设为Collapse
        /// </summary>
        private void InitCtrls()
        {
            // Nothing happens if MainCtrlModel is null. This method runs only from the
            // constructor, so later scan-type changes never collapse panels again.
            if (MainCtrlModel != null)
            {
                Visibility visibility = Visibility.Collapsed;
                MainCtrlModel.StopConditionGeneralVisibility = visibility;
                MainCtrlModel.StopConditionTDVisibility = visibility;
                MainCtrlModel.StopConditionTGVisibility = visibility;
                MainCtrlModel.CTSetVisibility = visibility;
                MainCtrlModel.StopConditionWholeVisibility = visibility;
                MainCtrlModel.CTSetVisibility = visibility;
                MainCtrlModel.HeartVisibility = visibility;
                MainCtrlModel.IsStartingAngle = visibility;
                MainCtrlModel.IsAcqContinousOrDynamicVisibility = visibility;
                MainCtrlModel.StopConditionBeatsVisibility = visibility;
            }
        }

        /// <summary>
        /// 扫描类型 显示相关参数
        /// </summary>
        /// <param name="scanType"></param>
        private void SetVisibility(NovelScanType scanType)
        {
            // Only Static and gated scans change anything here. Cardiac whole body and all other
            // types fall through. Because nothing re-collapses the panels, any panel made Visible
            // by an earlier call stays Visible.
            switch (scanType)
            {
                case NovelScanType.ENovelScanType_Static:
                case NovelScanType.scanGatedAcq:
                    // The setter raises StopConditionGeneralModel's change notification, so bound
                    // views switch to the new model.
                    StopConditionGeneralModel = new AcqStopConditionGeneralModel();
                    MainCtrlModel.StopConditionGeneralVisibility = Visibility.Visible;
                    MainCtrlModel.HeartVisibility = Visibility.Visible;
                    break;

                case NovelScanType.ENovelScanType_CardiacWholeBody:
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region ICommand
        /// <summary>
        /// 能量改变
        /// </summary>
        private void EnergySelectedChanged()
        {
            if (AcqDetectorSet == null)
                return;

            ObservableCollection<EnergySet> EnergyData = new ObservableCollection<EnergySet>();
            // The session is looked up by the chosen preset name. If the lookup gives null, the
            // existing EnergySetDataSource is left as it was.
            var energySession = GetEnergySessionInfo(AcqEnergyCorrectionModel.EnergyPreset);
            if (energySession != null)
            {
                // The session's energy sets are copied into a new ObservableCollection, so the
                // stop-condition list does not share the session's own list.
                energySession.vecEnergySets.ForEach(energySet =>
                {
                    EnergyData.Add(energySet);
                });
                StopConditionGeneralModel.EnergySetDataSource = EnergyData;
            }
        }

        private EnergySession GetEnergySessionInfo(string energyName)
        {
            return NovelSPECTAcqConfig.Instance.GetEnergySession(energyName);
        }

        /// <summary>
        /// 探头改变
        /// </summary>
        private void DetectorSelectedChanged()
        {
            // The checks run in sequence and the last matching call wins. Detector1 only gives 0,
            // Detector2 only gives 1, neither gives -1. With both on, the calls are 0, then 1,
            // then 2, so the list ends up updated for 2.
            if (AcqDetectorSet.Detector1)
            {
                StopConditionGeneralModel.UpdateDetectorDataSource(0);
            }
            if (AcqDetectorSet.Detector2)
            {
                StopConditionGeneralModel.UpdateDetectorDataSource(1);
            }
            if (AcqDetectorSet.Detector1 && AcqDetectorSet.Detector2)
            {
                StopConditionGeneralModel.UpdateDetectorDataSource(2);
            }
            if (!AcqDetectorSet.Detector1 && !AcqDetectorSet.Detector2)
            {
                StopConditionGeneralModel.UpdateDetectorDataSource(-1);
            }
        }

        /// <summary>
        /// CT控件中某个控件被改变
        /// </summary>
        public void OnCTControlChanged(Action action)
        {
            // Only one callback is held, so a later registration replaces the earlier one.
            CTControlChanged = action;
        }

        /// <summary>
        /// CT控件中某个控件被改变
        /// </summary>
        private void OnCTParamControlChanged()
        {
            // Fired through the CTParamControlChanged command; nothing happens if no callback is
            // registered.
            if (CTControlChanged != null)
                CTControlChanged();
        }


        public void OnProtocolChangedAction(Action action)
        {
            // Stores one protocol-change callback, replacing any earlier one.
            ProtocolSourceChangedAction = action;
        }

        private void OnProtocolChangedAction()
        {
            if (ProtocolSourceChangedAction != null)
                ProtocolSourceChangedAction();
        }


        public void OnPositionAction(Action positionInfo)
        {
            // Called after every table-position recalculation; registering again replaces the
            // previous callback.
            PositionAction = positionInfo;
        }

        /// <summary>
        /// 计算床位置
        /// </summary>
        public void OnCalcTablePositionCommand()
        {
            OnCalcTablePosition();
        }

        public void OnInputStopTimeCommand()
        {
            // An empty or null stop time skips validation, so clearing the field is not checked.
            if (!string.IsNullOrEmpty(StopConditionGeneralModel.StopTime))
            {
                double stopTime = 0;
                // VerificationInput checks the entered time against the selected date unit.
                StopConditionGeneralModel.VerificationInput(StopConditionGeneralModel.StopDateUnit, StopConditionGeneralModel.StopTime, out stopTime);
            }
        }

        private void OnCalcTablePosition()
        {
            if (AcqPositionModel != null)
            {
                // The position is recalculated first and the callback runs afterwards, so the
                // callback sees the updated position.
                AcqPositionModel.CalcTablePosition();
                if (PositionAction != null)
                    PositionAction();
            }
        }

        public ICommand EnergySelectionChanged { get; set; }//扫描参数界面 能量条件改变

        public ICommand DateUnitSelectionChanged { get; set; }//扫描参数界面 停止时间相关

        public ICommand DetectorSelectionChanged { get; set; }//扫描参数界面 探头条件改变

        public ICommand CTParamControlChanged { get; set; }//扫描参数界面 CT添加

        public ICommand ProtocolSourceChanged { get; set; }

        public ICommand RotationOrientationTypeChanged { get; set; }

        public ICommand TotalAnglesSelectionChanged { get; set; }

        public ICommand CalcTablePositionCommand { get; set; }//计算床位置

        public ICommand InputStopTimeCommand { get; set; }//输入停止时间
        #endregion

        #region 界面参数转化 模型参数

        /// <summary>
        /// 获取界面参数
        /// </summary>
        /// <param name="locationScanParam"></param>
        /// <param name="detectorImageParam"></param>
        /// <param name="gatedScanParam"></param>
        /// <returns></returns>
        public bool GetParams(ref NovelScanLocationParam locationScanParam, ref NovelDetectorImaging detectorImageParam, ref NovelGatedScanParam gatedScanParam)
        {
            // The private overload fills location and detector-image data first. The
            // stop-condition model then writes into all three structures, so it can overwrite
            // fields the other sub-models set.
            this.GetParams(ref locationScanParam, ref detectorImageParam);
            StopConditionGeneralModel.GetParams(ref locationScanParam, ref detectorImageParam, ref gatedScanParam);
            // The sub-models' results are not checked; this always returns true.
            return true;
        }

        /// <summary>
        /// 获取界面参数
        /// </summary>
        /// <param name="locationScanParam"></param>
        /// <param name="detectorImageParam"></param>
        /// <returns></returns>
        private bool GetParams(ref NovelScanLocationParam locationScanParam, ref NovelDetectorImaging detectorImageParam)
        {
            AcqPositionModel.GetParams(ref locationScanParam);
            // For Emission scans both detector flags are forced on before AcqDetectorSet writes
            // its parameters. This also changes the view model's own Detector1 and Detector2
            // values.
            if (scanType == NovelScanType.ENovelScanType_Emission)
            {//Emission采集类型下，两个探头都为真
                AcqDetectorSet.Detector1 = AcqDetectorSet.Detector2 = true;
            }
            AcqDetectorSet.GetParams(ref detectorImageParam);

            AcqEnergyCorrectionModel.GetParam(ref detectorImageParam);
            AcqImageSet.GetParams(ref detectorImageParam);
            return true;
        }

        /// <summary>
        /// 设定参数
        /// </summary>
        /// <param name="locationScanParam"></param>
        /// <param name="detectorImageParam"></param>
        /// <param name="gatedScanParam"></param>
        /// <returns></returns>
        public bool SetParams(NovelScanLocationParam locationScanParam, NovelDetectorImaging detectorImageParam, NovelGatedScanParam gatedScanParam)
        {
            SetParams(locationScanParam, detectorImageParam);
            // This runs after the private SetParams. For Static or gated scans, SetScanType inside
            // it has already replaced StopConditionGeneralModel, so these values go into the new
            // model.
            StopConditionGeneralModel.SetParams(detectorImageParam, gatedScanParam);
            return true;
        }

        /// <summary>
        /// 设定参数
        /// </summary>
        /// <param name="locationScanParam"></param>
        /// <param name="detectorImageParam"></param>
        /// <returns></returns>
        private bool SetParams(NovelScanLocationParam locationScanParam, NovelDetectorImaging detectorImageParam)
        {
            // Rebuilds every list for the stored scan type and the incoming detector mode before
            // any sub-model receives values. For Static and gated scans this also resets the
            // stop-condition model.
            SetScanType(scanType, locationScanParam.eDetectorMode);
            // The position model gets the detector mode before its own SetParams runs.
            AcqPositionModel.DetectorMode = locationScanParam.eDetectorMode;
            AcqPositionModel.SetParams(locationScanParam);
            AcqDetectorSet.SetParams(detectorImageParam);
            AcqImageSet.SetParams(detectorImageParam);
            AcqEnergyCorrectionModel.SetParam(detectorImageParam);
            return true;
        }
        #endregion
    }

}
