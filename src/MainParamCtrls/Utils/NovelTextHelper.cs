namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils
{
    #region 输入框，只允许输入数字

    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// 注意：添加 Type="TextBox" 则控制所有TextBox
    /// </summary>
    public class NovelTextHelper
    {
        /// <summary>
        /// Attached property; any non-zero value turns on key filtering for the TextBox it is set
        /// on, and zero turns it off. The value is cast to NumberType when keys are checked.
        /// </summary>
        public static readonly DependencyProperty NumberTypeProperty = DependencyProperty.RegisterAttached("NumberType",  //只允许输入数字
            typeof(int), typeof(NovelTextHelper), new FrameworkPropertyMetadata(0, NumberTypePropertyChangedCallback));

        /// <summary>
        /// 处理属性值，并且添加预输入事件
        /// </summary>
        private static void NumberTypePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                var textBox = d as TextBox;
                // Input method editors are switched off so composed text cannot bypass the key
                // filter.
                InputMethod.SetIsInputMethodEnabled(textBox, false);
                
                int val = (int)e.NewValue;

                // The handler is always removed before it may be added again, so changing between
                // non-zero values never attaches it twice.
                textBox.PreviewKeyDown -= TextBoxControl_PreviewKeyDown;
                if (val != 0)
                {
                    textBox.PreviewKeyDown += TextBoxControl_PreviewKeyDown;
                }
            }
        }

        public static int GetNumberType(DependencyObject dpo) //只允许输入数字
        {
            return (int)dpo.GetValue(NumberTypeProperty);
        }

        public static void SetNumberType(DependencyObject dpo, int value)
        {
            dpo.SetValue(NumberTypeProperty, value);
        }

        /// <summary>
        /// 实现预输入
        /// </summary>
        private static void TextBoxControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // bAllowed is inverted at the end to set e.Handled.
            // With Shift held the top-row keys give symbols, so they are allowed only without it.
            bool bNoShift = (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == 0;
            bool bAllowed = ((e.Key == Key.Delete)   //delete
                || (e.Key == Key.Back)   //backspace
                || (e.Key >= Key.D0 && e.Key <= Key.D9 && bNoShift)   //数字
                || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)    //小键盘数字
                || (e.Key == Key.Tab || e.Key == Key.OemBackTab || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down)
                || ((e.Key == Key.OemMinus && bNoShift) || e.Key == Key.Subtract)
                || (e.Key == Key.Return));
            // The main-keyboard period is allowed only by the Decimal branch below, which limits it
            // to one and keeps it off an empty box.

            bAllowed |= ((e.KeyboardDevice.Modifiers == ModifierKeys.Control) && (e.Key == Key.A));

            TextBox txt = (sender as TextBox);   //限制一个小数点
            NumberType nType = (NumberType)GetNumberType(txt);

            // The minus key is allowed only into an empty box, so it can only lead the number.
            if ((e.Key == Key.OemMinus || e.Key == Key.Subtract))//负号
            {
                if (txt.Text.Length >= 1)
                    bAllowed = false;
            }

            if (nType == NumberType.Decimal)
            {
                string value = txt.Text;

                bAllowed |= ((e.Key == Key.OemPeriod && bNoShift) || (e.Key == Key.Decimal));

                if ((e.Key == Key.OemPeriod || e.Key == Key.Decimal))
                {
                    // Blocks a second point, and a point typed into an empty or whitespace-only
                    // box.
                    if (value.Contains(".") || (string.IsNullOrWhiteSpace(value))) //防止空字符和多个“.”
                    {
                        bAllowed = false;
                    }
                }
            }

            // Setting e.Handled to true swallows the key before the TextBox sees it.
            e.Handled = (!bAllowed);
        }
    }

    #endregion
}
