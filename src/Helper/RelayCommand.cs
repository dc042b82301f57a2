/*
 * Wraps a delegate as an ICommand: Execute passes the command parameter straight to it, and
 * CanExecute always returns true.
 */
using System;
using System.Windows.Input;

namespace MELSALIX.Helper
{
    /// <summary>
    /// ICommand that runs an Action&lt;object&gt; with the command parameter; always enabled.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        public RelayCommand(Action<object> _execute)
        {
            execute = _execute;
        }

        /// <summary>
        /// Subscriptions are handed to CommandManager.RequerySuggested, so WPF's own requery raises
        /// this event, not this class.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
