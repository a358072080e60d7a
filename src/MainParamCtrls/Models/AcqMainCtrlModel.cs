/*
 * Holds visibility flags for the sections of the main acquisition control: the stop-condition
 * variants, the CT settings, the heart section, the continuous-or-dynamic options and the starting
 * angle. Each setter stores the value and raises change notification under the property's own
 * name. There are no checks and no links between flags, so the code that sets them decides which
 * sections show together.
 */
using System.Windows;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    public class AcqMainCtrlModel : ViewModels.BaseViewModel
    {
        /// <summary>
        /// Nothing is set here, so every flag starts as the default Visibility value, Visible,
        /// until a caller changes it.
        /// </summary>
        public AcqMainCtrlModel()
        { }
        #region secondCTRL
        private Visibility heartVisibility;
        private Visibility stopConditionGeneralVisibility;
        private Visibility stopConditionTDVisibility;
        private Visibility stopConditionTGVisibility;
        private Visibility stopConditionWholeVisibility;
        private Visibility cTSetVisibility;
        private Visibility isAcqContinousOrDynamicVisibility;
        private Visibility isStartingAngle;
        private Visibility stopConditionBeatsVisibility;
        /// <summary>
        /// Each property below follows the same pattern: a private field, and a setter that
        /// notifies every time, even when the value is unchanged.
        /// </summary>
        public Visibility StopConditionGeneralVisibility
        {
            get { return stopConditionGeneralVisibility; }
            set { stopConditionGeneralVisibility = value; OnPropertyChanged("StopConditionGeneralVisibility"); }
        }
        public Visibility StopConditionTDVisibility
        {
            get { return stopConditionTDVisibility; }
            set { stopConditionTDVisibility = value; OnPropertyChanged("StopConditionTDVisibility"); }
        }
        public Visibility StopConditionTGVisibility
        {
            get { return stopConditionTGVisibility; }
            set { stopConditionTGVisibility = value; OnPropertyChanged("StopConditionTGVisibility"); }
        }
        public Visibility StopConditionBeatsVisibility
        {
            get { return stopConditionBeatsVisibility; }
            set { stopConditionBeatsVisibility = value; OnPropertyChanged("StopConditionBeatsVisibility"); }
        }
        public Visibility StopConditionWholeVisibility
        {
            get { return stopConditionWholeVisibility; }
            set { stopConditionWholeVisibility = value; OnPropertyChanged("StopConditionWholeVisibility"); }
        }
        public Visibility CTSetVisibility
        {
            get { return cTSetVisibility; }
            set { cTSetVisibility = value; OnPropertyChanged("CTSetVisibility"); }
        }
        public Visibility HeartVisibility
        {
            get { return heartVisibility; }
            set { heartVisibility = value; OnPropertyChanged("HeartVisibility"); }
        }
        public Visibility IsAcqContinousOrDynamicVisibility
        {
            get
            {
                return isAcqContinousOrDynamicVisibility;
            }
            set
            {
                isAcqContinousOrDynamicVisibility = value;
                // Notifies under the full property name, so bindings must use
                // IsAcqContinousOrDynamicVisibility with this spelling.
                this.OnPropertyChanged("IsAcqContinousOrDynamicVisibility");
            }
        }

        /// <summary>
        /// Despite the Is prefix this is a Visibility, not a bool, so bindings receive Visible,
        /// Hidden or Collapsed.
        /// </summary>
        public Visibility IsStartingAngle
        {
            get
            {
                return isStartingAngle;
            }
            set
            {
                isStartingAngle = value;
                this.OnPropertyChanged("IsStartingAngle");
            }
        }

        #endregion
    }
}
