// Replacement of MvvmCross (asynchronous commands), written from Seldetro's callers.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    /// <summary>
    /// Unless concurrent executions are allowed, the command cannot execute while a run is still going.
    /// </summary>
    public abstract class MvxAsyncCommandBase : IMvxAsyncCommand
    {
        private readonly bool _allowConcurrentExecutions;
        private int _runningCount;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        /// <summary>
        /// CanExecuteChanged is a plain event here, so it holds its handlers strongly and raises
        /// them on whatever thread starts or ends a run, whereas MvvmCross by default holds command
        /// handlers weakly.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool IsRunning => _runningCount > 0;

        public bool CanExecute(object parameter)
        {
            return (_allowConcurrentExecutions || !IsRunning) && CanExecuteImpl(parameter);
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        /// <summary>
        /// Starts the run without waiting; a failure stays in the dropped task, as with the library.
        /// </summary>
        public void Execute(object parameter)
        {
            _ = ExecuteAsync(parameter);
        }

        public void Execute()
        {
            Execute(null);
        }

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
                return;

            Interlocked.Increment(ref _runningCount);
            RaiseCanExecuteChanged();
            try
            {
                await ExecuteImpl(parameter);
            }
            finally
            {
                Interlocked.Decrement(ref _runningCount);
                RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        protected abstract bool CanExecuteImpl(object parameter);

        /// <summary>
        /// ExecuteImpl gets no CancellationToken in this stub, so a run cannot be cancelled,
        /// whereas MvvmCross passes a token to async commands and lets callers cancel runs.
        /// </summary>
        protected abstract Task ExecuteImpl(object parameter);
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        protected override Task ExecuteImpl(object parameter)
        {
            return _execute();
        }
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public Task ExecuteAsync(T parameter)
        {
            return base.ExecuteAsync(parameter);
        }

        protected override bool CanExecuteImpl(object parameter)
        {
            return _canExecute == null || _canExecute(MvxCommandParameter.To<T>(parameter));
        }

        protected override Task ExecuteImpl(object parameter)
        {
            return _execute(MvxCommandParameter.To<T>(parameter));
        }
    }
}
