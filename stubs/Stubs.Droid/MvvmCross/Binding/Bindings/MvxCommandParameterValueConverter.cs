// Replacement of MvvmCross's Android platform (binding: CommandParameter=... on a command binding), written from Seldetro's callers.
using System;
using System.Globalization;
using System.Windows.Input;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Bindings
{
    /// <summary>
    /// Hands the view a command that runs the bound one with the fixed parameter.
    /// </summary>
    internal sealed class MvxCommandParameterValueConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is ICommand command ? new ParameterCommand(command, parameter) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private sealed class ParameterCommand : ICommand
        {
            private readonly ICommand _command;
            private readonly object _parameter;

            public ParameterCommand(ICommand command, object parameter)
            {
                _command = command;
                _parameter = parameter;
            }

            public event EventHandler CanExecuteChanged
            {
                add => _command.CanExecuteChanged += value;
                remove => _command.CanExecuteChanged -= value;
            }

            public bool CanExecute(object parameter) => _command.CanExecute(_parameter);

            public void Execute(object parameter) => _command.Execute(_parameter);
        }
    }
}
