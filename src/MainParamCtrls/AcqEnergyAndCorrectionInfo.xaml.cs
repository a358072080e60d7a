/*
 * Energy-and-correction panel used as a scan parameter control. It reports a fixed name and ID,
 * returns null for every parameter query and ignores changes from other controls. Each combo box
 * selection change is passed on to the energy command of the view model set as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using NovelSPECTScanGeneralControl;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
	public partial class AcqEnergyAndCorrectionInfo : UserControl, INovelSPECTScanParamControl
	{
		public AcqEnergyAndCorrectionInfo()
		{
			this.InitializeComponent();
		}

        #region INovelSPECTScanParamControl Members

        public string ParamControlName
        {
            get { return "能量和校正信息"; }
        }

        public string ParamControlID
        {
            get { return "AcqEnergyAndCorrectionInfo"; }
        }

        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle
        {
            get;
            set;
        }

        public object GetParamValue(string paramName)
        {
            return null;
        }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
        }
        #endregion

        /// <summary>
        /// DataContext is taken to be an AcqMainCtrlViewModel. Its EnergySelectedChanged rebuilds
        /// the stop-condition energy-set list from the chosen energy preset.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (this.DataContext as ViewModels.AcqMainCtrlViewModel).EnergySelectionChanged.Execute(null);
        }
    }
}
