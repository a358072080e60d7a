using System.Windows.Controls;

namespace NovelSPECTAcqParamControl.MorePositionCtrls
{
    public partial class TableHeightParamSet : UserControl
    {
        /// <summary>
        /// This control holds no logic beyond building its components.
        /// </summary>
        public TableHeightParamSet()
        {
            InitializeComponent();
        }
    }
}
