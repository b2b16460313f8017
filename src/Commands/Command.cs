using System;
using System.Windows.Input;

namespace Shortcuts.Commands
{
    /// <summary>
    /// Implements the ICommand interface.
    /// The execute handler which is called when the execute method on the command is invoked is passed in as a parameter.
    /// </summary>
    public sealed class Command : ICommand
    {
        // Event to notify others that the can execute status of the event has changed.
        public event EventHandler CanExecuteChanged;

        // Delegate used to invoke on execute calls on the command.
        private Action<object> execute = null;

        // Can execute status of the command.
        private bool isEnabled;

        /// <summary>
        /// Gets or sets whether the command can execute.
        /// </summary>
        public bool IsEnabled
        {
            get { return this.isEnabled; }
            set
            {
                // Raising only on a real change keeps bound controls from re-querying CanExecute
                // when the same value is set again.
                if (this.isEnabled != value)
                {
                    this.isEnabled = value;
                    // Copying the delegate first means a handler removed between the null check
                    // and the call cannot cause a null reference.
                    var handler = this.CanExecuteChanged;

                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Command" /> class.
        /// </summary>
        /// <param name="execute">The execute handler to invoke on execute.</param>
        public Command(Action<object> execute)
        {
            this.execute = execute;
            // New commands start enabled, so a bound control is active until something clears
            // IsEnabled.
            this.isEnabled = true;
        }

        /// <summary>
        /// Called to check if the command can execute.
        /// </summary>
        /// <param name="parameter">The parameter to the command.</param>
        /// <returns>Whether the command is enabled.</returns>
        public bool CanExecute(object parameter)
        {
            // The parameter is ignored; the result depends only on IsEnabled.
            return this.isEnabled;
        }

        /// <summary>
        /// Called to execute the command.
        /// </summary>
        /// <param name="parameter">The parameter to the command.</param>
        public void Execute(object parameter)
        {
            // With no handler, Execute does nothing instead of throwing.
            if (this.execute != null) this.execute(parameter);

        }
    }
}
