namespace NovelSPECTAcqParamControl.MainParamCtrls.ViewModels
{
    /// <summary>
    /// Base of the main panel's models. Raises the property changes through the more-position
    /// models' ViewModelBase.
    /// </summary>
    public class BaseViewModel : MorePositionCtrls.ViewModel.ViewModelBase
    {
        public void OnPropertyChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }
    }
}
