/*
 * Checks that a value is a whole number within a closed range, and builds an error message from
 * the range when none is given.
 */
namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules
{
    using System.Text;

    /// <summary>
    /// 数值范围规则类
    /// </summary>
    public class NumberRule : NovelAttributeBase
    {
        #region 构造

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="minValue">最小值</param>
        /// <param name="maxValue">最大值</param>
        /// <param name="errorInfo">错误信息</param>
        public NumberRule(double minValue, double maxValue, string errorInfo = "")
        {
            this.MinValue = minValue;
            this.MaxValue = maxValue;
            // A null or empty message is replaced by one built from the bounds: NumberRule(1, 10)
            // gives "值必须在1~10范围".
            if (string.IsNullOrEmpty(errorInfo))
            {
                StringBuilder sb = new StringBuilder(1024);
                sb.Append("值必须在");
                sb.Append(this.MinValue);
                sb.Append("~");
                sb.Append(this.MaxValue);
                sb.Append("范围");
                this.ErrorInfo = sb.ToString();
            }
            else
            {
                this.ErrorInfo = errorInfo;
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// Private, so the range is fixed once the rule is constructed.
        /// </summary>
        private double MinValue { get; set; }

        private double MaxValue { get; set; }
        #endregion
        #region 公共方法
        /// <summary>
        /// 是否验证通过
        /// <para>true为验证通过，flase为验证失败</para>
        /// </summary>
        /// <param name="obj">验证的对象</param>
        /// <returns>true为验证通过，flase为验证失败</returns>
        public override bool IsValidation(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            int value;
            // The value's text must parse as an int, so "3.5" fails even inside the range.
            if (!int.TryParse(obj.ToString(), out value))
            {
                return false;
            }
            // Both bounds are inclusive: with 1 to 10, both 1 and 10 pass and 11 fails.
            if (value > this.MaxValue || value < this.MinValue)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
