/*
 * Shows scan position information: a front view of the gantry detectors, a side view of the table,
 * and a grid bound to an AcqPositionModel supplied through SetAcqPositionModel. User edits to scan
 * direction, bed count, overlap and the extender option go out through ParamControlEventHandle,
 * and the table preview is then redrawn from the model. Until a model is set, PushTableImageValue
 * leaves the side view at its defaults.
 */
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTScanGeneralControl;
using NovelSPECTViewControl;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NovelSPECTAcqParamControl.MorePositionCtrls
{
    public partial class PositionInfoSet : UserControl, INovelSPECTScanParamControl
    {
        #region ====Model====
        private AcqPositionModel acqPositionModel { get; set; }
        #endregion
        public NovelSPECTFrontViewControl novelSPECTFrontView = new NovelSPECTFrontViewControl();
        public NovelSPECTSideViewControl SideViewControl = new NovelSPECTSideViewControl();
        public PositionInfoSet()
        {
            InitializeComponent();
            InitGantryImage();
            InitTableImage();
            // Passing null does nothing, so the side view starts with its own defaults.
            PushTableImageValue(null);
        }

        private void InitGantryImage()
        {
            novelSPECTFrontView.Width = 170;
            novelSPECTFrontView.Height = 170;
            novelSPECTFrontView.Margin = new Thickness(0, 0, 0, 0);
            this.DetImageSet.Children.Add(novelSPECTFrontView);
        }
        private void InitTableImage()
        {
            SideViewControl.Width = 300;
            SideViewControl.Height = 150;
            TableImageSet.Children.Add(SideViewControl);
        }

        public void PushDetImageValue(AcqPositionModel acqPosition)
        {
            // Unlike PushTableImageValue, this has no null check, so a null model throws.
            novelSPECTFrontView.SetDetectorPosition(acqPosition.R1, acqPosition.X1, acqPosition.Y1, acqPosition.A1, acqPosition.X2, acqPosition.Y2, acqPosition.A2);
        }

        public void PushTableImageValue(AcqPositionModel acqPosition)
        {
            if (acqPosition != null)
            {
                SideViewControl.EventHandler = acqPosition;
                SideViewControl.ScanPositionOverlap = acqPosition.OverlappingRange;
                // StartTablePosition is scaled by 10 for the side view; for example, 12.5 becomes
                // 125.
                SideViewControl.ScanStartPosition = Convert.ToDouble(acqPosition.StartTablePosition)*10;
                SideViewControl.ScanPositionCount = acqPosition.BedNumber;
                // True only when ScanDirection is 0; any other index sets false.
                SideViewControl.ScanByTableIn = acqPosition.ScanDirection.Equals(0);
            }
        }

        #region INovelSPECTScanParamControl成员
        public string ParamControlName
        {
            get { return "位置信息"; }
        }
        public string ParamControlID
        {
            get { return "PositionInfo"; }
        }
        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }
        public object GetParamValue(string paramName)
        {
            return null;
        }
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {

        }
        #endregion

        /// <summary>
        /// 给床头信息面板设置数据源
        /// </summary>
        /// <param name="positionModel"></param>
        public void SetAcqPositionModel(object positionModel)
        {
            // A model of another type becomes null, which clears the grid's DataContext and makes
            // later table pushes do nothing.
            acqPositionModel = positionModel as AcqPositionModel;
            this.tableGrid.DataContext = acqPositionModel;
        }

        /// <summary>
        /// The user's changes go out under the names that the main panel recomputes the table
        /// positions on; the table preview then shows the result.
        /// </summary>
        private void RaiseParamChanged(string paramName, object paramData)
        {
            // With no handle set, the change is not sent but the preview still refreshes. The
            // redraw runs after the handler returns, so it shows the model as it stands then.
            this.ParamControlEventHandle?.OnParamChanged(this, paramName, paramData);
            PushTableImageValue(acqPositionModel);
        }

        private void ScanDirection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is sent as it is, including -1 when nothing is selected.
            RaiseParamChanged("ScanDirection", this.scanDirection_cbx.SelectedIndex);
        }

        private void BedNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            // The raw text is sent and parsing is left to the receiver. Any focus loss raises it,
            // even without an edit.
            RaiseParamChanged("BedNumber", this.bedNumber_tbx.Text);
        }

        private void OverlappingRange_LostFocus(object sender, RoutedEventArgs e)
        {
            RaiseParamChanged("OverlappingRange", this.overlappingRange_tbx.Text);
        }

        private void ScanOnExtender_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable; the comparison turns an indeterminate state into false.
            RaiseParamChanged("bScanOnExtender", this.scanOnExtender_cbx.IsChecked == true);
        }
    }
}
