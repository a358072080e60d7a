/*
 * Position panel. It builds a front-view gantry control and a side-view table control in code,
 * adds them to the XAML containers, and lets callers push an AcqPositionModel into either view.
 * Editing the start position, on lost focus or on Return, runs the view model's
 * CalcTablePositionCommand. That command recalculates the table position and then fires any
 * registered position callback. A probe-mode pick goes to ParamControlEventHandle as a
 * "DetectorMode" change. The more-parameters button asks the widget given through
 * SetNovelSPECTScanWidget to turn to page 3, and does nothing before a widget is set.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTScanGeneralControl;
using NovelSPECTViewControl;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// 位置信息 主控件
    /// 包括探头活扫描架位置图片
    /// 扫描位置 开始位置 重叠范围 床位数量 处方方向 等
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class AcqPosition : UserControl, INovelSPECTScanParamControl
    {
        /// <summary>
        /// 2022/08/26 增加主机显示
        /// </summary>
        public NovelSPECTFrontViewControl novelSPECTFrontView = new NovelSPECTFrontViewControl();
        /// <summary>
        /// Side view of the table. It shows the values PushTableImageValue copies from an
        /// AcqPositionModel.
        /// </summary>
        public NovelSPECTSideViewControl SideViewControl = new NovelSPECTSideViewControl();
        /// <summary>
        /// Stays null until SetNovelSPECTScanWidget is called, so the more-parameters button has no
        /// effect before then.
        /// </summary>
        public NovelSPECTScanWidget m_novelSPECTScanWidget = null;

        public AcqPosition()
        {
            InitializeComponent();

            // InitializeComponent has to run first so that DetImageSet and TableImageSet exist
            // before the two views are added to them.
            InitGantryImage();
            InitTableImage();
            // Passing null writes nothing, so the side view keeps its own defaults until a real
            // model is pushed.
            PushTableImageValue(null);

        }
        public void SetNovelSPECTScanWidget(NovelSPECTScanWidget widget)
        {
            this.m_novelSPECTScanWidget = widget;
        }
        /// <summary>
        /// 初始化机架图片
        /// </summary>
        private void InitGantryImage()
        {
            novelSPECTFrontView.Width = 170;
            novelSPECTFrontView.Height = 170;
            novelSPECTFrontView.Margin = new Thickness(0, 0, 0, 0);
            DetImageSet.Children.Add(this.novelSPECTFrontView);
        }

        /// <summary>
        /// 初始化床图片
        /// </summary>
        private void InitTableImage()
        {
            this.SideViewControl.Width = 300;
            this.SideViewControl.Height = 150;
            this.TableImageSet.Children.Add(this.SideViewControl);
        }

        /// <summary>
        /// 推到界面，使其直观
        /// </summary>
        /// <param name="acqPosition"></param>
        public void PushDetImageValue(AcqPositionModel acqPosition)
        {
            // Hands the model's seven position values to the front view in a fixed order. The
            // model must not be null here, because unlike PushTableImageValue this method has no
            // guard.
            novelSPECTFrontView.SetDetectorPosition(acqPosition.R1, acqPosition.X1, acqPosition.Y1, acqPosition.A1, acqPosition.X2, acqPosition.Y2, acqPosition.A2);
        }

        public void PushTableImageValue(AcqPositionModel acqPosition)
        {
            if (acqPosition != null)
            {
                // The model is made the side view's EventHandler before any of its values are
                // copied into the view.
                this.SideViewControl.EventHandler = acqPosition;
                // 配置扫描位置重叠范围
                this.SideViewControl.ScanPositionOverlap = acqPosition.OverlappingRange;
                // 1cm=10mm  开始位置（床cm）
                this.SideViewControl.ScanStartPosition = Convert.ToDouble(acqPosition.StartTablePosition) * 10;
                // 次数
                this.SideViewControl.ScanPositionCount = acqPosition.BedNumber;

                // Only ScanDirection 0 sets ScanByTableIn to true; any other value sets it to
                // false.
                this.SideViewControl.ScanByTableIn = acqPosition.ScanDirection.Equals(0);
            }
        }

        #region INovelSPECTScanParamControl Members

        public string ParamControlName
        {
            get { return "位置信息"; }
        }

        public string ParamControlID
        {
            get { return "AcqPosition"; }
        }

        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle
        {
            get;
            set;
        }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
        }

        public object GetParamValue(string paramName)
        {
            return null;
        }

        #endregion
        /// <summary>
        /// 设置开始位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TablePositionStart_LostFocus(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ViewModels.AcqMainCtrlViewModel).CalcTablePositionCommand.Execute(null);
        }

        private void TablePositionStart_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Return triggers the recalculation. Other keys are left to normal text entry,
            // and lost focus covers the remaining cases.
            if (e.Key == Key.Return)
            {
                (this.DataContext as ViewModels.AcqMainCtrlViewModel).CalcTablePositionCommand.Execute(null);
            }
        }

        /// <summary>
        /// A chosen probe mode goes out as "DetectorMode", so the main panel lists the patient
        /// positions of that mode.
        /// </summary>
        private void ProbeMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If SelectedItem is null or is not a NovelValue, probeMode is null and nothing is
            // sent.
            NovelValue probeMode = (sender as ComboBox).SelectedItem as NovelValue;
            if (probeMode != null && this.ParamControlEventHandle != null)
            {
                // The string Value is parsed with Convert.ToInt32 and cast to GantryDetectorMode.
                // For example, Value "2" sends mode 2.
                this.ParamControlEventHandle.OnParamChanged(this, "DetectorMode", (NovelScanLocationParam.GantryDetectorMode)Convert.ToInt32(probeMode.Value));
            }
        }

        private void MorePositionParam_btn_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_novelSPECTScanWidget != null)
            {
                // Page index 3 is passed unchanged to the widget.
                this.m_novelSPECTScanWidget.TurnToPositionParamPage(3);
            }
        }

    }
}
