/*
 * Pairs a TableHeightModel with an AcqPositionModel and exposes a command that copies the chosen
 * table height, default or custom, into the position model.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Command;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using System.Windows.Input;

namespace NovelSPECTAcqParamControl.MorePositionCtrls.ViewModel
{
    public class AcqMorePositionSetModel : ViewModelBase
    {
        public TableHeightModel TableHeightSetModel { get; set; }
        public AcqPositionModel AcqPositionModel { get; set; }
        public ICommand TableHeightSelectionChanged { get; set; }

        public void SetAcqPositionModel(object model)
        {
            this.AcqPositionModel = model as AcqPositionModel;
        }
        /// <summary>
        /// The constructor creates TableHeightSetModel, so false comes back only if it was later
        /// set to null; otherwise the location parameters are loaded and true is returned.
        /// </summary>
        public bool SetParams(NovelScanLocationParam novelScanLocationParam)
        {
            if (this.TableHeightSetModel!=null)
            {
                TableHeightSetModel.SetParam(novelScanLocationParam);
                return true;
            }
            else
                return false;
        }
        public AcqMorePositionSetModel()
        {
            this.TableHeightSetModel = new TableHeightModel();
            this.TableHeightSelectionChanged = new RelayCommandExc(TableHeightSelectedChanged);
        }
        private void TableHeightSelectedChanged()
        {
            // Both flags are checked in turn: if both are true the custom height wins, and if
            // neither is, the height is left alone. AcqPositionModel must be set beforehand.
            if (TableHeightSetModel.UseDefaultTableHeight)
                AcqPositionModel.TableHeight = this.TableHeightSetModel.DefaultTableHeight;
            if (TableHeightSetModel.UseCustomTableHeight)
                AcqPositionModel.TableHeight = TableHeightSetModel.DefinitionTableHeight;
        }
    }
}
