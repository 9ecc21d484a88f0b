// Stand-in for Prism's DelegateCommand (not served here): written from the app's calls.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged { add { } remove { } }

        /// <summary>
        /// Always true, and CanExecuteChanged is never raised; Prism's command consults a
        /// canExecute delegate instead.
        /// </summary>
        bool ICommand.CanExecute(object parameter) => true;

        void ICommand.Execute(object parameter) => Run(parameter);

        protected abstract void Run(object parameter);
    }

    public class DelegateCommand : DelegateCommandBase
    {
        readonly Action _execute;

        public DelegateCommand(Action executeMethod) => _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));

        public void Execute() => _execute();

        protected override void Run(object parameter) => _execute();
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        readonly Action<T> _execute;

        public DelegateCommand(Action<T> executeMethod) => _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));

        public void Execute(T parameter) => _execute(parameter);

        protected override void Run(object parameter) => _execute(parameter == null ? default : (T)parameter);
    }
}
