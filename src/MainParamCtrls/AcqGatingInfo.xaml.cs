/*
 * Hosts a gating panel that meets the scan parameter interface with a fixed name and ID. It
 * returns no values, ignores change notices and limits typed text in its text boxes to digits.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using NovelSPECTScanGeneralControl;


namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// AcqMain control for ScanSetting
    /// </summary>
    public partial class AcqGatingInfo : UserControl, INovelSPECTScanParamControl
    {
        public AcqGatingInfo()
        {
            InitializeComponent();
        }
        public string ParamControlName
        {
            get { return "门控信息"; }
        }

        public string ParamControlID
        {
            get { return "AcqGatingInfo"; }
        }

        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }

        public object GetParamValue(string paramName)
        {
            return null;
        }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
            
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any non-digit character matches, so a typed "1a" is rejected whole while "12"
            // passes. Minus signs and decimal points are blocked too, leaving only non-negative
            // whole numbers to type.
            Regex re = new Regex("[^0-9]+");
            e.Handled = re.IsMatch(e.Text);//正则表达式，只能输入数字
        }
    }
}
