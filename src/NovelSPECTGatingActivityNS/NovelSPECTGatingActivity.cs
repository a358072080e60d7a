/*
 * Runs a gated SPECT acquisition: four parameter controls edit one shared NovelGatedScanParam held
 * in SPECTScanParam, and ConfigAcqParm pulls their values back into it. GenerateAcqParam then
 * computes the pixel size, validates the result and converts it to protocol parameters. Saved
 * settings flow the other way: ReadActivityParam and Serialize rebuild SPECTScanParam and push it
 * into every control. While scanning, real-time detector bus messages refresh the heart-rate
 * figures and chart on the gating control. After acquisition, SaveDICOMFile combines the scan
 * parameters with registration data, real-time image position and heartbeat data to write DICOM
 * output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

using NovelGeneralAcqActivityNS;
using NovelGeneralAcqActivityNS.Util;

using NovelSPECTAcqDefine;
using NovelMedicalInterface.Serialize;
using NovelSPECTScanGeneralControl;
using NovelSPECTAcqParamControl.MainParamCtrls;
using NovelSPECTAcqParamControl.ScanStatusCtrls;
using NovelSPECTAcqParamControl.GatingParamCtrls;
using NovelSPECTAcqParamControl.MorePositionCtrls;
using NovelSPECTAcqParamControl;
using NovelBusInterface;
using NovelProtocolInterface;
using NovelImageInterface;
using NovelDBDefine.DTO.Scan;
using NovelGeneralAcqActivityNS.NovelNetConnector;
using NovelSPECTAcqDefine.Params;

namespace NovelSPECTGatingActivityNS
{
    /// <summary>
    /// Adds heart-gating controls and real-time heartbeat display to the general SPECT scan
    /// activity, and persists its settings both as an XML file and through the activity
    /// serialization stream.
    /// </summary>
    public class NovelSPECTGatingActivity : NovelSPECTScanGeneralActivity<NovelGatedScanParam>, INovelSPECTScanWidgetCommandOwner, INovelImageViewControllerEvent
    {
        public override string ActivityName
        {
            get
            {
                return "NovelSPECTGatingActivity";
            }
        }

        public override NovelScanType ScanActivityType
        {
            get
            {
                return NovelScanType.scanGatedAcq;
            }
        }

        //主控件
        private AcqMainCtrl mainScanParamControl = new AcqMainCtrl(NovelScanType.scanGatedAcq);
        //门控控件
        private GatingParamControl gatingParamControl = new GatingParamControl(NovelScanType.scanGatedAcq);
        //高级设置
        private ScanAdvanceSettingControl advanceSettingControl = new ScanAdvanceSettingControl(NovelScanType.scanGatedAcq);
        /// <summary>
        /// Editor for additional bed positions; the constructor makes it share the main control's
        /// position model.
        /// </summary>
        private AcqMorePositionSet acqMorePositionSetControl = new AcqMorePositionSet(NovelScanType.scanGatedAcq);

        //画哪个曲线图
        List<ulong> _ShowCurve = new List<ulong>();

        /// <summary>
        /// Links the sub-controls to view models owned by the main control, so edits in the gating
        /// and position panels land in the same models that AcqMain reads. The position model is
        /// only shared when both the main model and the position-set model exist.
        /// </summary>
        public NovelSPECTGatingActivity()
        {
            if (null != this.mainScanParamControl.AcqMain && null != acqMorePositionSetControl.AcqMorePositionModel)
            {
                acqMorePositionSetControl.SetAcqPositionModel(this.mainScanParamControl.AcqMain.AcqPositionModel);
            }
            this.gatingParamControl.SetGatingModel(this.mainScanParamControl.AcqMain.GatingViewModule);
            this.gatingParamControl.IsVisibleChanged += this.GatingParamControl_IsVisibleChanged;
        }

        /// <summary>
        /// When the gating panel becomes visible, the scan widget's parameter lock mask is set with
        /// a zero margin, the fixed value 430 and the panel's current width. Any other case,
        /// including a sender that is not a GatingParamControl, restores the mask's previous size.
        /// </summary>
        private void GatingParamControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            GatingParamControl control = sender as GatingParamControl;
            if (null != control && control.IsVisible == true)
            {
                _SPECTScanWidget.SetLockParamMaskSize(new Thickness(0,0,0,0),430, control.ActualWidth);
            }
            else
            {
                _SPECTScanWidget.RevertLockParamMaskSize();
            }
        }

        /// <summary>
        /// Setup runs only when the base Init returns 0. It then starts from a fresh gated
        /// parameter object and registers the four controls in a fixed order. Any other return code
        /// is passed back unchanged and nothing here is set up.
        /// </summary>
        public override int Init()
        {
            int nInitRet = base.Init();
            if (nInitRet == 0)
            {
                SPECTScanParam = new NovelGatedScanParam();
                SPECTScanParam.genenralScanParam.eScanType = NovelScanType.scanGatedAcq;
                this._ActivityPanel = null;
                if (null != this.mainScanParamControl)
                {
                    // The main control needs the scan widget before it is registered, so it can
                    // work with the widget from the start.
                    this.mainScanParamControl.SetNovelSPECTScanWidget(this._SPECTScanWidget);
                }
                base.AddScanParamControl(this.mainScanParamControl);
                base.AddScanParamControl(this.gatingParamControl);
                base.AddScanParamControl(this.advanceSettingControl);
                base.AddScanParamControl(acqMorePositionSetControl);

                this.SetTitle("门控采集");
            }

            return nInitRet;
        }

        /// <summary>
        /// Makes sure every sub-object exists so the ref-based GetParams calls have targets. It
        /// stamps the activity name, series name and scan type, then reads the main, advanced and
        /// gating controls in that order. It stops at the first control that fails, so fields from
        /// earlier controls are already overwritten when it returns false.
        /// </summary>
        private bool ConfigAcqParm()
        {
            if (null == SPECTScanParam.detectorImageParam)
                SPECTScanParam.detectorImageParam = new NovelDetectorImaging();
            if (null == SPECTScanParam.gatedParam)
                SPECTScanParam.gatedParam = new NovelGatedParam();
            if (null == SPECTScanParam.genenralScanParam)
                SPECTScanParam.genenralScanParam = new NovelGeneralScanParam();
            if (null == SPECTScanParam.locationScanParam)
                SPECTScanParam.locationScanParam = new NovelScanLocationParam();

            SPECTScanParam.genenralScanParam.strActivityName = this.ActivityDisplayName;
            SPECTScanParam.genenralScanParam.strSeriesName = this.ActivityDisplayName;
            SPECTScanParam.genenralScanParam.eScanType = NovelScanType.scanGatedAcq;
            // The main control also receives the whole SPECTScanParam by reference, so it can fill
            // fields outside location and detector settings or replace the object.
            if (!this.mainScanParamControl.AcqMain.GetParams(ref SPECTScanParam.locationScanParam, ref SPECTScanParam.detectorImageParam, ref SPECTScanParam))
            {
                return false;
            }
            if (!this.advanceSettingControl.GetParams(ref SPECTScanParam.genenralScanParam))
            {
                return false;
            }
           if (!this.gatingParamControl.GetParams(ref SPECTScanParam.gatedParam))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the protocol parameters in four stages: collect from the controls, compute the
        /// pixel size, validate, then convert. Each failing stage stops the pipeline and returns
        /// false; CheckParam shows its own message, the other stages show a message box here.
        /// </summary>
        protected override bool GenerateAcqParam(ref NmScanEntireProtoParam acqParam)
        {
            if (!ConfigAcqParm())
            {
                MessageBox.Show("获取参数失败", "锁定参数", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            // The pixel size is computed from the detector settings just collected, so it must
            // come after ConfigAcqParm.
            if (!SPECTAcqParamFun.CalcPixelSize(ref SPECTScanParam.detectorImageParam))
            {
                MessageBox.Show("计算像素尺寸失败", "锁定参数", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            if (!CheckParam(this.SPECTScanParam)) return false;

            //转换参数为协议参数
            if (!NovelSPECTAcqParamHelper.Instance.SetStaticGatingAcqParam(this.SPECTScanParam, ref acqParam))
            {
                MessageBox.Show("转换参数失败", "锁定参数", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Validation requires at least one detector with bDetectorUsed set; an empty detector list
        /// fails the check. If an installed collimator is known and differs from the selected one,
        /// the user chooses. Yes adopts the installed collimator's name and ID and passes; No
        /// rejects the parameters.
        /// </summary>
        public bool CheckParam(NovelGatedScanParam novelGatedParam)
        {
            //检测参数合理性
            string strMsg = "";
            //探头必须有一个采集
            bool bDetector = false;
            foreach (NovelDetectorImaging.NovelSingleDetectorInfo singInfo in novelGatedParam.detectorImageParam.vecSingleDetectorInfo)
            {
                if (singInfo.bDetectorUsed)
                {
                    bDetector = true;
                    break;
                }
            }
            if (!bDetector)
            {
                strMsg += "必须有一个探头采集；";
            }

            // Only the detector rule adds to strMsg, so it is shown only when that rule fails.
            if (!bDetector)
            {
                MessageBox.Show(strMsg, "锁定参数", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            // An empty CurrentCollName skips the collimator comparison entirely.
            if (this.CurrentCollName != "")
            {
                if (this.CurrentCollName != novelGatedParam.detectorImageParam.strCollName)
                {
                    string strMsg1 = "选择的准直器 " + novelGatedParam.detectorImageParam.strCollName +
                        " 与安装的准直器 " + this.CurrentCollName + " 不一致,是否继续？";
                    if (MessageBox.Show(strMsg1, "提示", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                    {
                        novelGatedParam.detectorImageParam.strCollName = this.CurrentCollName;

                        
                        //从配置获取设备实际的ID，为ID赋值
                        NM_CollimatorParam[] arrCollimator = NovelSPECTAcqConfig.Instance.GetAllCollimators();
                        // The first configured collimator whose name matches supplies nCollID. If
                        // none matches, nCollID keeps its previous value while the name is still
                        // replaced.
                        if (arrCollimator != null && arrCollimator.Length > 0)
                        {
                            foreach (NM_CollimatorParam param in arrCollimator)
                            {
                                if (param.strCollName == this.CurrentCollName 
                                    && !string.IsNullOrEmpty(param.shCollID.ToString()))
                                {
                                    novelGatedParam.detectorImageParam.nCollID = param.shCollID;
                                    break;
                                }
                            }
                        }
                        
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The base handler runs first for every message. Only the real-time image event is decoded
        /// here, as a protobuf CommonRealTimeImage, and the UI update is queued with BeginInvoke
        /// onto the gating control's dispatcher thread.
        /// </summary>
        public override void OnReceiveBusMessage(string messageID, BusMessage message)
        {
            base.OnReceiveBusMessage(messageID, message);
            if (messageID == "Detector_RealTimeImage_Event")
            {
                CommonRealTimeImage realTime = CommonRealTimeImage.Parser.ParseFrom(message.pData);
                this.gatingParamControl.Dispatcher.BeginInvoke(new Action(() => 
                {
                    this.gatingParamControl.AverageHeartRate = realTime.FHeartbeatRate;

                    // The "0" format rounds to a whole number, so a rate of 72.6 shows as "73
                    // bpm".
                    this.gatingParamControl.TimeHeartNum.Text = realTime.FHeartbeatRate.ToString("0 bpm");

                    this.gatingParamControl.AcpectHeartNum.Text = realTime.NValidHeartbeat.ToString("0 beats");
                    // Rejected beats are total minus valid; for example, 60 total and 55 valid
                    // shows "5 beats".
                    this.gatingParamControl.DeleteHeartNum.Text =(realTime.NTotalHeartbeat- realTime.NValidHeartbeat).ToString("0 beats");
                    // The chart is cleared on every message and fully redrawn from the latest
                    // curve, so points never build up across messages.
                    this.gatingParamControl.barHeartChar.ClearPoints();
                    if (this.gatingParamControl.heartrate_rb.IsChecked.Value)
                    {
                        // The X range equals the point count and each point's index is its
                        // position in the curve. With 30 values, X runs over indices 0 to 29.
                        gatingParamControl.barHeartChar.MaxValue_X = realTime.VecCursOfHearBeatsPerMin.Count;

                        for (int i = 0; i < realTime.VecCursOfHearBeatsPerMin.Count; i++)
                        {
                            var pointData = new BarCharCtrl.PointData();
                            pointData.Index = i;
                            pointData.Value = realTime.VecCursOfHearBeatsPerMin[i];
                            this.gatingParamControl.barHeartChar.UpdateChart(pointData);
                        }
                    }
                    // The per-beat duration curve is drawn when its radio button is checked; the
                    // two curves are chosen by separate checks.
                    if (this.gatingParamControl.heartbeat_rb.IsChecked.Value)
                    {
                        gatingParamControl.barHeartChar.MaxValue_X = realTime.VecCursOfmsPerHeartBeat.Count;

                        for (int i = 0; i < realTime.VecCursOfmsPerHeartBeat.Count; i++)
                        {
                            var pointData = new BarCharCtrl.PointData();
                            pointData.Index = i;
                            pointData.Value = realTime.VecCursOfmsPerHeartBeat[i];
                            this.gatingParamControl.barHeartChar.UpdateChart(pointData);
                        }
                    }
                }));
               
            }
        }

        /// <summary>
        /// 模式切换
        /// </summary>
        /// <param name="strCommandID"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override int OnCustomPanelCommand(string strCommandID, object value)
        {
            // Accepts any panel command and returns 0 without acting on it.
            return 0;
        }

        public override void OnSPECTScanCommand(string strCommand, object data)
        {
            // Gated scanning adds no scan commands of its own; all are handled by the base
            // activity.
            base.OnSPECTScanCommand(strCommand, data);
        }

        /// <summary>
        /// 必须重载该方法
        /// </summary>
        /// <param name="strParamFolderPath"></param>
        /// <returns></returns>
        public override bool ReadActivityParam(string strParamFolderPath)
        {
            // Settings are stored as "<ActivityUID>.xml" in the given folder. If that file is
            // absent, current parameters stay in place and the method still reports success. After
            // loading, the parameters are pushed into each of the four controls.
            string strPath = Path.Combine(strParamFolderPath, (this.ActivityUID + ".xml"));
            if (File.Exists(strPath))
            {
                xml_serializer_manager xmlSerializer = new xml_serializer_manager();
                this.SPECTScanParam = xmlSerializer.deserialize_from_xml(strPath, typeof(NovelGatedScanParam)) as NovelGatedScanParam;
                this.advanceSettingControl.SetParams(this.SPECTScanParam.genenralScanParam);
                this.mainScanParamControl.AcqMain.SetParams(this.SPECTScanParam.locationScanParam, this.SPECTScanParam.detectorImageParam, SPECTScanParam);

                this.gatingParamControl.SetParams(this.SPECTScanParam.gatedParam);
                this.acqMorePositionSetControl.AcqMorePositionModel.SetParams(this.SPECTScanParam.locationScanParam);
            }
            return true;
        }

        /// <summary>
        /// The parameter object is created first if missing, so both saving and loading have an
        /// object to work with. The result of ConfigAcqParm is not checked, so a partial collection
        /// is still written.
        /// </summary>
        public override void Serialize(ISerializeStream stream)
        {
            if (null == this.SPECTScanParam)
            {
                this.SPECTScanParam = new NovelGatedScanParam();
            }
            if (stream.IsSaving())
            {
                //转存时将参加一次 再存储
                ConfigAcqParm();
            }
            //序列化参数前必须先执行基类序列化
            base.Serialize(stream);

            // The same helper reads or writes depending on the stream direction. It takes the
            // parameters by reference, so loading can replace SPECTScanParam before it is pushed
            // into the controls below.
            NovelSPECTAcqParamSerializeHelper.Serialize(stream, ref this.SPECTScanParam);
            if (!stream.IsSaving() && null != this.SPECTScanParam)
            {
                this.advanceSettingControl.SetParams(this.SPECTScanParam.genenralScanParam);
                this.mainScanParamControl.AcqMain.SetParams(this.SPECTScanParam.locationScanParam, this.SPECTScanParam.detectorImageParam, this.SPECTScanParam);
                this.gatingParamControl.SetParams(this.SPECTScanParam.gatedParam);
                this.acqMorePositionSetControl.AcqMorePositionModel.SetParams(this.SPECTScanParam.locationScanParam);
            }
        }

        /// <summary>
        /// The current control values are collected before writing. The method reports success
        /// regardless of what ConfigAcqParm returns.
        /// </summary>
        public override bool SaveActivityParam(string strParamFolderPath)
        {
            string strPath = Path.Combine(strParamFolderPath, (this.ActivityUID + ".xml"));
            xml_serializer_manager xmlSerializer = new xml_serializer_manager();
            ConfigAcqParm();

            xmlSerializer.serialize_to_xml(strPath, this.SPECTScanParam);
            return true;
        }

        /// <summary>
        /// The base state handling runs first. Exceptions from the follow-up step are logged as a
        /// DICOM save failure and not passed on, so a state change is never interrupted by it.
        /// </summary>
        protected override void OnAcqStateChanged(NovelSPECTAcqDefine.eNovelAcqState oldState, NovelSPECTAcqDefine.eNovelAcqState newState)
        {
            base.OnAcqStateChanged(oldState, newState);
            try
            {
                base.AftAcqStateChanged(newState);
            }
            catch(Exception ex)
            {
                NovelLogManagement.NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "NovelSPECTGatingActivity"
                    , "Save DICOM file failed, error: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Runs after the base save and only when a current scan exists. The acquired-image folder
        /// is built as serverPath\&lt;command UID&gt;\Acquired; for command UID 1234 that is
        /// "&lt;server&gt;\1234\Acquired".
        /// </summary>
        public override void SaveDICOMFile()
        {
            base.SaveDICOMFile();
             string acqFilePath = null;
            if (_CurrentScanParam != null)
            {
                string strCmdUID = _CurrentScanParam.NCmdUID.ToString();

                string serverPath = NetworkConnection.GetServerPath();
                acqFilePath = serverPath + "\\" + strCmdUID + "\\Acquired";

                RegisterDTO registerDTO = null;
                // The first inputer supplies registration data only when its source is a scan
                // registration; otherwise the DICOM info carries a null registration.
                if (Inputers.Count > 0)
                {
                    if (null != Inputers[0].DataSource && Inputers[0].DataSource.DataType.DataSourceType == eDataSourceType.DataSourceType_Scan_Register)
                    {
                        registerDTO = Inputers[0].DataSource.DataBody as RegisterDTO;
                    }
                }

                // The patient position is the last real-time image position, stored as three
                // strings for X, Y and Z.
                List<string> ImagePositionPatient = new List<string>();
                ImagePositionPatient.Add(_RealTimeImagePositionX.ToString());
                ImagePositionPatient.Add(_RealTimeImagePositionY.ToString());
                ImagePositionPatient.Add(_RealTimeImagePositionZ.ToString());

                // These are the DICOM Image Orientation (Patient) row and column direction
                // cosines: rows along the patient X axis (1,0,0) and columns along the patient Y
                // axis (0,1,0).
                List<string> ImageOrientationPatient = new List<string>();
                ImageOrientationPatient.Add("1");
                ImageOrientationPatient.Add("0");
                ImageOrientationPatient.Add("0");
                ImageOrientationPatient.Add("0");
                ImageOrientationPatient.Add("1");
                ImageOrientationPatient.Add("0");

                m_novelSPECTDICOMInfo.CurrentRegist = registerDTO;
                m_novelSPECTDICOMInfo.strAcqImagePath = acqFilePath;
                m_novelSPECTDICOMInfo.FrameInfoList = mphCalibrationImagePathList;
                m_novelSPECTDICOMInfo.ROIInfoList = null;
                m_novelSPECTDICOMInfo.ImagePositionPatientList = ImagePositionPatient;
                m_novelSPECTDICOMInfo.ImageOrientationPatient = ImageOrientationPatient;
                // Heartbeat list and average BPM come from the base activity's gating data and go
                // into the DICOM info with the frame list.
                m_novelSPECTDICOMInfo.HeartbeatInfoList = m_HeartbeatInfoList;
                m_novelSPECTDICOMInfo.iAvgBpm = m_iAvgBPM;

                if (!NovelSPECTSaveDICOMParamHelper.Instance.SetSaveDICOMParam(this.SPECTScanParam, m_novelSPECTDICOMInfo))
                {
                    MessageBox.Show("保存图像失败！", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        #region   提取函数

        /// <summary>
        /// 当数据流已打开时被调用
        /// </summary>
        /// <param name="inputer"></param>
        public override void OnDataFlowTurnOn(INovelActivityDataInputer inputer)
        {
            // When the registration input arrives, the organ and operating doctor from its check
            // information prefill the advanced settings. Empty values are skipped, so existing
            // entries are kept.
            base.OnDataFlowTurnOn(inputer);

            RegisterDTO registerDTO = null;
            if (Inputers.Count > 0)
            {
                if (null != Inputers[0].DataSource && Inputers[0].DataSource.DataType.DataSourceType == eDataSourceType.DataSourceType_Scan_Register)
                {
                    registerDTO = Inputers[0].DataSource.DataBody as RegisterDTO;
                } 
            }
            if (null != registerDTO)
            {
                if (null != registerDTO.CheckInfo)
                {
                    string bodyPart = registerDTO.CheckInfo.OrganName;
                    if (!string.IsNullOrEmpty(bodyPart))
                    {
                        this.advanceSettingControl.SetBodyPart(bodyPart);
                    }
                    string operatorName = registerDTO.CheckInfo.OperateDoctorName;
                    if (!string.IsNullOrEmpty(operatorName))
                    {
                        this.advanceSettingControl.SetOperName(operatorName);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Maps detector mode 0 to "H", 1 to "L" and 2 to "V"; any other value gives an empty
        /// string.
        /// </summary>
        private string GetDetectorMode(long lDetMode)
        {
            string strDetType = "";
            switch (lDetMode)
            {
                case 0:  //H type
                    strDetType = "H";
                    break;
                case 1:  //L type
                    strDetType = "L";
                    break;
                case 2:
                    strDetType = "V";
                    break;
            }
            return strDetType;
        }

    }
}
