/*
 * Provides the advanced acquisition settings panel: operator, body part, auto-start and
 * detector/bed options, list mode, free-text notes and two drug lists. The constructor re-hosts
 * five XAML sections inside captioned panels, then InitUI fills the combo boxes from
 * NovelSPECTAcqConfig and seeds each drug list with one entry. SetParams copies a
 * NovelGeneralScanParam into the controls and GetParams copies the controls back into a caller's
 * object. Separately, the click, selection and focus handlers write each change as it happens into
 * the control's own m_NovelGeneralScanParam. A body-part selection is also passed to other
 * parameter controls through ParamControlEventHandle as "ScanPart".
 */
using System; 
using System.Collections.Generic; 
using System.Linq;  
using System.Windows; 
using System.Windows.Controls; 
using System.Runtime.CompilerServices; 
using System.ComponentModel; 

using NovelLogManagement;

using NovelSPECTScanGeneralControl;
using NovelSPECTAcqDefine;
namespace NovelSPECTAcqParamControl
{
    /// <summary>
    /// Interaction logic for ScanAdvanceSettingControl.xaml
    /// </summary>
    public partial class ScanAdvanceSettingControl : UserControl, INovelSPECTScanParamControl, INotifyPropertyChanged
    {
        #region Notify Property
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name, so a property setter
        /// can call this with no argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        private NovelScanType _ScanType = NovelScanType.GeneralDynamic;
        
        public ScanAdvanceSettingControl(NovelScanType ScanType)
        {
            InitializeComponent();
            _ScanType = ScanType;

            //重构扫描设置界面
            ScanSetting.Children.Remove(startOperatorSet_wp);
            // All five sections leave ScanSetting before any is re-added. The wrappers are then
            // added in the order below, which sets the order in which the captioned panels appear.
            ScanSetting.Children.Remove(autoStart_wp);
            ScanSetting.Children.Remove(drugInfo_wp);
            ScanSetting.Children.Remove(ElseInfo_wp);
            ScanSetting.Children.Remove(scanPart_wp);
            

            // The section's name is removed from ScanSetting's name scope before the element moves
            // into a wrapper. The generated field startOperatorSet_wp still refers to the element,
            // so code-behind access keeps working after the move.
            ScanSetting.UnregisterName("startOperatorSet_wp");
            NovelUILib.NovelSetScanPanel startOperatorSetPanel = new NovelUILib.NovelSetScanPanel("扫描开始时的操作设置", startOperatorSet_wp);
            ScanSetting.Children.Add(startOperatorSetPanel);

            ScanSetting.UnregisterName("autoStart_wp");
            NovelUILib.NovelSetScanPanel autoStartPanel = new NovelUILib.NovelSetScanPanel("扫描结束时的操作设置", autoStart_wp);
            ScanSetting.Children.Add(autoStartPanel);

            ScanSetting.UnregisterName("drugInfo_wp");
            NovelUILib.NovelSetScanPanel drugInfoPanel = new NovelUILib.NovelSetScanPanel("给药信息", drugInfo_wp);
            ScanSetting.Children.Add(drugInfoPanel);

            ScanSetting.UnregisterName("ElseInfo_wp");
            NovelUILib.NovelSetScanPanel elseInfoPanel = new NovelUILib.NovelSetScanPanel("其他信息", ElseInfo_wp);
            ScanSetting.Children.Add(elseInfoPanel);

            ScanSetting.UnregisterName("scanPart_wp");
            NovelUILib.NovelSetScanPanel scanPartPanel = new NovelUILib.NovelSetScanPanel("其它设置", scanPart_wp);
            ScanSetting.Children.Add(scanPartPanel);

            InitUI();
        }


        //Begin INovelSPECTScanParamControl接口实现
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
        }

        public object GetParamValue(string paramName)
        {
            return null;
        }

