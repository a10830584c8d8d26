using System;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// A command that runs an action without the command parameter, enabled while the optional
    /// condition holds.
    /// </summary>
    public class RelayCommand : RelayCommandEx
    {
        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
            : base(parameter => execute(), canExecute)
        {
        }
    }
}
