using System;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Command Base creates ICommand either with execute OR execute and Can be executed behaviours.
    /// </summary>
    public class CommandBase : ICommand
    {
        #region Private Variables
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        #endregion Private Variables
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandBase"/> class.
        /// </summary>
        /// <param name="execute">The execute.</param>
        public CommandBase(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandBase"/> class.
        /// </summary>
        /// <param name="execute">The execute.</param>
        /// <param name="canExecute">The can execute.</param>
        public CommandBase(Action<object> execute, Predicate<object> canExecute)
        {
            // A command must always have an action; canExecute may be null.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this._execute = execute;
            this._canExecute = canExecute;
        }
        #endregion

        #region ICommand Members

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // With no predicate, the command can always run.
            return (this._canExecute == null) || this._canExecute(parameter);
        }

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Re-evaluation follows WPF's global RequerySuggested, so handlers run when the
            // CommandManager requeries, not when this command's own state changes.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Executes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Execute(object parameter)
        {
            this._execute(parameter);
        }
        #endregion
    }
}
