/*
 * Holds the energy-and-correction page's bound values: the collimator name, the flood-correction
 * switch and the energy preset, each raising change notification on set. SetParam copies them from
 * a NovelDetectorImaging record. GetParam writes them back into a record passed by ref and also
 * turns the chosen collimator name into its numeric ID through CollimatorSource.
 */
namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    using NovelSPECTAcqDefine;
    using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
    using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
    using System.Collections.ObjectModel;

    public class AcqEnergyAndCorrectionModel : BaseViewModel
    {
        #region 数据绑定

        private string energyPreset;
        private ObservableCollection<NovelSPECTAcqConfigItem> _energySessionsSource;
        private string collimatorName;
        public ObservableCollection<NovelValue> _collimatorSource;
        private bool bUseFloodCorr;

        public string EnergyPreset
        {
            get
            {
                return energyPreset;
            }
            set
            {
                energyPreset = value;
                OnPropertyChanged("EnergyPreset");
            }
        }
        //能峰
        public ObservableCollection<NovelSPECTAcqConfigItem> EnergySessionsSource
        {
            get
            {
                return _energySessionsSource;
            }
            set
            {
                _energySessionsSource = value;
                OnPropertyChanged("EnergySessionsSource");
            }
        }

        /// <summary>
        /// 准直器名
        /// </summary>
        public string CollimatorName
        {
            get
            {
                return collimatorName;
            }
            set
            {
                collimatorName = value;
                OnPropertyChanged("CollimatorName");
            }
        }

        /// <summary>
        /// Name/value pairs of collimators; GetParam reads Value as the integer ID of the entry
        /// whose Name matches CollimatorName.
        /// </summary>
        public ObservableCollection<NovelValue> CollimatorSource
        {
            get
            {
                return _collimatorSource;
            }
            set
            {
                _collimatorSource = value;
                OnPropertyChanged("CollimatorSource");
            }
        }

        public bool UseFloodCorr
        {
            get
            {
                return bUseFloodCorr;
            }
            set
            {
                bUseFloodCorr = value;
                this.OnPropertyChanged("UseFloodCorr");
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 设置页面参数
        /// </summary>
        /// <param name="detectorImaging"></param>
        public void SetParam(NovelDetectorImaging detectorImaging)
        {
            CollimatorName = detectorImaging.strCollName;
            UseFloodCorr = detectorImaging.bUseFloodCorr;
            EnergyPreset = detectorImaging.strEnergySession;
        }

        /// <summary>
        /// 获取前端显示的参数
        /// </summary>
        /// <param name="detectorImaging"></param>
        public void GetParam(ref NovelDetectorImaging detectorImaging)
        {
            // The three plain values are written back unchanged, so a null CollimatorName or
            // EnergyPreset is written as null.
            detectorImaging.strCollName = CollimatorName;
            detectorImaging.bUseFloodCorr = UseFloodCorr;
            detectorImaging.strEnergySession = EnergyPreset;

            // CollimatorSource must be set before this call, because the loop reads it directly.
            // Matching is by exact name. If nothing matches, nCollID keeps the value the record
            // already had; if several entries match, the last one wins. Example: CollimatorName
            // "A" with entries (A,3) and (A,5) leaves nCollID at 5.
            foreach (var item in CollimatorSource)
            {
                if (item.Name == CollimatorName)
                    detectorImaging.nCollID = int.Parse(item.Value);
            }
        }
        #endregion
    }
}
