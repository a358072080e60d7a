/*
 * Wraps a delegate, and optionally a predicate, as a WPF ICommand. CanExecute returns true when no
 * predicate was given. Handlers added to CanExecuteChanged are passed through CanExcuteChanged to
 * CommandManager.RequerySuggested.
 */
using System;
using System.Windows.Input;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Command
{
    public class RelayCommand:ICommand
    {
        private readonly Action<object> m_excute;
        private readonly Predicate<object> m_canExcute;
        public RelayCommand(Action<object> excute)
        {
            // With no predicate, m_canExcute stays null and CanExecute returns true for any
            // parameter.
            m_excute = excute;
        }
        public RelayCommand(Action<object> excute, Predicate<object> canExcute)
        {
            m_excute = excute;
            m_canExcute = canExcute;
        }

        /// <summary>
        /// The ICommand event that WPF listens on; its handlers are handed on to CanExcuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CanExcuteChanged += value; }
            remove { CanExcuteChanged -= value; }
        }

        public bool CanExecute(object parameter)
        {
            if (m_canExcute == null)
            {
                return true;
            }
            return m_canExcute(parameter);
        }

        public event EventHandler CanExcuteChanged
        {
            add
            {
                // WPF raises RequerySuggested when it judges command state may have changed, such
                // as after input or focus changes, so bound controls call CanExecute again without
                // this class raising anything.
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }

        }

        public void Execute(object parameter)
        {
            m_excute(parameter);
        }
    }
}
