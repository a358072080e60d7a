/*
 * Gating page of the scan widget, known to it through INovelSPECTScanParamControl by the ID
 * GatingParam. It hands all reading and writing of NovelGatedParam to the NovelGatingViewModule
 * given in SetGatingModel, which also becomes its DataContext for binding. SetGatingModel must run
 * before GetParams or SetParams, because both call through that model.
 */
using System.Windows.Controls;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.GatingParamCtrls.ViewModel;
using NovelSPECTScanGeneralControl;

namespace NovelSPECTAcqParamControl.GatingParamCtrls
{
    /// <summary>
    /// 门控页：帧数与帧时间，采集中的心率与心跳柱状图
    /// </summary>
    public partial class GatingParamControl : UserControl, INovelSPECTScanParamControl
    {
        private NovelScanType _ScanType = NovelScanType.GeneralDynamic;
        private NovelGatingViewModule m_gatingModel;

        public GatingParamControl(NovelScanType scanType)
        {
            InitializeComponent();
            _ScanType = scanType;
        }

        /// <summary>
        /// 当前平均心率(bpm)
        /// </summary>
        public float AverageHeartRate { get; set; }

        /// <summary>
        /// The model becomes this page's DataContext, so the page shows what the main panel edits.
        /// </summary>
        public void SetGatingModel(NovelGatingViewModule gatingModel)
        {
            m_gatingModel = gatingModel;
            this.DataContext = m_gatingModel;
        }

        public bool GetParams(ref NovelGatedParam gatedParam)
        {
            return m_gatingModel.GetParams(ref gatedParam);
        }

        public bool SetParams(NovelGatedParam gatedParam)
        {
            return m_gatingModel.SetParams(gatedParam);
        }

        #region INovelSPECTScanParamControl Members
        public string ParamControlName
        {
            get { return "门控"; }
        }

        public string ParamControlID
        {
            get { return "GatingParam"; }
        }

        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }

        /// <summary>
        /// Other controls' queries get null for every parameter name.
        /// </summary>
        public object GetParamValue(string paramName)
        {
            return null;
        }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
        }
        #endregion
    }
}
