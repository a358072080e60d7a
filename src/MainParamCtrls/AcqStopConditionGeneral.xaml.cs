/*
 * Stop-condition panel for the general mode, used as a scan parameter control with a fixed name
 * and ID. It returns null for every parameter query and does nothing when other controls report
 * changes.
 */
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTScanGeneralControl;
using System.Windows;
using System.Windows.Controls;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// 通用模式的停止条件
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class AcqStopConditionGeneral : UserControl, INovelSPECTScanParamControl
    {
        private Models.AcqStopConditionGeneralModel AcqStop { get; set; }
        #region INovelSPECTScanParamControl Members
        public string ParamControlName
        {
            get { return "停止条件"; }
        }

        public string ParamControlID
        {
            get { return "AcqStopConditionGeneral"; }
        }


        public AcqStopConditionGeneral()
        {
            // Only builds the XAML content; no model or event wiring happens here.
            InitializeComponent();
        }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
        }

        public object GetParamValue(string paramName)
        {
            // Returns null whatever name is asked for, so callers cannot read values through this
            // interface.
            return null;
        }

        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle
        {
            get;
            set;
        }
        #endregion

    }
}