        /// <summary>
        /// Stays null until a host assigns it. Every call through it below uses ?., so
        /// notifications are silently dropped until then.
        /// </summary>
        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }

        #region 存储当前的参数值
        private NovelGeneralScanParam _novelGeneralScanParam = new NovelGeneralScanParam();
        /// <summary>
        /// This working copy is updated by the checkbox, combo and text handlers. It is a different
        /// object from the one SetParams reads and GetParams fills, unless a caller assigns that
        /// same object here.
        /// </summary>
        public NovelGeneralScanParam m_NovelGeneralScanParam
        {
            get
            {
                return _novelGeneralScanParam;
            }
            set
            {
                _novelGeneralScanParam = value;
            }
        }
        public NovelGeneralScanParam GetNovelGeneralScanParam()
        {
            return m_NovelGeneralScanParam; 
        }
        #endregion



        #region 操作员
        private string _operatorName = null;
        public string m_operatorName
        {
            get
            {
                return _operatorName;
            }
            set
            {
                _operatorName = value;
            }
        }
        #endregion

        #region 检查描述
        private string _description = null;
        public string m_Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        #endregion




        public string ParamControlName { get { return "高级设置"; } }

        public string ParamControlID { get { return "AcquireAdvanceParam"; } }
        //End INovelSPECTScanParamControl接口实现

        //Begin 私有事件绑定处理
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
           
        }
        //End 私有事件绑定处理

        #region 给药信息页

        #region 放射性药物 & 介入药物类型 & Collection集合
        // 放射性药物类型
        private string DRUG_Type_RadiopharMaceutical = "RadiopharMaceutical";
        // 放射性药物Collection集合
        private RadiopharMaceuticalCollection m_radiopharMaceuticalCollection = new RadiopharMaceuticalCollection();
         
        // 介入药物类型
        private string DRUG_Type_InterventionDrug = "InterventionDrug";
        // 介入药物Collection集合
        private InterventionDrugCollection m_interventionDrugCollection = new InterventionDrugCollection();
        #endregion

        /// <summary>
        /// Binds each drug list view to its collection and adds one default entry to each. It then
        /// loads body parts and operators from the configuration singleton.
        /// </summary>
        private void InitUI()
        {
            // 放射性药物
            this.radiopharMaceutical_listview.ItemsSource = m_radiopharMaceuticalCollection;
            // 介入药物
            this.interventionDrug_listview.ItemsSource = m_interventionDrugCollection;



            // 初始化放射性药物
            RadiopharMaceuticalItem radiopharMaceuticalItem = new RadiopharMaceuticalItem();
            radiopharMaceuticalItem.RadiopharMaceuticalName = "Tc-99m";         
            this.m_radiopharMaceuticalCollection.Add(radiopharMaceuticalItem);



            // 初始化介入药物
            InterventionDrugItem interventionDrugItem = new InterventionDrugItem();
            interventionDrugItem.InterventionDrugName = DRUG_Type_InterventionDrug;
            this.m_interventionDrugCollection.Add(interventionDrugItem);



            //检查部位从配置文件中读取

            NovelSPECTAcqConfigItem[] _bodyPartItems = NovelSPECTAcqConfig.Instance.GetAllOrgans();

            // Null config entries are skipped, so the combo can hold fewer items than the array.
            // Index 0 is selected only when the array is non-empty.
            if (null != _bodyPartItems && _bodyPartItems.Length != 0)
            {
                for (int i = 0; i < _bodyPartItems.Length; i++)
                {
                    if (null == _bodyPartItems[i])
                        continue;

                    this.scanPart_cmbx.Items.Add(_bodyPartItems[i].Name);
                }

                this.scanPart_cmbx.SelectedIndex = 0;
            }




            NovelSPECTAcqConfigItem[] _operatorItems = NovelSPECTAcqConfig.Instance.GetAllOperaters();

            if (null != _operatorItems && _operatorItems.Length != 0)
            {
                for (int i = 0; i < _operatorItems.Length; i++)
                {
                    if (null == _operatorItems[i])
                        continue;

                    // Operator names are added as strings. The foreach loops in SetParams and
                    // SetOperName cast every item to string, and they depend on this.
                    this.operatorName_cobx.Items.Add(_operatorItems[i].Name.ToString());
                }

                this.operatorName_cobx.SelectedIndex = 0;
            }






        }

        #region 参数的设置与获取

        /// <summary>
        /// 将扫描参数显示到界面
        /// </summary>
        /// <param name="novelGeneralScanParam"></param>
        public void SetParams(NovelGeneralScanParam novelGeneralScanParam)
        {
            // Any exception while filling the controls is logged with the scan type and swallowed,
            // so the controls can be left partly updated.
            try
            {
                if (novelGeneralScanParam != null)
                {                    
                    // IsChecked is bool?, so each flag maps straight onto the checkbox.
                    this.isAutoStart_cbx.IsChecked = novelGeneralScanParam.bAutoProceed;
                    this.detectorReset_cbx.IsChecked = novelGeneralScanParam.bAutoOpenDetectors;
                    this.bedReset_cbx.IsChecked = novelGeneralScanParam.bAutoUpload;
                    this.listMode_cbx.IsChecked = novelGeneralScanParam.bListModeAcqSyn;

                    // The notes box is always overwritten, even with null. Operator and body part
                    // below change only when the incoming value is non-null.
                    this.Description_tbx.Text = novelGeneralScanParam.strOtherInformation;

                    //操作员
                    if (novelGeneralScanParam.strOperatorName != null)
                    {

                        // With an empty list the incoming name becomes the only item. Count - 1 is
                        // then 0, which selects it.
                        if (this.operatorName_cobx.Items.Count == 0)
                        {
                            this.operatorName_cobx.Items.Add(novelGeneralScanParam.strOperatorName);
                            this.operatorName_cobx.SelectedIndex = this.operatorName_cobx.Items.Count - 1;

                        }
                        else
                        {
                            bool isAdd = false;
                            // Does an exact, case-sensitive search of the existing names. For
                            // example, items {"A","B"} with strOperatorName "C" finds no match, so
                            // "C" is appended at index 2 and selected.
                            foreach (string item in operatorName_cobx.Items)
                            {
                                if (item == novelGeneralScanParam.strOperatorName)
                                {
                                    operatorName_cobx.SelectedItem = item;
                                    isAdd = true;
                                    break;
                                }
                            }

                            if (false == isAdd)
                            {
                                this.operatorName_cobx.Items.Add(novelGeneralScanParam.strOperatorName);
                                this.operatorName_cobx.SelectedIndex = this.operatorName_cobx.Items.Count - 1;
                            }
                        }
                    }

                    //检查部位
                    if (novelGeneralScanParam.strBodyPart != null)
                    {
                        // Mirrors the operator logic. An unknown body part is appended to the list
                        // rather than dropped.
                        if (this.scanPart_cmbx.Items.Count == 0)
                        {
                            this.scanPart_cmbx.Items.Add(novelGeneralScanParam.strBodyPart);
                        }
                        else
                        {
                            bool isAdd = false;
                            foreach (string item in scanPart_cmbx.Items)
                            {
                                if (item == novelGeneralScanParam.strBodyPart)
                                {
                                    scanPart_cmbx.SelectedItem = item;
                                    isAdd = true;
                                    break;
                                }
                            }

                           if (false == isAdd)
                           {
                               this.scanPart_cmbx.Items.Add(novelGeneralScanParam.strBodyPart);
                               this.scanPart_cmbx.SelectedIndex = this.scanPart_cmbx.Items.Count - 1;
                           }
                        }
                            
                    }
                }
            }
            catch(Exception _e)
            {
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "NovelSPECTAcqParamControl",
                            "Advance param control set param failed, type: {0}, error: {1}",
                            _ScanType.ToString(), _e.Message);
            }
            
    
        }

        /// <summary>
        /// 从界面获取扫描参数
        /// </summary>
        /// <param name="novelGeneralScanParam"></param>
        /// <returns></returns>
        public bool GetParams(ref NovelGeneralScanParam novelGeneralScanParam)
        {
            // The incoming object is changed in place; when it is null, nothing is written.
            bool bRes = true;
            try
            {
                if (novelGeneralScanParam != null)
                {
                   
                    // Comparing with true turns both false and the indeterminate null state of
                    // IsChecked into false.
                    if (true == this.isAutoStart_cbx.IsChecked)
                    {
                        novelGeneralScanParam.bAutoProceed = true;
                    }
                    else
                    {
                        novelGeneralScanParam.bAutoProceed = false;
                    }


                    if (true == this.detectorReset_cbx.IsChecked)
                    {
                        novelGeneralScanParam.bAutoOpenDetectors = true;
                    }
                    else
                    {
                        novelGeneralScanParam.bAutoOpenDetectors = false;
                    }


                    if (true == this.bedReset_cbx.IsChecked)
                    {
                        novelGeneralScanParam.bAutoUpload = true;
                    }
                    else
                    {
                        novelGeneralScanParam.bAutoUpload = false;
                    }



                    if (true == this.listMode_cbx.IsChecked)
                    {
                        novelGeneralScanParam.bListModeAcqSyn = true;
                    }
                    else
                    {
                        novelGeneralScanParam.bListModeAcqSyn = false;
                    }

                    //检查部位
                    if(!string.IsNullOrEmpty(this.scanPart_cmbx.SelectedItem as string))
                    {
                        novelGeneralScanParam.strBodyPart = this.scanPart_cmbx.SelectedItem.ToString();
                    }
                    
                    // Any non-null selection overwrites the operator name; with no selection the
                    // caller's value is kept.
                    if(this.operatorName_cobx.SelectedItem!=null)
                    {
                        //操作员
                        novelGeneralScanParam.strOperatorName = this.operatorName_cobx.SelectedItem.ToString();
                    }
                   
                  
                    //其他信息
                    novelGeneralScanParam.strOtherInformation = this.Description_tbx.Text;
                }
            }
            catch (Exception _e)
            {
                // A failure part-way through leaves the fields set before it and logs the scan
                // type with the exception message.
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "NovelSPECTAcqParamControl",
                            "Advance param control get param failed, type: {0}, error: {1}",
                            _ScanType.ToString(), _e.Message);
            }


            return bRes;
        }

        #endregion

        /// <summary>
        /// Keeps the working copy in step with the checkbox at each click, independent of
        /// GetParams.
        /// </summary>
        private void IsAutoStart_cbx_Click(object sender, RoutedEventArgs e)
        {
            if (true == this.isAutoStart_cbx.IsChecked)
            {
                this.m_NovelGeneralScanParam.bAutoProceed = true;
            }
            else
            {
                this.m_NovelGeneralScanParam.bAutoProceed = false;
            }
        }

        private void DetectorReset_cbx_Click(object sender, RoutedEventArgs e)
        {
            if (true == this.detectorReset_cbx.IsChecked)
            {
                this.m_NovelGeneralScanParam.bAutoOpenDetectors = true;
            }
            else
            {
                // Turning off detector opening also unticks the bed checkbox and clears
                // bAutoUpload, so auto upload is not left on once this box is cleared. Ticking the
                // box again leaves the bed checkbox off.
                this.bedReset_cbx.IsChecked = false;

                this.m_NovelGeneralScanParam.bAutoUpload = false;
                this.m_NovelGeneralScanParam.bAutoOpenDetectors = false;
            }
        }

        private void BedReset_cbx_Click(object sender, RoutedEventArgs e)
        {
            if (true == this.bedReset_cbx.IsChecked)
            {
                this.m_NovelGeneralScanParam.bAutoUpload = true;
            }
            else
            {
                this.m_NovelGeneralScanParam.bAutoUpload = false;
            }
        }

        private void ListMode_cbx_Click(object sender, RoutedEventArgs e)
        {
            if (true == this.listMode_cbx.IsChecked)
            {
                this.m_NovelGeneralScanParam.bListModeAcqSyn = true;
            }
            else
            {
                this.m_NovelGeneralScanParam.bListModeAcqSyn = false;
            }
        }

        /// <summary>
        /// Adds the text typed into the editable operator combo to its item list if it is not
        /// already there (exact match). It does not change the selection.
        /// </summary>
        private void EditOperatorName_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.operatorName_cobx.Text))
            {
                if (!this.operatorName_cobx.Items.Contains(this.operatorName_cobx.Text))
                {
                    this.operatorName_cobx.Items.Add(this.operatorName_cobx.Text);
                }
            }
        }


        /// <summary>
        /// 新添加 放射性药物 介入药物
        /// </summary>
        private void AddDrug_btn_Click(object sender, RoutedEventArgs e)
        {
            DrugInfoSettingDialog drugInfoSettingWin = null;
            string strTagType = null;
            // The selected tab decides which kind of drug is added. The matching tag is kept so
            // the result can be routed to the right collection after the dialog closes.
            if (radiopharMaceuticalTabItem.IsSelected)
            {
                // 弹出添加 放射性药物 对话框
                strTagType = DRUG_Type_RadiopharMaceutical;
                RadiopharMaceuticalItem radiopharMaceuticalItem = new RadiopharMaceuticalItem();
                drugInfoSettingWin = new DrugInfoSettingDialog(true, strTagType, radiopharMaceuticalItem); 
            }
            else
            {
                // 弹出添加 介入药物 对话框
                strTagType = DRUG_Type_InterventionDrug;
                InterventionDrugItem interventionDrugItem = new InterventionDrugItem();
                drugInfoSettingWin = new DrugInfoSettingDialog(true, strTagType, interventionDrugItem);
            }


            // ShowDialog blocks until the dialog closes. IsClickOKBtn then tells confirm from
            // cancel.
            drugInfoSettingWin.ShowDialog();


            if (true == drugInfoSettingWin.IsClickOKBtn)
            {
                if (DRUG_Type_RadiopharMaceutical == strTagType)
                {
                    // The item added is the one the dialog exposes after closing, and it is added
                    // only on confirm. Cancelling adds nothing.
                    this.m_radiopharMaceuticalCollection.Add(drugInfoSettingWin.m_radiopharMaceuticalItem);
                }
                else
                {
                    m_interventionDrugCollection.Add(drugInfoSettingWin.m_interventionDrugItem);
                }
            }
        }

        /// <summary>
        /// 编辑 药物列表 Item 项 
        /// </summary>
        private void EditInterventionDrugItem_btn_Click(object sender, RoutedEventArgs e)
        {
            this.DrugListClick(sender);
        }
        private void EditRMDrugItem_btn_Click(object sender, RoutedEventArgs e)
        {
            this.DrugListClick(sender);
        }

        /// <summary>
        /// Both edit buttons share this path. The button's DataContext is the list row's bound
        /// item, and the selected tab decides which item type it is cast to. The dialog is opened
        /// in edit mode (false) with the existing item.
        /// </summary>
        private void DrugListClick(object sender)
        {
            Button btnSender = sender as Button;
            DrugInfoSettingDialog drugInfoSettingWin = null;


            if (radiopharMaceuticalTabItem.IsSelected)
            {
                RadiopharMaceuticalItem _radiopharMaceuticalItem = btnSender.DataContext as RadiopharMaceuticalItem;
                
                // 编辑放射性药物
                if (_radiopharMaceuticalItem != null)
                {
                    drugInfoSettingWin = new DrugInfoSettingDialog(false, DRUG_Type_RadiopharMaceutical, _radiopharMaceuticalItem);
                }
            }
            else
            {
                InterventionDrugItem _interventionDrugItem = btnSender.DataContext as InterventionDrugItem;

                // 编辑介入药物
                if (_interventionDrugItem != null)
                {
                    drugInfoSettingWin = new DrugInfoSettingDialog(false, DRUG_Type_InterventionDrug, _interventionDrugItem);
                }
            }

            drugInfoSettingWin.ShowDialog();
        }

        /// <summary>
        /// 删除 药物列表 Item 项 
        /// </summary>
        private void DeleteRMDrugItem_btn_Click(object sender, RoutedEventArgs e)
        {
            this.deleteDrugListItem(sender);
        }
        private void DeleteInterventionDrugItem_btn_Click(object sender, RoutedEventArgs e)
        {
            this.deleteDrugListItem(sender);
        }
        /// <summary>
        /// 删除药物列表的Item
        /// </summary>
        /// <param name="sender"></param>
        private void deleteDrugListItem(object sender)
        {
            // Each row's button carries its bound item as DataContext.
            Button btnSender = sender as Button;

            

            // Removal is by object reference from the collection of the selected tab. A
            // DataContext of another type matches nothing and leaves both lists unchanged.
            if (radiopharMaceuticalTabItem.IsSelected)
            {
                // 删除放射性药物
                RadiopharMaceuticalItem _radiopharMaceuticalItem = btnSender.DataContext as RadiopharMaceuticalItem;
                 
                if (_radiopharMaceuticalItem!=null)
                {
                    this.m_radiopharMaceuticalCollection.Remove(_radiopharMaceuticalItem);
                }
            }
            else
            {
                InterventionDrugItem _interventionDrugItem = btnSender.DataContext as InterventionDrugItem;

                // 删除介入药物
                if (_interventionDrugItem != null)
                {
                    this.m_interventionDrugCollection.Remove(_interventionDrugItem);
                }
            }
        }

        #endregion

        /// <summary>
        /// 切换 检查部位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanPart_cmbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stores the newly selected body part and announces it to other parameter controls as
            // "ScanPart". With no handle assigned, only the working copy changes.
            string _strScanPart = this.scanPart_cmbx.SelectedItem.ToString();


            if (!string.IsNullOrEmpty(_strScanPart))
            {
                this.m_NovelGeneralScanParam.strBodyPart = _strScanPart;
                this.ParamControlEventHandle?.OnParamChanged(this, "ScanPart", _strScanPart);
            }
        }

        private void OperatorName_cobx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection leaves the last stored operator name in place.
            if (this.operatorName_cobx.SelectedItem!=null)
            {
                this.m_NovelGeneralScanParam.strOperatorName = this.operatorName_cobx.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// 其他信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Description_tbx_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only non-empty text is stored, so emptying the box and leaving it keeps the previous
            // note in the working copy.
            if (!string.IsNullOrEmpty(this.Description_tbx.Text))
            {
                this.m_NovelGeneralScanParam.strOtherInformation = this.Description_tbx.Text;
            }
            
        }

        /// <summary>
        /// Dispatcher.BeginInvoke takes a Delegate, so the lambda in SetOperName needs a concrete
        /// delegate type like this one to convert to.
        /// </summary>
        private delegate void ShowDelegate();

        #region 读取中扫描选择参数
        /// <summary>
        /// Selects the given body part only if it is already in the list, then raises "ScanPart".
        /// Unlike SetParams, an unknown name is ignored and the list is left alone. This runs on
        /// the calling thread, which WPF requires to be the control's UI thread.
        /// </summary>
        public void SetBodyPart(string strBodyPart)
        {
            if (this.scanPart_cmbx != null)
            {
                if (0 < this.scanPart_cmbx.Items.Count)
                {
                    foreach (string item in scanPart_cmbx.Items)
                    {
                        if (strBodyPart == item)
                        {
                            scanPart_cmbx.SelectedItem = strBodyPart;
                            this.ParamControlEventHandle?.OnParamChanged(this, "ScanPart", strBodyPart);
                            break;

                        }
                    }

                }
            }
        }

        public void SetOperName(string strOperName)
        {
            // The update is queued on the UI dispatcher, so callers on any thread may use it. It
            // returns before the selection actually changes.
            this.Dispatcher.BeginInvoke(new ShowDelegate(() =>
            {
                if (this.operatorName_cobx != null)
                {
                    bool bIsExist = false;
                    if (0 < this.operatorName_cobx.Items.Count)
                    {
                      
                        foreach (string item in operatorName_cobx.Items)
                        {
                            if (strOperName == item)
                            {
                                operatorName_cobx.SelectedItem = strOperName;
                                bIsExist = true;
                                break;
                            }
                        }

                        
                    }
                    // A name that is not in the list, including the case of an empty list, is
                    // appended and selected. For example, with items {"A"}, SetOperName("B")
                    // leaves {"A","B"} with index 1 selected.
                    if (false == bIsExist)
                    {
                        this.operatorName_cobx.Items.Add(strOperName);
                        this.operatorName_cobx.SelectedIndex = this.operatorName_cobx.Items.Count - 1;
                    }
                }
            }));
        }
        #endregion
    }
}
