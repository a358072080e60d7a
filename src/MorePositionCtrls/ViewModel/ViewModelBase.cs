/*
 * Supplies INotifyPropertyChanged for the view models here. RaisePropertyChanged notifies bindings
 * by property name and does nothing when there are no subscribers.
 */
namespace NovelSPECTAcqParamControl.MorePositionCtrls.ViewModel
{
    public class ViewModelBase : System.ComponentModel.INotifyPropertyChanged
    {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 绑定的属性或对象，值发生变化时，调用此方法更新界面
        /// </summary>
        /// <param name="propertyName"></param>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }

        }
    }
}
