/*
 * Presents a panel that plugs into the scan parameter framework through
 * INovelSPECTScanParamControl. It gives a fixed display name and ID, reports no values and ignores
 * change notices.
 */
using System.ComponentModel;
using System.Windows.Controls;
using NovelSPECTAcqDefine;
using NovelSPECTScanGeneralControl;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// AcqMain control for ScanSetting
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class AcqDetectorSet : UserControl, INovelSPECTScanParamControl
    {
        public AcqDetectorSet()
        {
            InitializeComponent();
        }
        public string ParamControlName
        {
            get { return "探头设置"; }
        }

        public string ParamControlID
        {
            get { return "AcqDetectorSet"; }
        }

        /// <summary>
        /// Returns null for every name, so callers never get a value from this panel.
        /// </summary>
        public object GetParamValue(string paramName)
        {
            return null;
        }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {

        }
        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }
    }
}
