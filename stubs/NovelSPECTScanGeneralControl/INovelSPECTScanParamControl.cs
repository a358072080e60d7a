// Stand-in for the workstation's parameter panel contract (NovelSPECTScanGeneralControl): a panel of
// the scan widget, the widget's relay of parameter changes, and the owner of the widget's commands.
namespace NovelSPECTScanGeneralControl
{
    public interface INovelSPECTScanParamControlEventHandle
    {
        void OnParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData);
    }

    public interface INovelSPECTScanParamControl
    {
        string ParamControlName { get; }
        string ParamControlID { get; }
        INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }
        object GetParamValue(string paramName);
        void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData);
    }

    public interface INovelSPECTScanWidgetCommandOwner
    {
        void OnSPECTScanCommand(string strCommand, object data);
    }
}
