// Stand-in for the host program: the command classes its views bind buttons to.
using System;
using System.Windows.Input;

namespace DortaTor.SigmaStudio.ViewModel.SequenceWindow
{
    /// <summary>
    /// Two ICommand types that run their given delegate: DelegateCommand accepts every parameter,
    /// and RelayCommand accepts every parameter when its predicate is null.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}

namespace DortaTor.A2b.A2bControlUtils
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;

        public DelegateCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged;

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
