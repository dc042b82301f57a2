// Stand-in for the Apex MVVM library, which no package registry here serves: only the
// Apex.MVVM.Command that the program uses, an ICommand that runs an Action<object>.
using System;
using System.Windows.Input;

namespace Apex.MVVM
{
    public class Command : ICommand
    {
        private readonly Action<object> action;

        public Command(Action<object> _action)
        {
            action = _action;
        }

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
            action(parameter);
        }
    }
}
