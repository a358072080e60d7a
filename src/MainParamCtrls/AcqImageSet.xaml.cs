/*
 * Hosts an image settings panel with a fixed name and ID that reports no values and ignores change
 * notices. It filters typed text in its text boxes to digits, decimal points and minus signs.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTScanGeneralControl;


namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// AcqMain control for ScanSetting
    /// </summary>
    public partial class AcqImageSet : UserControl, INovelSPECTScanParamControl
    {
        public AcqImageSet()
        {
            InitializeComponent();
        }
        public string ParamControlName
        {
            get { return "图像设置"; }
        }

        public string ParamControlID
        {
            get { return "AcqImageSet"; }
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
            // Only the characters are checked, not the shape of the number: "-1.5" and "1.-2" both
            // pass, while "e" sets Handled and is dropped.
            Regex re = new Regex(@"[^0-9.-]+");
            e.Handled = re.IsMatch(e.Text);//正则表达式，只能输入数字
        }
    }
}
