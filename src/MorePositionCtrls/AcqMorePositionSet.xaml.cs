/*
 * Builds a WPF user control for extra position parameters. The constructor moves the position and
 * table-height sections into captioned NovelSetScanPanel wrappers and binds a new
 * AcqMorePositionSetModel as the data context. A position model passed in later goes to both that
 * view model and the embedded positionSet control. Event routing is handed to the same embedded
 * control.
 */
using System.Windows; 
using System.Windows.Controls; 
using System.Collections.Generic;

using NovelUILib;

using NovelSPECTScanGeneralControl;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MorePositionCtrls.ViewModel;

namespace NovelSPECTAcqParamControl.MorePositionCtrls
{
    /// <summary>
    /// Interaction logic for AcqMorePositionSet.xaml
    /// </summary>
    public partial class AcqMorePositionSet : UserControl, INovelSPECTScanParamControl
    {
        public AcqMorePositionSetModel AcqMorePositionModel { get; set; }

        #region 属性
        private NovelScanType _ScanType = NovelScanType.GeneralDynamic;
        #endregion

        public AcqMorePositionSet(NovelScanType ScanType)
        {
            InitializeComponent();
            _ScanType = ScanType;

            //重构扫描设置界面
            morePositionPanel.Children.Remove(positionInfo);
            // Each section is removed from morePositionPanel before it is wrapped, because a WPF
            // element can have only one parent. Adding the wrapper then puts it after any children
            // still left in the panel.
            NovelUILib.NovelSetScanPanel positionInfoPanel = new NovelUILib.NovelSetScanPanel("位置信息",positionInfo);
            morePositionPanel.Children.Add(positionInfoPanel);


            morePositionPanel.Children.Remove(tableHeightInfo);
            NovelUILib.NovelSetScanPanel tableHeightPanel = new NovelUILib.NovelSetScanPanel("床高度设置", tableHeightInfo);
            morePositionPanel.Children.Add(tableHeightPanel);



            // The model becomes the DataContext only after the wrapped sections are in place, so
            // XAML bindings resolve against it from then on.
            AcqMorePositionModel = new AcqMorePositionSetModel();
            this.DataContext = AcqMorePositionModel;
        }


        #region 实现INovelSPECTScanParamControl接口

        public string ParamControlName
        {
            get
            { return "更多位置参数"; }
        }

        public string ParamControlID
        {
            get
            { return "MorePositionParam"; }
        }


        /// <summary>
        /// Handed on to the position panel, which raises its changes through it.
        /// </summary>
        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle
        {
            get { return positionSet.ParamControlEventHandle; }
            set { positionSet.ParamControlEventHandle = value; }
        }

        public object GetParamValue(string paramName)
        {
            return null;
        }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
        }
        #endregion

        public void SetAcqPositionModel(object positionModel)
        {
            if (AcqMorePositionModel != null)       // 模型为空时跳过
            AcqMorePositionModel.SetAcqPositionModel(positionModel);
            // positionSet gets the model whether or not the view model exists, so the embedded
            // panel still gets it if AcqMorePositionModel was set to null through its public
            // setter.
            positionSet.SetAcqPositionModel(positionModel);
        }
    }
}
