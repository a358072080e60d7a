namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules
{
    using System;

    /// <summary>
    /// Attribute基类
    /// </summary>
    public abstract class NovelAttributeBase : Attribute
    {
        #region 公共属性
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        #endregion
        /// <summary>
        /// 验证方法
        /// </summary>
        /// <param name="obj">验证对象</param>
        public virtual bool IsValidation(object obj)
        {
            // The base rule accepts every value; subclasses override this to add a real check.
            return true;
        }
    }
}
