/*
 * Row models for the radiopharmaceutical and intervention drug lists: each row holds one name and,
 * on every set, calls BaseViewModel's OnPropertyChanged with that property's name, and each list
 * type is a plain ObservableCollection of its rows, so adding or removing a row is reported to
 * whatever binds to the list.
 */
using System.Collections.ObjectModel;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;

namespace NovelSPECTAcqParamControl
{
    #region 放射性药物 & 介入药物
    /// <summary>
    /// 放射性药物列表的一行
    /// </summary>
    public class RadiopharMaceuticalItem : BaseViewModel
    {
        private string m_strRadiopharMaceuticalName;
        public string RadiopharMaceuticalName
        {
            get { return m_strRadiopharMaceuticalName; }
            set
            {
                // There is no equality check, so assigning the same name still raises a
                // notification.
                m_strRadiopharMaceuticalName = value;
                OnPropertyChanged("RadiopharMaceuticalName");
            }
        }
    }

    public class RadiopharMaceuticalCollection : ObservableCollection<RadiopharMaceuticalItem>
    {
    }

    /// <summary>
    /// 介入药物列表的一行
    /// </summary>
    public class InterventionDrugItem : BaseViewModel
    {
        private string m_strInterventionDrugName;
        public string InterventionDrugName
        {
            get { return m_strInterventionDrugName; }
            set
            {
                m_strInterventionDrugName = value;
                OnPropertyChanged("InterventionDrugName");
            }
        }
    }

    public class InterventionDrugCollection : ObservableCollection<InterventionDrugItem>
    {
    }
    #endregion
}
