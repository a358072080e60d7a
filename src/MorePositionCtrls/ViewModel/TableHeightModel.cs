/*
 * Holds the table height choice for binding: two flags for default versus custom height, the
 * default height, and a custom height kept within SPECTAcqParamFun's limits. SetParam loads all
 * four from a NovelScanLocationParam.
 */
namespace NovelSPECTAcqParamControl.MorePositionCtrls.ViewModel
{
    public class TableHeightModel : ViewModelBase
    {
        /// <summary>
        /// Starts on the default height. The two flags are stored independently, so keeping them
        /// opposite is left to callers such as SetParam.
        /// </summary>
        private bool bUseDefaultTableHeight = true;
        public bool UseDefaultTableHeight
        {
            get
            {
                return bUseDefaultTableHeight;
            }
            set
            {
                // Raised on every set, even when the value is unchanged.
                bUseDefaultTableHeight = value;
                this.RaisePropertyChanged("UseDefaultTableHeight");
            }
        }


        private bool bUseCustomTableHeight = false;
        public bool UseCustomTableHeight
        {
            get
            {
                return bUseCustomTableHeight;
            }
            set
            {
                bUseCustomTableHeight = value;
                this.RaisePropertyChanged("UseCustomTableHeight");
            }
        }

        private double dDefaultTableHeight;
        public double DefaultTableHeight
        {
            get
            {
                return dDefaultTableHeight;
            }
            set
            {
                dDefaultTableHeight = value;
                this.RaisePropertyChanged("DefaultTableHeight");
            }
        }

        private double dDefinitionTableHeight;
        public double DefinitionTableHeight
        {
            get
            {
                return dDefinitionTableHeight;
            }
            set
            {
                // Values at or beyond a limit are stored as that limit, e.g. anything above
                // dTableHeightMax stores dTableHeightMax. The change is raised either way, so the
                // view shows the stored height.
                if (value >= NovelSPECTAcqDefine.SPECTAcqParamFun.dTableHeightMax)
                    dDefinitionTableHeight = NovelSPECTAcqDefine.SPECTAcqParamFun.dTableHeightMax;
                else if (value <= NovelSPECTAcqDefine.SPECTAcqParamFun.dTableHeightMin)
                    dDefinitionTableHeight = NovelSPECTAcqDefine.SPECTAcqParamFun.dTableHeightMin;
                else
                {
                    dDefinitionTableHeight = value;
                }
                this.RaisePropertyChanged("DefinitionTableHeight");
            }
        }
        /// <summary>
        /// 靠床参数复位
        /// </summary>
        /// <param name="novelScanLocationParam"></param>
        public void SetParam(NovelSPECTAcqDefine.NovelScanLocationParam novelScanLocationParam)
        {
            // The custom flag is derived from the default flag, so after this call exactly one of
            // them is true.
            UseDefaultTableHeight = novelScanLocationParam.bDefaultAcqTableHeight;
            UseCustomTableHeight = !UseDefaultTableHeight;

            // Assigned as it is, without the clamping the custom height gets.
            DefaultTableHeight =novelScanLocationParam.nDefaultTableHeight;
            // Goes through the clamping setter, so a stored custom height outside the limits loads
            // as the nearest limit.
            DefinitionTableHeight = novelScanLocationParam.nDefinitionTableHeight;
        }
    }
}
