using System.Windows;
using System.Windows.Controls;
using NovelSPECTAcqParamControl.MorePositionCtrls.ViewModel;

namespace NovelSPECTAcqParamControl.MorePositionCtrls
{
    public partial class TableHeightParamSet : UserControl
    {
        /// <summary>
        /// The default or custom table height, bound to AcqMorePositionSetModel.
        /// </summary>
        public TableHeightParamSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A typed custom height reaches the table as the radio buttons' choice does.
        /// </summary>
        private void DefinitionTableHeight_LostFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).GetBindingExpression(TextBox.TextProperty).UpdateSource();
            (this.DataContext as AcqMorePositionSetModel).TableHeightSelectionChanged.Execute(null);
        }
    }
}
