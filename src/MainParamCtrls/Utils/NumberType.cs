namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils
{
    /// <summary>
    /// What NovelTextHelper lets a number box take: whole numbers, or one decimal point as well.
    /// </summary>
    public enum NumberType
    {
        Integer = 1,
        Decimal = 2
    }
}
