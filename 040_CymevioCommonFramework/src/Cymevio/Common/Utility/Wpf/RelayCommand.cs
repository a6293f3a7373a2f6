using System;
using System.Windows.Input;

namespace Cymevio.Common.Utility.Wpf
{
    /// <summary>
    /// ICommand that runs a delegate, enabled while canExecute allows it (always without one).
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }

    /// <summary>
    /// An entry of a bound context menu: its text and the command it runs.
    /// </summary>
    public class MenuItemViewModel
    {
        public MenuItemViewModel(string header, Action<object> execute, Func<object, bool> canExecute)
        {
            Header = header;
            Command = new RelayCommand(execute, canExecute);
        }

        public string Header { get; set; }
        public ICommand Command { get; }
    }
}
