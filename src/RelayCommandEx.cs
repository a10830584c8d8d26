using System;
using System.Windows.Input;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// A command whose action receives the command parameter, enabled while the optional condition
    /// holds. CanExecuteChanged follows CommandManager.RequerySuggested, so bound buttons re-check
    /// the condition after input.
    /// </summary>
    public class RelayCommandEx : ICommand
    {
        private readonly Action<object> mExecute;
        private readonly Func<bool> mCanExecute;

        public RelayCommandEx(Action<object> execute, Func<bool> canExecute)
        {
            mExecute = execute;
            mCanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return mCanExecute == null || mCanExecute();
        }

        public void Execute(object parameter)
        {
            mExecute(parameter);
        }
    }
}
