// Replacement of MvvmCross (synchronous commands), written from Seldetro's callers.
using System;

namespace MvvmCross.Commands
{
    public class MvxCommand : IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// A plain event holds these handlers strongly in this stub, whereas MvvmCross by default
        /// holds command handlers weakly.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute();
        }

        public void Execute()
        {
            Execute(null);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(MvxCommandParameter.To<T>(parameter));
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute(MvxCommandParameter.To<T>(parameter));
        }

        public void Execute()
        {
            Execute(null);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
